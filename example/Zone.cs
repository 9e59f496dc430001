// Stands in for SharePoint's web part zone and tool pane: renders the part's contents (Mono's WebPart
// can't render its own frame) under a GET form with a checkbox per setting of the part.
using System;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls.WebParts;

namespace Host
{
    public class Zone : Control
    {
        private WebPart Part
        {
            get { return Controls.OfType<WebPart>().First(); }
        }

        private static PropertyInfo[] Settings(WebPart part)
        {
            return part.GetType().GetProperties().Where(p => p.GetCustomAttribute<WebBrowsableAttribute>()?.Browsable == true).ToArray();
        }

        // The settings are set before the part builds its child controls.
        protected override void OnLoad(EventArgs e)
        {
            WebPart part = Part;
            if (Page.Request.QueryString.Count > 0)
                foreach (PropertyInfo setting in Settings(part))
                    setting.SetValue(part, Page.Request.QueryString[setting.Name] != null);
            base.OnLoad(e);
        }

        protected override void Render(HtmlTextWriter writer)
        {
            WebPart part = Part;
            PropertyInfo[] settings = Settings(part);
            writer.Write("<form method=\"get\"><fieldset><legend>" + HttpUtility.HtmlEncode(settings[0].GetCustomAttribute<CategoryAttribute>().Category) + "</legend>");
            foreach (PropertyInfo setting in settings)
            {
                writer.Write(string.Format("<label title=\"{0}\"><input type=\"checkbox\" name=\"{1}\"{2} /> {3}</label><br />",
                    HttpUtility.HtmlAttributeEncode(setting.GetCustomAttribute<WebDescriptionAttribute>().Description), setting.Name,
                    (bool)setting.GetValue(part) ? " checked=\"checked\"" : "", HttpUtility.HtmlEncode(setting.GetCustomAttribute<WebDisplayNameAttribute>().DisplayName)));
            }
            writer.Write("<input type=\"submit\" name=\"apply\" value=\"Apply\" /></fieldset></form>");
            foreach (Control control in part.Controls)
                control.RenderControl(writer);
        }
    }
}
