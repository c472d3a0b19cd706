/*
 * Checks the ribbon's labels and buttons and the static DocInfo state against the loopback test
 * server after a DNA document is shown, after login and logout, after a save and after a click on
 * the document link. DocInfo and the session file are shared by the whole process. Most tests
 * therefore begin with TestServer.LoadDnaDocument, which resets both and loads a new document at
 * revision 1 with a fixed save time.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Threading;
using DNAAPI;
using Microsoft.Office.Tools.Ribbon;
using SharedLibrary.Resources;
using Xunit;
using SWord = Microsoft.Office.Interop.Word;

namespace MeltaRel.Tests
{
    public class RibbonTests
    {
        private readonly DNARibbonCommon ribbon = new DNARibbonCommon(new RibbonFactory());

        [Fact]
        public void DnaDocumentShowsServerAndLastSaveWhileLoggedOut()
        {
            TestServer.LoadDnaDocument();
            SWord.Document doc = new SWord.Document(new SWord.Application(), TestServer.NewFile("report.docx", "text"));

            // The expected labels follow from LoadDnaDocument: the server label is the host and
            // port of dnaUrl, and the date label joins 05.03.2021 and 14:07:09 with a space.
            // Nobody is logged in, so the user label is '-'.
            RibbonFunctions.EnableDNARibbon(ribbon, doc);

            Assert.True(DocInfo.isDNADoc);
            Assert.True(ribbon.groupBaseFunctions.Visible && ribbon.groupLogedIn.Visible && ribbon.dnaDocumentInformationTabGroup.Visible);
            Assert.Equal("127.0.0.1:" + TestServer.Port, ribbon.labelDNAName.Label);
            Assert.Equal("-", ribbon.labelUserName.Label);
            Assert.True(ribbon.LoginButton.Visible);
            Assert.False(ribbon.LogoutButton.Visible);
            Assert.Equal("report.docx", ribbon.labelDnaDocumentName.Label);
            Assert.Equal(Resource.lastSavedtoDNA, ribbon.labelLastSaved.Label);
            Assert.Equal("05.03.2021 14:07:09", ribbon.labelDateTime.Label);
            Assert.True(ribbon.SaveButton.Enabled);
        }

        [Fact]
        public void PropertiesWithoutRevisionAreNoDnaDocument()
        {
            DocInfo.LoadInfo(null);
            // Every DNA key except dnaAttRev is present, and without a revision the properties
            // don't make a DNA document.
            DocInfo.LoadInfo(new Dictionary<string, string>
            {
                { "dnaUrl", "http://127.0.0.1:" + TestServer.Port + "/" },
                { "dnaUpdateUrl", "DNA-api/RO/editingServices/fileUpdate/1/1/a.docx" },
                { "dnaIsModifiedUrl", "DNA-api/RO/editingServices/isModified/1/1/a.docx" },
                { "dnaAttPurpose", "edit" },
            });

            Assert.False(DocInfo.isDNADoc);

            // A plain document with properties of its own, made active after a DNA document.
            TestServer.LoadDnaDocument();
            DocInfo.LoadInfo(new Dictionary<string, string> { { "Company", "Example" } });

            Assert.False(DocInfo.isDNADoc);
            // LoadInfo clears the DNA values of the document loaded before instead of keeping
            // them.
            Assert.Null(DocInfo.updateUrl);
        }

        [Fact]
        public void LoginKeepsTheSessionOnlyForTheRightPassword()
        {
            TestServer.LoadDnaDocument();

            // A failed login returns the message and stores no session anywhere; a successful one
            // returns null.
            Assert.Equal("Wrong user name or password.", WebService.LoginDNA(ribbon, "alice", "wrong"));
            Assert.Null(DocInfo.jsessionId);
            Assert.False(File.Exists(TestServer.SessionFile));

            Assert.Null(WebService.LoginDNA(ribbon, "alice", "secret"));
            Assert.Equal("Alice Smith", DocInfo.name);
            Assert.NotNull(DocInfo.dnaTuid);
            Assert.Equal(DocInfo.jsessionId, new AppDataHandler().GetJsessionInfo().jSessionID);
            Assert.Equal("Alice Smith", ribbon.labelUserName.Label);
            Assert.True(ribbon.LogoutButton.Visible);
            Assert.False(ribbon.LoginButton.Visible);
        }

        [Fact]
        public void LogoutEndsTheSessionEverywhere()
        {
            TestServer.LoadDnaDocument();
            WebService.LoginDNA(ribbon, "alice", "secret");
            string jsessionId = DocInfo.jsessionId;
            string dnaTuid = DocInfo.dnaTuid;

            WebService.LogoutDNA(ribbon);

            Assert.False(File.Exists(TestServer.SessionFile));
            Assert.Null(DocInfo.jsessionId);
            Assert.Null(DocInfo.dnaTuid);
            Assert.True(ribbon.LoginButton.Visible);
            Assert.Equal("-", ribbon.labelUserName.Label);
            // With the old ids put back, asking the server shows that the session ended there too,
            // not only locally.
            DocInfo.jsessionId = jsessionId;
            DocInfo.dnaTuid = dnaTuid;
            Assert.False(WebService.checkJsessionValid(ribbon));
        }

        [Fact]
        public void SaveUploadsTheFileAsTheNextRevision()
        {
            string document = TestServer.LoadDnaDocument();
            WebService.LoginDNA(ribbon, "alice", "secret");

            // Finnish writes times with '.', and the save time must still come out as HH:mm:ss.
            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            Thread.CurrentThread.CurrentCulture = new CultureInfo("fi-FI");
            try
            {
                Upload("report.docx", "first revision");
            }
            finally
            {
                // The thread culture outlives the test, so it is restored even if Upload fails.
                Thread.CurrentThread.CurrentCulture = culture;
            }

            // The document was at revision 1, so the upload is stored as revision 2, and DocInfo
            // takes that revision and today's save time.
            Assert.Equal("first revision", File.ReadAllText(TestServer.Server.StoredFile(document, 2)));
            Assert.Equal("2", DocInfo.attRevision);
            Assert.Equal(DateTime.Now.ToString("dd.MM.yyyy"), DocInfo.modifiedDate);
            Assert.InRange(DocInfo.GetDateTimeLastModified(), DateTime.Now.AddMinutes(-1), DateTime.Now);
        }

        [Fact]
        public void NewerRevisionOnTheServerLocksSave()
        {
            TestServer.LoadDnaDocument();
            WebService.LoginDNA(ribbon, "alice", "secret");
            Upload("report.docx", "saved from another copy");
            // The server is now at revision 2; setting the local revision back to 1 makes this
            // copy outdated.
            DocInfo.attRevision = "1";

            // For an outdated copy, PopulateTimeDateLabel returns false, disables Save, stops
            // treating the document as a DNA document and shows the server's modification time,
            // which here comes from the upload just made.
            Assert.False(RibbonFunctions.PopulateTimeDateLabel(ribbon));

            Assert.False(ribbon.SaveButton.Enabled);
            Assert.False(DocInfo.isDNADoc);
            Assert.Equal(Resource.modifiedInDNA, ribbon.labelLastSaved.Label);
            DateTime modified = DateTime.ParseExact(ribbon.labelDateTime.Label, "dd.MM.yyyy HH:mm:ss", CultureInfo.InvariantCulture);
            Assert.InRange(modified, DateTime.Now.AddMinutes(-1), DateTime.Now);
        }

        [Fact]
        public void OpenInDnaStartsNoLocalProgramThatTheDocumentNames()
        {
            string marker = Path.Combine(TestServer.Folder, Guid.NewGuid().ToString("N"));
            // The script only creates the marker file, and chmod makes it executable, so the
            // marker exists only if something ran it.
            string program = TestServer.NewFile("program.sh", "#!/bin/sh\ntouch " + marker + "\n");
            Process.Start(new ProcessStartInfo("chmod", "+x " + program) { UseShellExecute = false }).WaitForExit();
            DocInfo.dnaDocUrl = program;

            ribbon.dnaDocumentUrlButton.PerformClick();

            // The wait gives a started script time to create the marker before the check.
            Thread.Sleep(1000);
            Assert.False(File.Exists(marker));
        }

        private void Upload(string name, string text)
        {
            // The text written here is what the server stores, as the save test reads back; the
            // assert makes a failed upload fail the calling test.
            WSFunctions.createTempFolder(name);
            File.WriteAllText(Path.GetTempPath() + "DNA\\" + "tmp_" + name, text);
            Assert.True(WSFunctions.UpdateDocument(ribbon));
        }
    }
}
