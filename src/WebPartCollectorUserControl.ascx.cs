/*
 * Lists the .aspx pages of the current site's lists, with the web parts on each page, as nested
 * HTML list items in one literal control. The hosting web part copies its five option flags into
 * this control's properties in CreateChildControls before adding it, and Page_Load then runs the
 * scan, so the flags must be set before the control loads. The flags narrow the scan by list type
 * and Quick Launch placement, drop form folders and pages, and can keep only pages whose web parts
 * include one with a type name lacking "Microsoft.SharePoint".
 */
using System;
using System.Web;
using System.Web.UI;
using Microsoft.SharePoint;
using Microsoft.SharePoint.WebControls;
using Microsoft.SharePoint.WebPartPages;
using System.Web.UI.WebControls.WebParts;

namespace WebPartCollector.WebPartCollector
{
    public partial class WebPartCollectorUserControl : UserControl
    {

        /// <summary>
        /// When true, this takes precedence over blnList, and only document libraries are scanned.
        /// </summary>
        public bool blnDocumentLib { get; set; }
        /// <summary>
        /// Used only when blnDocumentLib is false, to narrow the scan to generic lists.
        /// </summary>
        public bool blnList { get; set; }
        /// <summary>
        /// When true, lists whose OnQuickLaunch is false are skipped.
        /// </summary>
        public bool blnQuickLaunch { get; set; }
        /// <summary>
        /// When true, a page is listed only if one of its web parts has a type name without
        /// "Microsoft.SharePoint", and a list shows only if one of its pages qualifies.
        /// </summary>
        public bool blnMicrosoft { get; set; }
        /// <summary>
        /// When true, the subfolder named Forms is skipped, and so are pages whose path contains
        /// DispForm, NewForm, EditForm or AllItems .aspx.
        /// </summary>
        public bool blnForm { get; set; }

        /// <summary>
        /// Called on Page Load
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
             // No IsPostBack check is made, so the scan runs and adds a new literal on every load,
             // postbacks included.
             CallWebParts();
        }



        /// <summary>
        /// Used to call webparts collection
        /// </summary>
        private void CallWebParts()
        {

           

            // A separate SPSite and SPWeb are opened from the current web's URL and are disposed
            // at the end, after the delegate below has finished with them.
            string webUrl = SPContext.Current.Web.Url;
            SPSite spsite = new SPSite(webUrl);
            SPWeb web = spsite.OpenWeb();
            SPListCollection listCollection = web.Lists;
            // With neither flag set, every list in the web is scanned.
            if (blnDocumentLib == true)
            {

                listCollection = web.GetListsOfType(SPBaseType.DocumentLibrary);

            }
            else if (blnList == true)
            {
                listCollection = web.GetListsOfType(SPBaseType.GenericList);
            }
            SPSecurity.RunWithElevatedPrivileges(delegate() 
            {

                LiteralControl mylit = new LiteralControl();
                // Each list later appends its own li entry, holding a nested list of pages, after
                // this header and the collapse and expand links.
                mylit.Text = "<div id='sidetree'><div class='treeheader'>&nbsp;</div><div id='sidetreecontrol'><a href='?#'>Collapse All</a> | <a href='?#'>Expand All</a></div></br><ul id='tree'>";

                foreach (SPList  list in listCollection)
                {
                    if (blnQuickLaunch == true && list.OnQuickLaunch == false)

                        continue; //if blnQuickLaunch is checked then only get the list that are on quicklaunch bar
                    // Only the root folder's own files and the files of its direct subfolders are
                    // examined; deeper folders are never visited.
                    SPFolder rootFolder = list.RootFolder;


                    //for folders in a particular SPlist
                    if (rootFolder.SubFolders.Count > 0)
                    {
                        // Set once any .aspx page passes the filters, even if that page is later
                        // dropped for having only built-in web parts.
                        bool blnWebParts = false;
                        // blnNoCount and strMicroCount are per list; blnMicro is set anew for
                        // each page.
                        bool blnMicro = true;
                        // Decides whether the list block is emitted. A built-in-only page clears
                        // it only while no custom part has been seen in the list, and any later
                        // custom part sets it again.
                        bool blnNoCount = true;
                        // Becomes "Present" once any web part in this block qualifies and never
                        // changes back, so later built-in-only pages no longer clear blnNoCount.
                        string strMicroCount="None";
                        string strAll = "<li><strong>" + HttpUtility.HtmlEncode(list.Title) + "</strong><ul>";
                        for (int i = 0; i < rootFolder.SubFolders.Count; i++)
                        { 
                              // The name comparison is case-sensitive.
                              if(rootFolder.SubFolders[i].Name == "Forms" && blnForm==true)
                              continue;
                            for (int j = 0; j < rootFolder.SubFolders[i].Files.Count; j++)
                            {
                                if (rootFolder.SubFolders[i].Files[j].ToString().Contains(".aspx"))
                                {
                                    if ((rootFolder.SubFolders[i].Files[j].ToString().Contains("/DispForm.aspx") || rootFolder.SubFolders[i].Files[j].ToString().Contains("/NewForm.aspx")|| rootFolder.SubFolders[i].Files[j].ToString().Contains("/EditForm.aspx")|| rootFolder.SubFolders[i].Files[j].ToString().Contains("/AllItems.aspx"))&& blnForm==true)
                                        continue;
                                    blnWebParts = true;
                                    // The page address is the current web's URL and the file's
                                    // string form joined by a slash. The manager's Web and the
                                    // manager itself are disposed as soon as the page has been
                                    // read.
                                    SPLimitedWebPartManager mgr = web.GetLimitedWebPartManager(webUrl + "/" + rootFolder.SubFolders[i].Files[j].ToString(), PersonalizationScope.Shared);
                                    SPLimitedWebPartCollection webparts = mgr.WebParts;
                                    string strTmp = "<li>" + HttpUtility.HtmlEncode(rootFolder.SubFolders[i].Files[j].ToString()) + "<ul>";
                                    // With the option on, a page is kept when any of its
                                    // components is custom, so one with none is left out.
                                    blnMicro = blnMicrosoft == false;
                                    for (int k = 0; k < webparts.Count; k++)
                                    {
                                        // With blnMicrosoft off, every part counts, and blnMicro
                                        // was already true, so every page is kept, including pages
                                        // with no web parts.
                                        if (webparts[k].GetType().ToString().Contains("Microsoft.SharePoint") == false || blnMicrosoft == false)
                                        {
                                            blnMicro = true;
                                            strMicroCount = "Present";
                                            blnNoCount = true;
                                        }
                                        // Each web part is shown as its display title, two dashes,
                                        // and its full type name, all HTML-encoded.
                                        strTmp += "<li>" + HttpUtility.HtmlEncode(webparts[k].DisplayTitle) + "--" + HttpUtility.HtmlEncode(webparts[k].GetType().ToString()) + "</li>";
                                    }
                                    mgr.Web.Dispose();
                                    mgr.Dispose();
                                    strTmp += "</ul></li>";
                                    // Trace with blnMicrosoft on. Page A has only built-in parts
                                    // and page B has a custom part. In the order A then B, A is
                                    // dropped and clears blnNoCount, then B is kept and sets it
                                    // again, so the list shows with B alone. If the list held only
                                    // A, the list is hidden. A page with no web parts is treated
                                    // like A.
                                    if (blnMicro)
                                        strAll += strTmp;
                                    else if(blnMicrosoft == true && strMicroCount !="Present" )
                                            blnNoCount = false;
                                                                       
                                }
                               
                            }

                        }
                        // The closing tags are added even when no page was appended. The whole
                        // block is then dropped unless blnWebParts and blnNoCount both hold.
                        strAll += "</ul></li>";
                        if (blnWebParts && blnNoCount)
                            mylit.Text += strAll;

                 }
                    //for files in a particular splist
                    if (rootFolder.Files.Count > 0)
                    {
                        // Root-level files get their own block with reset flags. A list with pages
                        // both in subfolders and at its root therefore appears as two entries with
                        // the same title.
                        bool blnWebParts = false;
                        bool blnMicro = true;
                         bool blnNoCount = true;
                        string strMicroCount="None";
                        string strAll = "<li><strong>" + HttpUtility.HtmlEncode(list.Title) + "</strong><ul>";
                        for (int j = 0; j < rootFolder.Files.Count; j++)
                        {
                            if (rootFolder.Files[j].ToString().Contains(".aspx"))
                            {
                                // Here the form-page test reads the file's Url, while the .aspx
                                // test and the address use its string form. No Forms-folder check
                                // applies at this level.
                                if ((rootFolder.Files[j].Url.Contains("/DispForm.aspx") || rootFolder.Files[j].Url.Contains("/NewForm.aspx")|| rootFolder.Files[j].Url.Contains("/EditForm.aspx")|| rootFolder.Files[j].Url.Contains("/AllItems.aspx"))&& blnForm==true)
                                        continue;
                                blnWebParts = true;
                                SPLimitedWebPartManager mgr = web.GetLimitedWebPartManager(webUrl + "/" + rootFolder.Files[j].ToString(), PersonalizationScope.Shared);
                                SPLimitedWebPartCollection webparts = mgr.WebParts;
                                string strTmp = "<li>" + HttpUtility.HtmlEncode(rootFolder.Files[j].ToString()) + "<ul>";
                                blnMicro = blnMicrosoft == false;
                                for (int k = 0; k < webparts.Count; k++)
                                {
                                    if (webparts[k].GetType().ToString().Contains("Microsoft.SharePoint") == false || blnMicrosoft == false)
                                    {
                                        blnMicro = true;
                                        strMicroCount = "Present";
                                        blnNoCount = true;
                                    }
                                    strTmp += "<li>" + HttpUtility.HtmlEncode(webparts[k].DisplayTitle) + "--" + HttpUtility.HtmlEncode(webparts[k].GetType().ToString()) + "</li>";
                                }
                                mgr.Web.Dispose();
                                mgr.Dispose();
                                strTmp += "</ul></li>";
                                if (blnMicro)
                                    strAll += strTmp;
                                else if (blnMicrosoft == true && strMicroCount!="Present")
                                        blnNoCount = false;
                            }
                        }
                        strAll += "</ul></li>";
                        if (blnWebParts && blnNoCount)
                            mylit.Text += strAll;

                    }
                }

                // Added once, after every list has been scanned.
                Controls.Add(mylit); //the literal object is loading the literal user control 
                
             });
            web.Dispose();
            spsite.Dispose();
        }
    }
}
