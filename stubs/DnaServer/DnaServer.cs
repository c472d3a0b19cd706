// Stand-in for the DNA server: the part of its API that the add-in calls (login, session check,
// logout, is-modified check and file upload), on HttpListener at 127.0.0.1. It keeps sessions
// and each document's revision and time in memory, and the uploaded files in a folder.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;
using System.Text;
using System.Threading;

namespace DnaServer
{
    [DataContract]
    class Credentials
    {
        [DataMember]
        public string username;

        [DataMember]
        public string password;
    }

    [DataContract]
    class Answer
    {
        [DataMember]
        public bool success;

        [DataMember]
        public Dictionary<string, string> data = new Dictionary<string, string>();
    }

    class Revision
    {
        public int rev;
        public DateTime time;
    }

    public class DnaServer : IDisposable
    {
        private static readonly Encoding Latin1 = Encoding.GetEncoding("iso-8859-1");
        private static readonly DataContractJsonSerializerSettings JsonSettings = new DataContractJsonSerializerSettings { UseSimpleDictionaryFormat = true };

        private readonly HttpListener listener = new HttpListener();
        private readonly string folder;
        private readonly Dictionary<string, string[]> users = new Dictionary<string, string[]>();
        private readonly Dictionary<string, string[]> sessions = new Dictionary<string, string[]>();
        private readonly Dictionary<string, Revision> documents = new Dictionary<string, Revision>();

        public DnaServer(int port, string _folder)
        {
            folder = _folder;
            Directory.CreateDirectory(folder);
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
        }

        public void AddUser(string username, string password, string name)
        {
            users[username] = new[] { password, name };
        }

        /// <summary>
        /// Where the given revision of a document is kept.
        /// </summary>
        public string StoredFile(string document, int rev)
        {
            return Path.Combine(folder, rev + "_" + document.Replace('/', '_'));
        }

        public void Start()
        {
            listener.Start();
            new Thread(Listen) { IsBackground = true }.Start();
        }

        public void Dispose()
        {
            listener.Close();
        }

        private void Listen()
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = listener.GetContext();
                }
                catch (Exception)
                {
                    return;
                }
                Answer answer;
                int status;
                try
                {
                    lock (this)
                    {
                        status = Handle(context.Request, context.Response, out answer);
                    }
                }
                catch (Exception ex)
                {
                    status = 500;
                    answer = Error("server.error", ex.Message, status);
                }
                Console.WriteLine("{0} {1} -> {2}", context.Request.HttpMethod, context.Request.RawUrl, status);
                context.Response.StatusCode = status;
                context.Response.ContentType = "application/json; charset=utf-8";
                new DataContractJsonSerializer(typeof(Answer), JsonSettings).WriteObject(context.Response.OutputStream, answer);
                context.Response.Close();
            }
        }

        private int Handle(HttpListenerRequest request, HttpListenerResponse response, out Answer answer)
        {
            string path = request.Url.AbsolutePath;
            byte[] body;
            using (MemoryStream stream = new MemoryStream())
            {
                request.InputStream.CopyTo(stream);
                body = stream.ToArray();
            }
            Cookie jsession = request.Cookies["JSESSIONID"];
            Cookie tuid = request.Cookies["dnaTuid"];
            string[] session = null;
            if (jsession != null && tuid != null && sessions.TryGetValue(jsession.Value, out session) && session[1] != tuid.Value)
            {
                session = null;
            }

            answer = new Answer { success = true };
            if (path.EndsWith("/DNA-api/RO/login") && request.HttpMethod == "POST")
            {
                Credentials credentials = ReadJson(body);
                string[] user;
                if (credentials.username == null || !users.TryGetValue(credentials.username, out user) || user[0] != credentials.password)
                {
                    answer = Error("login.failed", "Wrong user name or password.", 401);
                    return 401;
                }
                string id = Guid.NewGuid().ToString("N");
                string newTuid = Guid.NewGuid().ToString("N");
                sessions[id] = new[] { credentials.username, newTuid };
                response.Headers.Add("Set-Cookie", "JSESSIONID=" + id + "; Path=/");
                response.Headers.Add("Set-Cookie", "dnaTuid=" + newTuid + "; Path=/");
                answer.data["username"] = credentials.username;
                answer.data["name"] = user[1];
                return 200;
            }
            if (path.EndsWith("/DNA-api/RO/session") && request.HttpMethod == "POST")
            {
                if (session == null || session[0] != ReadJson(body).username)
                {
                    answer = Error("session.invalid", "The session is not valid.", 401);
                    return 401;
                }
                return 200;
            }
            if (path.EndsWith("/DNA-api/RO/logout") && request.HttpMethod == "POST")
            {
                if (session != null)
                {
                    sessions.Remove(jsession.Value);
                }
                return 200;
            }

            int isModified = path.IndexOf("/isModified/");
            int fileUpdate = path.IndexOf("/fileUpdate/");
            if (isModified < 0 && fileUpdate < 0)
            {
                answer = Error("not.found", "No such service: " + path, 404);
                return 404;
            }
            if (session == null)
            {
                answer = Error("session.invalid", "Please log in.", 401);
                return 401;
            }
            string document = isModified >= 0 ? path.Substring(isModified + "/isModified/".Length) : path.Substring(fileUpdate + "/fileUpdate/".Length);
            int clientRev = int.Parse(request.QueryString["rev"]);
            Revision revision;
            if (!documents.TryGetValue(document, out revision))
            {
                revision = new Revision { rev = clientRev, time = DateTime.Now };
                documents[document] = revision;
            }

            if (isModified >= 0 && request.HttpMethod == "GET")
            {
                answer.data["modified"] = revision.rev > clientRev ? "true" : "false";
                if (revision.rev > clientRev)
                {
                    answer.data["datemodified"] = revision.time.ToString("dd.MM.yyyy");
                    answer.data["time"] = revision.time.ToString("HH:mm:ss");
                }
                return 200;
            }
            byte[] file = ReadFilePart(body, request.ContentType, "file");
            if (request.HttpMethod != "POST" || file == null)
            {
                answer = Error("file.missing", "The request holds no file.", 400);
                return 400;
            }
            revision.rev++;
            revision.time = DateTime.Now;
            File.WriteAllBytes(StoredFile(document, revision.rev), file);
            answer.data["rev"] = revision.rev.ToString();
            return 200;
        }

        private static Answer Error(string errorId, string errorMsg, int httpCode)
        {
            Answer answer = new Answer { success = false };
            answer.data["errorId"] = errorId;
            answer.data["errorMsg"] = errorMsg;
            answer.data["httpCode"] = httpCode.ToString();
            return answer;
        }

        private static Credentials ReadJson(byte[] body)
        {
            return (Credentials)new DataContractJsonSerializer(typeof(Credentials)).ReadObject(new MemoryStream(body));
        }

        /// <summary>
        /// The content of the multipart/form-data part named field, or null. Latin-1 maps each byte
        /// to one character and back, so the file's bytes come out as they went in.
        /// </summary>
        private static byte[] ReadFilePart(byte[] body, string contentType, string field)
        {
            int boundaryAt = contentType == null ? -1 : contentType.IndexOf("boundary=");
            if (boundaryAt < 0)
            {
                return null;
            }
            string boundary = "\r\n--" + contentType.Substring(boundaryAt + "boundary=".Length);
            string text = "\r\n" + Latin1.GetString(body);
            foreach (string part in text.Split(new[] { boundary }, StringSplitOptions.None))
            {
                int headerEnd = part.IndexOf("\r\n\r\n");
                if (headerEnd >= 0 && part.Substring(0, headerEnd).Contains("name=\"" + field + "\""))
                {
                    return Latin1.GetBytes(part.Substring(headerEnd + 4));
                }
            }
            return null;
        }
    }
}
