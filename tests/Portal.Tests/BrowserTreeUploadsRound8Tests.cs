using System.Collections.Generic;
using System.Text.RegularExpressions;
using Xunit;

namespace Portal.Tests
{
    /// <summary>
    /// The pages' client script over HTTP through stubs/PortalHost, signed in as the administrator behind the licence
    /// and its modules (the tests' helper pages): the selection tree's client object and the SAP imports' file box.
    /// </summary>
    public class BrowserTreeUploadsRound8Tests : IClassFixture<PortalSite>
    {
        private readonly PortalSite _site;

        public BrowserTreeUploadsRound8Tests(PortalSite site)
        {
            _site = site;
        }

        /// <summary>Day resume, after a post back (See report): the page defines the tree's update function that the drop-down's
        /// CloseUp calls, and registers the tree's client object under the name the selection tree's script calls, with the
        /// members it calls (the selection and focus events, the selected and focused nodes' values).</summary>
        [Fact]
        public void DayResume_RegistersTheTreesClientObject_AndItsUpdateFunction_AfterAPostBack()
        {
            var browser = _site.Licensed("UsersLimit=50");
            var html = browser.Submit(browser.Get("/Reports/EmployeeDayResume.aspx"), "ASPxButtonReport", new Dictionary<string, string>()).Html;
            Assert.Contains("function UpdateText_SelectionTree(value)", html);
            Assert.Matches(@"window\['TreeDeps_SelectionTree'\] = .*SelectionChanged: event\(\), FocusedNodeChanged: event\(\), GetSelectedNodeValues: function.*GetFocusedNodeKey: function.*GetNodeValues: function", html);
        }

        /// <summary>SAP departments: the file box's onchange UploadFile is defined, and clicks the page's upload button.</summary>
        [Fact]
        public void SapImportDepartments_DefinesUploadFile_ClickingTheUploadButton()
        {
            var html = _site.Licensed("UsersLimit=50&ModuleExportation=true").Get("/ImportExport/SAPImportDepartments.aspx").Html;
            Assert.Matches("onchange=\"UploadFile\\(this\\)\"", html);
            var button = Regex.Match(html, "id=\"([^\"]*ButtonUploadDocument)\"").Groups[1].Value;
            Assert.Contains("function UploadFile(fileUpload) { document.getElementById('" + button + "').click(); }", html);
        }
    }
}
