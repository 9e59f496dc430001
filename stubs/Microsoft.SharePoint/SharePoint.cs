// Stand-in for SharePoint, the host the web part runs in: only the members the web part calls.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.UI.WebControls.WebParts;
using System.Xml.Linq;
using Microsoft.SharePoint.Administration;
using Microsoft.SharePoint.WebPartPages;

namespace Microsoft.SharePoint
{
    public enum SPBaseType { GenericList = 0, DocumentLibrary = 1 }

    public class SPContext
    {
        public static SPContext Current
        {
            // Builds a new context on each get, unlike SharePoint, which gives the context of the
            // current request.
            get { return new SPContext { Web = SPContentDatabase.OpenWeb() }; }
        }

        public SPWeb Web { get; private set; }
    }

    public class SPSite : IDisposable
    {
        private readonly SPWeb web = SPContentDatabase.OpenWeb();

        /// <summary>
        /// The URL is ignored here, while SharePoint opens the site collection at that URL.
        /// </summary>
        public SPSite(string url) { }

        public SPWeb OpenWeb() { return web; }

        // The stand-in holds nothing that needs releasing.
        public void Dispose() { }
    }

    public class SPWeb : IDisposable
    {
        // Each file's element in the site file, by its absolute URL.
        internal readonly Dictionary<string, XElement> Files = new Dictionary<string, XElement>();

        public string Url { get; internal set; }

        public SPListCollection Lists { get; } = new SPListCollection();

        public SPListCollection GetListsOfType(SPBaseType baseType)
        {
            SPListCollection lists = new SPListCollection();
            lists.AddRange(Lists.Where(list => list.BaseType == baseType));
            return lists;
        }

        public SPLimitedWebPartManager GetLimitedWebPartManager(string url, PersonalizationScope scope)
        {
            return new SPLimitedWebPartManager(Files[url]);
        }

        public void Dispose() { }
    }

    public class SPListCollection : List<SPList> { }

    public class SPList
    {
        public string Title { get; internal set; }
        public SPBaseType BaseType { get; internal set; }
        public bool OnQuickLaunch { get; internal set; }
        public SPFolder RootFolder { get; internal set; }
    }

    public class SPFolder
    {
        public string Name { get; internal set; }
        public SPFolderCollection SubFolders { get; } = new SPFolderCollection();
        public SPFileCollection Files { get; } = new SPFileCollection();
    }

    public class SPFolderCollection : List<SPFolder> { }

    public class SPFileCollection : List<SPFile> { }

    public class SPFile
    {
        /// <summary>Web-relative, e.g. "Shared Documents/Forms/AllItems.aspx".</summary>
        public string Url { get; internal set; }

        public override string ToString() { return Url; }
    }

    public static class SPSecurity
    {
        public delegate void CodeToRunElevated();

        /// <summary>
        /// Runs the code as is, where SharePoint runs it under the application pool's identity.
        /// </summary>
        public static void RunWithElevatedPrivileges(CodeToRunElevated code) { code(); }
    }
}
