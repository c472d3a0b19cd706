/*
 * Talks to the DNA server over HTTP for login, session check, logout and the revision check. Each
 * call builds its URL, sends it through sendHttpRequest and parses the reply into a JSONResponse.
 * sendHttpRequest adds the session cookies from DocInfo to every request, so a call that needs the
 * session only works after LoginDNA or DocInfo.LoadAppData has filled them. LoginDNA is the one
 * caller that passes its own cookie container, because it reads back the cookies that the login
 * reply sets. Failures are logged: LoginDNA returns their message, checkJsessionValid gives false
 * and CheckIsModified gives null.
 */
using System;
using System.Collections.Specialized;
using System.IO;
using System.Net;
using System.Reflection;
using System.Text;
using log4net;
using MeltaRel;

namespace DNAAPI
{
    /// <summary>
    /// Client of the DNA server. Every URL starts with DocInfo.DNAHost, and the session travels in
    /// the JSESSIONID and dnaTuid cookies that DocInfo holds.
    /// </summary>
    class WebService
    {
        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Logs in and keeps the session in DocInfo and DNAsession.cfg, then refreshes the ribbon.
        /// Returns null on success, else the server's error message, or why the server could not be
        /// reached.
        /// </summary>
        public static string LoginDNA(DNARibbonCommon ribbon, string username, string password)
        {
            // The public overload makes a fresh container per call and then drops it, so login
            // needs a container of its own to read the reply's cookies afterward.
            CookieContainer cookies = new CookieContainer();
            string url = DocInfo.DNAHost + "DNA-api/RO/login";
            JSONResponse jsonResponse;
            try
            {
                // Any session cookies that DocInfo already holds are sent along with the login,
                // because sendHttpRequest adds them to every request.
                string response = sendHttpRequest(url, null, null, JSONFunctions.SerializeJSon(new JSONLogin(username, password)), cookies);
                jsonResponse = JSONFunctions.DeserializeJSon<JSONResponse>(response);
            }
            catch (Exception ex)
            {
                log.Error("unable to log in", ex);
                // Connection and parse errors reach the user as text, and LoginForm shows the
                // returned string in its error label.
                return ex.Message;
            }
            if (!jsonResponse.success)
            {
                return jsonResponse.data.errorMsg;
            }

            // This takes the container's cookies for the login URL, including the ones the server
            // set in its reply.
            CookieCollection received = cookies.GetCookies(new Uri(url));
            JSONSessionAppData session = new JSONSessionAppData(jsonResponse.data.username, jsonResponse.data.name,
                received["JSESSIONID"].Value, received["dnaTuid"].Value);
            // DocInfo is loaded first, so later requests carry the new cookies. The session is
            // then saved through AppDataHandler, which AddInStart.CreateRibbon reads at the next
            // start.
            DocInfo.LoadAppData(session);
            new AppDataHandler().SaveSessionInfo(session.username, session.name, session.jSessionID, session.dnaTuid);
            RibbonFunctions.PopulateDNALabelsAndButtons(ribbon);
            return null;
        }

        /// <summary>
        /// True when the server holds the session of the cookies and it is DocInfo.username's.
        /// </summary>
        public static bool checkJsessionValid(DNARibbonCommon ribbon)
        {
            // Without a session cookie there is nothing to check, so no request is sent.
            if (DocInfo.jsessionId == null)
            {
                return false;
            }
            try
            {
                string response = sendHttpRequest(DocInfo.DNAHost + "DNA-api/RO/session", null, null, JSONFunctions.SerializeJSon(new JSONLogin(DocInfo.username)));
                return JSONFunctions.DeserializeJSon<JSONResponse>(response).success;
            }
            catch (Exception ex)
            {
                log.Error("unable to check the session", ex);
                // An unreachable server or an unreadable reply counts as an invalid session.
                return false;
            }
        }

        /// <summary>
        /// Ends the session on the server, forgets it here and shows Login on the ribbon.
        /// </summary>
        public static void LogoutDNA(DNARibbonCommon ribbon)
        {
            try
            {
                sendHttpRequest(DocInfo.DNAHost + "DNA-api/RO/logout", null, null, JSONFunctions.SerializeJSon(new JSONLogin(DocInfo.username)));
            }
            catch (Exception ex)
            {
                // Logout errors are only logged, so the local session is forgotten even when the
                // server cannot be reached.
                log.Error("unable to log out", ex);
            }
            // The stored session is cleared before the ribbon is refreshed, so the ribbon sees no
            // session and offers Login.
            new AppDataHandler().DeleteSessionInfo();
            DocInfo.DeleteCookies();
            RibbonFunctions.PopulateDNALabelsAndButtons(ribbon);
        }

        /// <summary>
        /// Returns null when the server reports no newer revision than the local one, else the date
        /// and time of the server's latest revision.
        /// </summary>
        public static string CheckIsModified()
        {
            var queryParams = new NameValueCollection();
            // Example: with attRevision "1", the request goes to DNAHost + isModifiedUrl +
            // "?rev=1".
            queryParams.Add("rev", DocInfo.attRevision);
            try
            {
                // The body is empty, so this is a GET.
                string response = sendHttpRequest(DocInfo.DNAHost + DocInfo.isModifiedUrl, queryParams, null, "");
                JSONResponse jsonResponse = JSONFunctions.DeserializeJSon<JSONResponse>(response);
                // modified is compared as the text "true", so any other value, like a failed
                // reply, gives null. For example, datemodified "05.03.2021" and time "14:07:09"
                // give "05.03.2021 14:07:09".
                if (jsonResponse.success && jsonResponse.data.modified == "true")
                {
                    return jsonResponse.data.datemodified + " " + jsonResponse.data.time;
                }
            }
            catch (Exception ex)
            {
                log.Error("unable to check if the document was modified", ex);
            }
            return null;
        }

        /// <summary>
        /// Sends a multipart/form-data POST when fileParams names files (field name to file path),
        /// a JSON POST when body is not empty, else a GET. Returns the response body, also for an
        /// error status.
        /// </summary>
        public static string sendHttpRequest(string url, NameValueCollection queryParams, NameValueCollection fileParams, string body)
        {
            // Because the container is new, the only cookies sent are the ones taken from DocInfo,
            // and none are kept between calls.
            return sendHttpRequest(url, queryParams, fileParams, body, new CookieContainer());
        }

        private static string sendHttpRequest(string url, NameValueCollection queryParams, NameValueCollection fileParams, string body, CookieContainer cookies)
        {
            StringBuilder fullUrl = new StringBuilder(url);
            if (queryParams != null)
            {
                for (int i = 0; i < queryParams.Count; i++)
                {
                    // The first pair is joined with "?" and the rest with "&", and keys and values
                    // are percent-escaped. For example, rev=1 and x="a b" give url?rev=1&x=a%20b.
                    fullUrl.Append(i == 0 ? "?" : "&");
                    fullUrl.Append(Uri.EscapeDataString(queryParams.GetKey(i)) + "=" + Uri.EscapeDataString(queryParams[i]));
                }
            }

            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(fullUrl.ToString());
            // The cookies take the host of the final URL with path "/", so they match that server
            // on every path.
            string host = request.RequestUri.Host;
            if (DocInfo.jsessionId != null)
            {
                cookies.Add(new Cookie("JSESSIONID", DocInfo.jsessionId, "/", host));
            }
            if (DocInfo.dnaTuid != null)
            {
                cookies.Add(new Cookie("dnaTuid", DocInfo.dnaTuid, "/", host));
            }
            request.CookieContainer = cookies;

            // When files are given, body is ignored.
            if (fileParams != null && fileParams.Count > 0)
            {
                // The boundary comes from the current ticks in hex, so it changes with each
                // request.
                string boundary = "----DNA" + DateTime.Now.Ticks.ToString("x");
                request.Method = "POST";
                request.ContentType = "multipart/form-data; boundary=" + boundary;
                using (Stream stream = request.GetRequestStream())
                {
                    foreach (string field in fileParams)
                    {
                        string filePath = fileParams[field];
                        // Each part is written as the boundary line, its headers, a blank line,
                        // the raw file bytes and a CRLF. The closing boundary below ends with
                        // "--".
                        WriteText(stream, "--" + boundary + "\r\nContent-Disposition: form-data; name=\"" + field + "\"; filename=\""
                            + Path.GetFileName(filePath) + "\"\r\nContent-Type: application/octet-stream\r\n\r\n");
                        // Each file is read whole into memory before it is written.
                        byte[] content = File.ReadAllBytes(filePath);
                        stream.Write(content, 0, content.Length);
                        WriteText(stream, "\r\n");
                    }
                    WriteText(stream, "--" + boundary + "--\r\n");
                }
            }
            else if (!String.IsNullOrEmpty(body))
            {
                request.Method = "POST";
                request.ContentType = "application/json; charset=utf-8";
                using (Stream stream = request.GetRequestStream())
                {
                    WriteText(stream, body);
                }
            }
            else
            {
                request.Method = "GET";
            }

            try
            {
                // GetResponse throws a WebException on an error status. The filter below returns
                // that reply's body, so callers can parse the server's JSON error. Errors with no
                // response, such as a refused connection, go up to the caller.
                using (WebResponse response = request.GetResponse())
                {
                    return ReadBody(response);
                }
            }
            catch (WebException ex) when (ex.Response != null)
            {
                using (WebResponse response = ex.Response)
                {
                    return ReadBody(response);
                }
            }
        }

        private static void WriteText(Stream stream, string text)
        {
            // Encoding.UTF8.GetBytes writes no byte order mark.
            byte[] bytes = Encoding.UTF8.GetBytes(text);
            stream.Write(bytes, 0, bytes.Length);
        }

        private static string ReadBody(WebResponse response)
        {
            // The reply is decoded as UTF-8 whatever charset the response declares.
            using (StreamReader reader = new StreamReader(response.GetResponseStream(), Encoding.UTF8))
            {
                return reader.ReadToEnd();
            }
        }
    }
}
