using System.IO;
using DNAAPI;
using Microsoft.Office.Core;
using Microsoft.Office.Tools.Ribbon;
using SharedLibrary.Resources;
using Xunit;
using SExcel = Microsoft.Office.Interop.Excel;
using SPowerPoint = Microsoft.Office.Interop.PowerPoint;
using SWord = Microsoft.Office.Interop.Word;

namespace MeltaRel.Tests
{
    /// <summary>
    /// The starts as the example host joins them: the stand-in application, the start, a document
    /// that becomes active and the ribbon's events.
    /// </summary>
    public class StartTests
    {
        [Fact]
        public void WordStartLoadsSessionHidesDnaGroupsForPlainDocumentAndLoadSetsLabels()
        {
            // Resets DocInfo and saves a session before Startup runs, and the asserts below show
            // that Startup reads it back.
            new DocInfo();
            new AppDataHandler().SaveSessionInfo("alice", "Alice Smith", "saved-session", "saved-tuid");
            SWord.Application application = new SWord.Application();
            WordAddIn start = new WordAddIn();

            start.Startup(application, new RibbonFactory());
            // A file from NewFile has no DNA properties, so the DNA groups stay hidden.
            application.Activate(new SWord.Document(application, TestServer.NewFile("plain.docx", "plain")));
            start.ribbon.RaiseLoad();

            Assert.Equal("saved-session", DocInfo.jsessionId);
            Assert.Equal("Alice Smith", DocInfo.name);
            Assert.False(DocInfo.isDNADoc);
            Assert.False(start.ribbon.groupBaseFunctions.Visible);
            Assert.False(start.ribbon.groupLogedIn.Visible);
            Assert.False(start.ribbon.dnaDocumentInformationTabGroup.Visible);
            Assert.Equal(typeof(DNARibbonCommon).Assembly.GetName().Version.ToString(), start.ribbon.pluginVersionInformationLabel.Label);
            Assert.Equal(Resource.ribbonSaveButton, start.ribbon.SaveButton.Label);
        }

        [Fact]
        public void WordSaveClickUploadsTheDocumentUnlessTheServerRejectsIt()
        {
            SWord.Application application = new SWord.Application();
            WordAddIn start = new WordAddIn();
            start.Startup(application, new RibbonFactory());
            SWord.Document doc = new SWord.Document(application, TestServer.NewFile("report.docx", "word bytes"));
            application.Activate(doc);

            // Both helpers use the same document: the rejected save runs while its properties are
            // still empty, and the second helper's reload puts back the valid update URL.
            AssertRejectedSaveClickKeeps(start.ribbon, doc);
            AssertSaveClickUploads(start.ribbon, "word bytes");
        }

        [Fact]
        public void ExcelAndPowerPointSaveClicksUploadTheFileUnlessTheServerRejectsIt()
        {
            SExcel.Application excel = new SExcel.Application();
            ExcelAddIn excelStart = new ExcelAddIn();
            excelStart.Startup(excel, new RibbonFactory());
            SExcel.Workbook book = new SExcel.Workbook(TestServer.NewFile("book.xlsx", "excel bytes"));
            excel.Activate(book);
            AssertRejectedSaveClickKeeps(excelStart.ribbon, book);
            AssertSaveClickUploads(excelStart.ribbon, "excel bytes");

            SPowerPoint.Application powerPoint = new SPowerPoint.Application();
            PowerPointAddIn powerPointStart = new PowerPointAddIn();
            powerPointStart.Startup(powerPoint, new RibbonFactory());
            SPowerPoint.Presentation pres = new SPowerPoint.Presentation(TestServer.NewFile("slides.pptx", "powerpoint bytes"));
            powerPoint.Activate(pres);
            AssertRejectedSaveClickKeeps(powerPointStart.ribbon, pres);
            AssertSaveClickUploads(powerPointStart.ribbon, "powerpoint bytes");
        }

        /// <summary>
        /// The server knows no service at the document's update URL and rejects the upload, so no
        /// save time or revision may be written into the document.
        /// </summary>
        private static void AssertRejectedSaveClickKeeps(DNARibbonCommon ribbon, OfficeDocument document)
        {
            string stored = TestServer.LoadDnaDocument();
            DocInfo.updateUrl = "DNA-api/RO/editingServices/noSuchService/" + stored;
            // Login must succeed, so that the save fails at the upload and not for want of a
            // session.
            Assert.Null(WebService.LoginDNA(ribbon, "alice", "secret"));

            ribbon.SaveButton.PerformClick();

            // The document started with no custom properties, so an empty collection means the
            // failed save wrote none.
            Assert.Empty(document.CustomDocumentProperties);
        }

        /// <summary>
        /// A stand-in document's properties can't pass Marshal.ReleaseComObject, so the DNA
        /// properties are loaded after activation, then the user logs in and clicks Save.
        /// </summary>
        private static void AssertSaveClickUploads(DNARibbonCommon ribbon, string content)
        {
            // A new server name makes revision 2 belong to this upload; LoadDnaDocument also
            // deleted the session file, so the user logs in again.
            string document = TestServer.LoadDnaDocument();
            Assert.Null(WebService.LoginDNA(ribbon, "alice", "secret"));

            ribbon.SaveButton.PerformClick();

            // The stored revision matches the text the document's file was created with.
            Assert.Equal(content, File.ReadAllText(TestServer.Server.StoredFile(document, 2)));
        }
    }
}
