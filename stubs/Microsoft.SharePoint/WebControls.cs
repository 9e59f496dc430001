// Stand-in for SharePoint: the controls that register a stylesheet and a script on the page.
using System.Web.UI;

namespace Microsoft.SharePoint.WebControls
{
    public class CssRegistration : Control
    {
        public string Name { get; set; }

        protected override void Render(HtmlTextWriter writer)
        {
            writer.Write("<link rel=\"stylesheet\" type=\"text/css\" href=\"" + Name + "\" />");
        }
    }

    public class ScriptLink : Control
    {
        /// <summary>Relative to /_layouts/.</summary>
        public string Name { get; set; }

        protected override void Render(HtmlTextWriter writer)
        {
            writer.Write("<script type=\"text/javascript\" src=\"/_layouts/" + Name + "\"></script>");
        }
    }
}
