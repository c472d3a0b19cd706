/*
 * Holds the session and the DNA properties of the current Office document in static properties
 * shared by every caller. The Word, Excel and PowerPoint overloads turn the document's properties
 * into a dictionary and pass it to LoadInfo, which fills the fields and decides whether this is a
 * DNA document. The saveDocumentProperties overloads write the modified date, time and revision
 * back. LoadAppData fills the session and DeleteCookies clears it. The other helpers format or
 * parse the stored save time and build the host name and edit URL.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using System.Security.Cryptography.X509Certificates;
using Microsoft.Office.Interop.Word;
using Microsoft.Office.Interop.Excel;
using Microsoft.Office.Interop.PowerPoint;
using System.Text.RegularExpressions;
using Microsoft.Office.Core;

namespace MeltaRel
{
    public class DocInfo
    {
        /// <summary>
        /// The session fields (username, name, jsessionId, dnaTuid) are filled by LoadAppData and
        /// are left alone by LoadInfo.
        /// </summary>
        public static String username { get; set; }
        public static String name { get; set; }
        public static String jsessionId { get; set; }
        /// <summary>
        /// Base URL of the DNA server, taken from the dnaUrl property; GetHostname and GetEditUrl
        /// build on it.
        /// </summary>
        public static String DNAHost { get; set; }
        public static String updateUrl { get; set; }
        public static String isModifiedUrl { get; set; }
        public static String DocID { get; set; }
        public static Boolean isDNADoc { get; set; }
        public static String attRevision { get; set; }
        public static String attPurpose { get; set; }
        /// <summary>
        /// Stored as text in dd.MM.yyyy form, with modifiedTime in HH:mm:ss, matching what
        /// SetTimeLastSavedToDNA writes and GetDateTimeLastModified parses.
        /// </summary>
        public static String modifiedDate { get; set; }
        public static String modifiedTime { get; set; }
        public static String dnaTuid { get; set; }

        public static String dnaDocName { get; set; }
        public static String dnaDocUrl { get; set; }

        public static Boolean isTemp { get; set; }

        public static dynamic document { get; set; }

        /// <summary>
        /// Though it is an instance constructor, it resets the shared static state, and unlike
        /// LoadInfo(null) it also clears the session fields; isTemp and document keep their values.
        /// </summary>
        public DocInfo()
        {
            username = null;
            name = null;
            jsessionId = null;
            DNAHost = null;
            updateUrl = null;
            isModifiedUrl = null;
            DocID = null;
            isDNADoc = false;
            attRevision = null;
            attPurpose = null;
            modifiedDate = null;
            modifiedTime = null;
            dnaTuid = null;
            dnaDocName = null;
            dnaDocUrl = null;
        }

        /// <summary>
        /// The three overloads differ only in the Office type passed to CastDocProperties, and all
        /// of them feed the same LoadInfo.
        /// </summary>
        public static void LoadDocInfo(Microsoft.Office.Interop.Word.Document doc)
        {
            Dictionary<string, string> docProperties = OfficePropertyFunctions.CastDocProperties(doc);
            LoadInfo(docProperties);
        }

        public static void LoadBookInfo(Microsoft.Office.Interop.Excel.Workbook book)
        {
            Dictionary<string, string> docProperties = OfficePropertyFunctions.CastDocProperties(book);
            LoadInfo(docProperties);
        }

        public static void LoadPresInfo(Microsoft.Office.Interop.PowerPoint.Presentation pres)
        {
            Dictionary<string, string> docProperties = OfficePropertyFunctions.CastDocProperties(pres);
            LoadInfo(docProperties);
        }

        /// <summary>
        /// The document's fields are cleared first, so nothing carries over from an earlier
        /// document; the session is kept.
        /// </summary>
        public static void LoadInfo(Dictionary<string, string> docProperties)
        {
            // A null dictionary is the reset path: it clears the document fields and returns, and
            // the non-null path calls it first.
            if (docProperties == null)
            {
                DNAHost = null;
                isModifiedUrl = null;
                updateUrl = null;
                DocID = null;
                isDNADoc = false;
                attRevision = null;
                attPurpose = null;
                modifiedDate = null;
                modifiedTime = null;

                dnaDocName = null;
                dnaDocUrl = null;

                return;
            }

            LoadInfo(null);
            String tempStr;

            // Each key is copied only when present, so a missing key leaves its field null;
            // dnaDocId, dnaDocName and dnaDocUrl play no part in isDNADoc.
            if (docProperties.TryGetValue("dnaUpdateUrl", out tempStr))
            {
                updateUrl = tempStr;
                tempStr = null;
            }
            if (docProperties.TryGetValue("dnaIsModifiedUrl", out tempStr))
            {
                isModifiedUrl = tempStr;
                tempStr = null;
            }
            if (docProperties.TryGetValue("dnaAttRev", out tempStr))
            {
                attRevision = tempStr;
                tempStr = null;
            }
            if (docProperties.TryGetValue("dnaAttPurpose", out tempStr))
            {
                attPurpose = tempStr;
                tempStr = null;
            }
            if (docProperties.TryGetValue("dnaUrl", out tempStr))
            {
                DNAHost = tempStr;
                tempStr = null;
            }
            if (docProperties.TryGetValue("dnaAttModifiedDate", out tempStr))
            {
                modifiedDate = tempStr;
                // All whitespace is removed, so a time such as ' 12:30:05 ' becomes '12:30:05' and
                // can match the exact pattern GetDateTimeLastModified parses.
                modifiedDate = Regex.Replace(modifiedDate, @"\s+", "");
                tempStr = null;
            }
            if (docProperties.TryGetValue("dnaAttModifiedTime", out tempStr))
            {
                modifiedTime = tempStr;
                modifiedTime = Regex.Replace(modifiedTime, @"\s+", "");
                tempStr = null;
            }
            if (docProperties.TryGetValue("dnaDocId", out tempStr))
            {
                DocID = tempStr;
                tempStr = null;
            }

            if (docProperties.TryGetValue("dnaDocName", out tempStr))
            {
                dnaDocName = tempStr;
                tempStr = null;
            }
            if (docProperties.TryGetValue("dnaDocUrl", out tempStr))
            {
                dnaDocUrl = tempStr;
                tempStr = null;
            }

            // isDNADoc was cleared above, so it is true only when this document holds these
            // properties.
            if (updateUrl != null && attRevision != null && attPurpose != null && DNAHost != null && isModifiedUrl != null)
            {
                isDNADoc = true;
            }
        }

        /// <summary>
        /// Only the date, time and revision are written back; the other dna properties read by
        /// LoadInfo stay as they are in the document.
        /// </summary>
        public static void saveDocumentProperties(Microsoft.Office.Interop.Word.Document doc)
        {
            OfficePropertyFunctions.SetDocProperty("dnaAttModifiedDate", modifiedDate, doc);
            OfficePropertyFunctions.SetDocProperty("dnaAttModifiedTime", modifiedTime, doc);
            OfficePropertyFunctions.SetDocProperty("dnaAttRev", attRevision, doc);
        }

        public static void saveDocumentProperties(Microsoft.Office.Interop.Excel.Workbook book)
        {
            OfficePropertyFunctions.SetDocProperty("dnaAttModifiedDate", modifiedDate, book);
            OfficePropertyFunctions.SetDocProperty("dnaAttModifiedTime", modifiedTime, book);
            OfficePropertyFunctions.SetDocProperty("dnaAttRev", attRevision, book);
        }

        public static void saveDocumentProperties(Microsoft.Office.Interop.PowerPoint.Presentation pres)
        {
            OfficePropertyFunctions.SetDocProperty("dnaAttModifiedDate", modifiedDate, pres);
            OfficePropertyFunctions.SetDocProperty("dnaAttModifiedTime", modifiedTime, pres);
            OfficePropertyFunctions.SetDocProperty("dnaAttRev", attRevision, pres);
        }

        public static void LoadAppData(JSONSessionAppData data)
        {
            // data must not be null, and GetJsessionInfo returns null when no session file can be
            // read.
            name = data.name;
            username = data.username;
            jsessionId = data.jSessionID;
            dnaTuid = data.dnaTuid;
        }

        public static String GetHostname()
        {
            if (DNAHost != null)
            {
                return DNAHost.Split('/')[2];
            } else
            {
                return String.Empty;
            }
        }

        public static String GetDateTimeLastSaved()
        {
            // The date and time are returned joined by one space only when both are set; otherwise
            // the result is '/'.
            if (modifiedDate != null && modifiedTime != null)
            {
                StringBuilder saveString = new StringBuilder();
                saveString.Append(modifiedDate);
                saveString.Append(" ");
                saveString.Append(modifiedTime);
                return saveString.ToString();
            } else
            {
                return "/";
            }
        }

        public static void SetTimeLastSavedToDNA()
        {
            // Both values use the invariant culture and the patterns that GetDateTimeLastModified
            // parses, so the text reads back the same whatever the user's locale.
            modifiedTime = DateTime.Now.ToString("HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture);
            modifiedDate = DateTime.Now.ToString("dd.MM.yyyy", System.Globalization.CultureInfo.InvariantCulture);
        }

        public static void DeleteCookies()
        {
            jsessionId = null;
            dnaTuid = null;
        }

        public static string GetEditUrl()
        {
            StringBuilder editUrl = new StringBuilder();
            // DNAHost is appended with no separator, so it must already end in '/' for the path to
            // form; a null host or DocID appends nothing.
            editUrl.Append(DNAHost);
            editUrl.Append("content/m.document/editContent/");
            editUrl.Append(DocID);
            return editUrl.ToString();
        }

        public static void SetIsTempParam(string folder)
        {
            // Path.GetTempPath ends in a backslash, so folder is expected without one; the
            // comparison is exact and case-sensitive.
            isTemp = System.IO.Path.GetTempPath() == (folder + "\\");
        }

        private static DateTime TrimDateTime(DateTime date)
        {
            // Drops fractions of a second, so the result has the same whole-second precision as
            // the stored HH:mm:ss time.
            return new DateTime(date.Year, date.Month, date.Day, date.Hour, date.Minute, date.Second);
        }

        public static DateTime GetDateTimeLastModified()
        {
            // Throws FormatException if either part is null or not in the expected form, so both
            // must be set first, by LoadInfo or SetTimeLastSavedToDNA.
            return DateTime.ParseExact(modifiedDate + " " + modifiedTime, "dd.MM.yyyy HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture);
        }

        public static DateTime LastSavedToDisk(Microsoft.Office.Interop.Word.Document doc)
        {
            // Saved is read before the built-in property is accessed and written back after it, so
            // this read leaves the saved flag as it was; any failure returns the current time.
            Boolean saved = doc.Saved;
            try
            {
                var last = TrimDateTime(doc.BuiltInDocumentProperties["Last Save Time"].Value);
                doc.Saved = saved;
                return last;
            }
            catch
            {
                return DateTime.Now;
            }
        }

        public static DateTime LastSavedToDisk(Microsoft.Office.Interop.Excel.Workbook book)
        {
            Boolean saved = book.Saved;
            try
            {
                var last = TrimDateTime(book.BuiltinDocumentProperties["Last Save Time"].Value);
                book.Saved = saved;
                return last;
            }
            catch
            {
                return DateTime.Now;
            }
        }

        public static DateTime LastSavedToDisk(Microsoft.Office.Interop.PowerPoint.Presentation pres)
        {
            MsoTriState saved = pres.Saved;
            try
            {
                var last = TrimDateTime(pres.BuiltInDocumentProperties["Last Save Time"].Value);
                pres.Saved = saved;
                return last;
            }
            catch
            {
                return DateTime.Now;
            }
        }
    }
}
