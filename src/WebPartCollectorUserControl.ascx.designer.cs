namespace WebPartCollector.WebPartCollector
{
    public partial class WebPartCollectorUserControl
    {
        protected global::Microsoft.SharePoint.WebControls.CssRegistration treeview;

        protected global::Microsoft.SharePoint.WebControls.CssRegistration screen;

        protected global::Microsoft.SharePoint.WebControls.ScriptLink JqueryScriptLink;

        protected global::Microsoft.SharePoint.WebControls.ScriptLink JqueryCookieScriptLink;

        protected global::Microsoft.SharePoint.WebControls.ScriptLink JqueryTreeScriptLink;

        protected global::System.Web.UI.WebControls.Label Label1;
    }
}
