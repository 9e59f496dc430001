/*
 * Drives Default.aspx through one in-process Host and checks the returned HTML as plain strings.
 * SP_SITE is set before the host is created, so the stubs in the host's domain read the test site.
 * Each test sends a query string, and Zone turns it into the part's settings before the tree is
 * built.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace WebPartCollector.Tests
{
    /// <summary>The tree, its settings and its scripts, through Default.aspx of the example host, on the site in tests/site.xml.</summary>
    public class WebPartCollectorTests
    {
        /// <summary>
        /// Three folders up from the output folder must be the tests folder, since site.xml and
        /// ../example are both found from it.
        /// </summary>
        private static readonly string TestsFolder = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../.."));

        /// <summary>
        /// Lazy makes one application domain, shared by every test, on first use.
        /// </summary>
        private static readonly Lazy<Host.Host> Host = new Lazy<Host.Host>(() =>
        {
            // Must be set before any page runs, because the stubs read the variable each time a
            // page opens the site.
            Environment.SetEnvironmentVariable("SP_SITE", Path.Combine(TestsFolder, "site.xml"));
            return global::Host.Host.Create(Path.Combine(TestsFolder, "../example"));
        });

        private static string Tree(string query)
        {
            string page = Host.Value.Process("Default.aspx", query);
            // If the tree is missing, IndexOf gives -1 and Substring throws, so the test fails
            // here. Cutting the page at the tree also leaves the settings form out of the checks.
            return page.Substring(page.IndexOf("<ul id='tree'>"));
        }

        [Fact]
        public void TreeShowsListsWithPagesAndTheirParts()
        {
            // An empty query leaves every setting at the part's default, because Zone changes
            // settings only when the query has at least one key.
            string tree = Tree("");
            // The list title must come out HTML-encoded, "[^<]*" stands for each part's title
            // before "--" and its type name, and a page without parts still gets an empty list.
            Assert.Matches(@"<li><strong>R&amp;D &lt;Docs&gt;</strong><ul>"
                + @"<li>Docs/Forms/Upload\.aspx<ul><li>[^<]*--Microsoft\.SharePoint\.WebPartPages\.ListViewWebPart</li></ul></li>"
                + @"<li>Docs/Pages/Custom\.aspx<ul><li>[^<]*--WebPartCollector\.WebPartCollector\.WebPartCollector</li>"
                + @"<li>[^<]*--Microsoft\.SharePoint\.WebPartPages\.ListViewWebPart</li></ul></li>"
                + @"<li>Docs/Pages/AllItems\.aspx<ul></ul></li></ul></li>"
                + @"<li><strong>Tasks</strong><ul><li>Lists/Tasks/Overview\.aspx<ul><li>[^<]*--Microsoft\.SharePoint\.WebPartPages\.ListViewWebPart</li></ul></li>"
                + @"<li>Lists/Tasks/NewForm\.aspx<ul></ul></li></ul></li>", tree);
            // Under the default settings, the Contacts list from the site file must not show up.
            Assert.DoesNotContain("Contacts", tree);
        }

        [Theory]
        [InlineData("blnQuickLaunchs=on", "<strong>R&amp;D", "<strong>Tasks")]
        [InlineData("blnDocument=on&blnLists=on", "<strong>R&amp;D", "<strong>Tasks")]
        [InlineData("blnLists=on", "<strong>Tasks", "<strong>R&amp;D")]
        [InlineData("blnMicrosofts=on", "Custom.aspx|Mixed.aspx", "Upload.aspx|<strong>Tasks|AllItems.aspx|Empty.aspx")]
        [InlineData("blnForm=on", "Custom.aspx|Overview.aspx", "Upload.aspx|AllItems.aspx|NewForm.aspx")]
        public void SettingsFilterTheTree(string query, string shown, string hidden)
        {
            // Once a query is present, Zone sets every setting that it doesn't name to false, so
            // only the named checkboxes are on.
            string tree = Tree(query + "&apply=Apply");
            // shown and hidden each hold several substrings separated by '|'.
            foreach (string text in shown.Split('|'))
                Assert.Contains(text, tree);
            foreach (string text in hidden.Split('|'))
                Assert.DoesNotContain(text, tree);
        }

        [Fact]
        public void PageCarriesTheTreeControlsAndItsScripts()
        {
            string page = Host.Value.Process("Default.aspx", "");
            Assert.Contains("<div id='sidetreecontrol'><a href='?#'>Collapse All</a> | <a href='?#'>Expand All</a></div></br><ul id='tree'>", page);
            Assert.Contains("$(\"#tree\").treeview({ collapsed: true, control: \"#sidetreecontrol\", persist: \"cookie\" });", page);
            // Gathers, in page order, every src or href that starts with /_layouts/.
            string[] links = Regex.Matches(page, "(?:src|href)=\"/(_layouts/[^\"]+)\"").Cast<Match>().Select(link => link.Groups[1].Value).ToArray();
            // The order is part of the check: the two stylesheets come first, then jQuery ahead of
            // the two plugins that need it.
            Assert.Equal(new[] { "jquery.treeview.css", "screen.css", "jquery.js", "jquery.cookie.js", "jquery.treeview.js" }.Select(name => "_layouts/WebPartCollector/" + name), links);
            // Each link must exist under example/, where Host serves _layouts/ files from disk.
            Assert.All(links, link => Assert.True(File.Exists(Path.Combine(TestsFolder, "../example", link)), link));
        }
    }
}
