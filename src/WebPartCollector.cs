using System.ComponentModel;
using System.Web.UI;
using System.Web.UI.WebControls.WebParts;
using Microsoft.SharePoint;
using Microsoft.SharePoint.WebControls;
using System.Security.Permissions;
using Microsoft.SharePoint.Administration;
using System.Web.UI.WebControls;

namespace WebPartCollector.WebPartCollector
{
    /// <summary>
    /// Hidden from the Visual Studio toolbox; the part is deployed through its feature and added
    /// from the gallery.
    /// </summary>
    [ToolboxItemAttribute(false)]
    public class WebPartCollector : WebPart
    {  
        // Visual Studio might automatically update this path when you change the Visual Web Part project item.
        private const string _ascxPath = @"~/_CONTROLTEMPLATES/WebPartCollector/WebPartCollector/WebPartCollectorUserControl.ascx";

        /// <summary>
        /// boolean variable for selection
        /// </summary>
        public bool blnQuickLaunch = false;
        /// <summary>
        /// These public fields back the personalizable properties below, so the tool pane and the
        /// code share one stored value per setting.
        /// </summary>
        public bool blnDocumentLib = false;
        public bool blnList = false;
        public bool blnMicrosoft = false;
        public bool blnForms = false;
        /// <summary>
        /// for configuration settings
        /// </summary>

        [DefaultValue("true"), WebBrowsable(true),
        WebDisplayName("Quick Launch Items"),
        WebDescription("Select to show all lists added on Quick Launch"),
        Personalizable(PersonalizationScope.Shared),
        Category("Webpart Collector Properties")]
        public bool blnQuickLaunchs //variable name
        {
            get { return blnQuickLaunch; }
            set { blnQuickLaunch = value; }
        }
        /// <summary>
        /// boolean for showing only documentlibrary
        /// </summary>

        
        [
        DefaultValue("false"),
        Category("Webpart Collector Properties"),
        WebBrowsable(true),
        WebDisplayName("Only Document Libraries"),
        WebDescription("Select to show only document Libraries"),
        Personalizable(PersonalizationScope.Shared)]
        public bool blnDocument //variable name
        {
            get { return blnDocumentLib ; }
            set { blnDocumentLib = value ; }
        }


        /// <summary>
        /// boolean for showing the only lists
        /// </summary>
        
        
        [
        Personalizable(PersonalizationScope.Shared), 
        Category("Webpart Collector Properties"), 
        WebBrowsable(true), 
        DefaultValue("false"), 
        WebDisplayName("Only Lists"), 
        WebDescription("Select to show only Generic Lists")
        ]
        public bool blnLists //variable name
        {
            get { return blnList; }
            set { blnList = value; }
        }

        /// <summary>
        /// boolean for not showing sharepoint related files
        /// </summary>

        [WebBrowsable(true),
        DefaultValue("true"),
        WebDisplayName("Only Pages with Custom Web parts"),
        WebDescription("Click to show only pages that have custom Web parts"),
        Personalizable(PersonalizationScope.Shared),
        Category("Webpart Collector Properties")]
        public bool blnMicrosofts //variable name
        {
            get { return blnMicrosoft; }
            set { blnMicrosoft = value; }
        }

        /// <summary>
        /// boolean for not adding Forms webparts
        /// </summary>

        [Category("Webpart Collector Properties"), WebBrowsable(true), DefaultValue("true"), WebDisplayName("Do not include Default pages"), WebDescription("Select to remove all Default pages"), Personalizable(PersonalizationScope.Shared)]
        public bool blnForm //variable name
        {
            get { return blnForms; }
            set { blnForms = value; }
        }
        /// <summary>
        /// Creates the child controls.
        /// </summary>
        protected override void CreateChildControls()
        { 
            // Loading the UserControl using LoadControl method            
            WebPartCollectorUserControl control = (WebPartCollectorUserControl)Page.LoadControl(_ascxPath);

            // Settings are copied before Controls.Add, because adding the control starts its
            // lifecycle and its Page_Load reads these values to build the tree.
            control.blnDocumentLib = blnDocument;
            control.blnList = blnList;
            control.blnQuickLaunch = blnQuickLaunch;
            control.blnMicrosoft = blnMicrosoft;
            control.blnForm = blnForms;
            //Add control to web part
            Controls.Add(control); 
        } 


    }
}
