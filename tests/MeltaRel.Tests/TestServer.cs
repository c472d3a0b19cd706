using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using MeltaRel;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace MeltaRel.Tests
{
    /// <summary>
    /// The DNA server stand-in, started once in the test process on a free loopback port, with the
    /// session file kept in a folder of the tests' own.
    /// </summary>
    static class TestServer
    {
        public static readonly int Port;
        public static readonly DnaServer.DnaServer Server;
        public static readonly string Folder = Path.Combine(Path.GetTempPath(), "MeltaRel.Tests." + Guid.NewGuid().ToString("N"));

        static TestServer()
        {
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Path.Combine(Folder, "config"));
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            Port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            Server = new DnaServer.DnaServer(Port, Path.Combine(Folder, "server"));
            Server.AddUser("alice", "secret", "Alice Smith");
            Server.Start();
        }

        public static string SessionFile
        {
            get { return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "DNA", "DNAsession.cfg"); }
        }

        /// <summary>
        /// Forgets any session and loads the properties of a DNA document that the server has not
        /// seen yet, at revision 1; returns the document's name on the server.
        /// </summary>
        public static string LoadDnaDocument()
        {
            new DocInfo();
            File.Delete(SessionFile);
            string document = "42/" + Guid.NewGuid().ToString("N") + "/report.docx";
            DocInfo.LoadInfo(new Dictionary<string, string>
            {
                { "dnaUrl", "http://127.0.0.1:" + Port + "/" },
                { "dnaUpdateUrl", "DNA-api/RO/editingServices/fileUpdate/" + document },
                { "dnaIsModifiedUrl", "DNA-api/RO/editingServices/isModified/" + document },
                { "dnaAttRev", "1" },
                { "dnaAttPurpose", "edit" },
                { "dnaAttModifiedDate", "05.03.2021" },
                { "dnaAttModifiedTime", "14:07:09" },
                { "dnaDocName", "report.docx" },
            });
            return document;
        }

        public static string NewFile(string name, string text)
        {
            string path = Path.Combine(Folder, Guid.NewGuid().ToString("N"), name);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path, text);
            return path;
        }
    }
}
