// Stand-in for SharePoint: the web part manager of a page, and one of SharePoint's own part types.
using System;
using System.Collections.Generic;
using System.Web.UI.WebControls.WebParts;
using System.Xml.Linq;

namespace Microsoft.SharePoint.WebPartPages
{
    public class SPLimitedWebPartManager : IDisposable
    {
        // Makes each part of the page from its assembly-qualified type name in the site file.
        internal SPLimitedWebPartManager(XElement file)
        {
            foreach (XElement element in file.Elements("WebPart"))
            {
                WebPart part = (WebPart)Activator.CreateInstance(Type.GetType((string)element.Attribute("Type"), true));
                part.Title = (string)element.Attribute("Title");
                WebParts.Add(part);
            }
        }

        public SPLimitedWebPartCollection WebParts { get; } = new SPLimitedWebPartCollection();

        // The page's own web, which SharePoint opens for the manager.
        public SPWeb Web { get; } = new SPWeb();

        public void Dispose() { }
    }

    public class SPLimitedWebPartCollection : List<WebPart> { }

    public class ListViewWebPart : WebPart { }
}
