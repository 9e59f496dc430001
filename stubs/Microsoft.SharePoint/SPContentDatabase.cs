// Stand-in for SharePoint: reads the site from the XML file that the environment variable SP_SITE names.
using System;
using System.Xml.Linq;

namespace Microsoft.SharePoint.Administration
{
    public class SPContentDatabase
    {
        internal static SPWeb OpenWeb()
        {
            // Loads the XML file again on every call, whereas SharePoint reads the site from its
            // SQL Server content database.
            XElement site = XDocument.Load(Environment.GetEnvironmentVariable("SP_SITE")).Root;
            SPWeb web = new SPWeb { Url = (string)site.Attribute("Url") };
            foreach (XElement list in site.Elements("List"))
            {
                web.Lists.Add(new SPList
                {
                    Title = (string)list.Attribute("Title"),
                    BaseType = (SPBaseType)Enum.Parse(typeof(SPBaseType), (string)list.Attribute("BaseType")),
                    OnQuickLaunch = (bool?)list.Attribute("OnQuickLaunch") ?? false,
                    RootFolder = ReadFolder(list, web)
                });
            }
            return web;
        }

        private static SPFolder ReadFolder(XElement element, SPWeb web)
        {
            SPFolder folder = new SPFolder { Name = (string)element.Attribute("Name") };
            foreach (XElement subFolder in element.Elements("Folder"))
                folder.SubFolders.Add(ReadFolder(subFolder, web));
            foreach (XElement file in element.Elements("File"))
            {
                string url = (string)file.Attribute("Url");
                folder.Files.Add(new SPFile { Url = url });
                web.Files[web.Url + "/" + url] = file;
            }
            return folder;
        }
    }
}
