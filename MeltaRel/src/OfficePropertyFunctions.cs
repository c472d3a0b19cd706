/*
 * Reads, writes and removes the custom document properties of Word documents, Excel workbooks and
 * PowerPoint presentations through Office COM interop, with one overload per host for each
 * operation. Every method walks the host's CustomDocumentProperties collection and calls
 * Marshal.ReleaseComObject on each DocumentProperty wrapper it visits. Reading gives a map from
 * name to string. Writing updates a property with the same name or adds a new string property.
 * Deleting targets only dnaAttModifiedTime and clears the DocInfo.modifiedTime value cached for
 * it.
 */
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.InteropServices;
using Microsoft.Office.Core;
using Microsoft.Office.Interop.Excel;
using Microsoft.Office.Interop.PowerPoint;
using Microsoft.Office.Interop.Word;
using log4net;
using SWord = Microsoft.Office.Interop.Word;
using SExcel = Microsoft.Office.Interop.Excel;
using SPowerPoint = Microsoft.Office.Interop.PowerPoint;

namespace MeltaRel
{
    class OfficePropertyFunctions
    {
        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// 
        /// Method for returning all CustomDocumentProperties for inputted word file as Directory of propeties
        /// 
        /// </summary>
        /// 
        /// <param name="doc">
        /// active word document
        /// </param>
        /// 
        /// 
        public static Dictionary<string, string> CastDocProperties(SWord.Document doc)
        {

            Dictionary<string, string> Dict = new Dictionary<string, string>();

            var docProperties = (Microsoft.Office.Core.DocumentProperties)doc.CustomDocumentProperties;

            foreach (DocumentProperty prop in docProperties)
            {
                // Non-string values such as numbers, dates or booleans are stored as null entries,
                // because the as-cast gives null instead of converting; the name is still
                // recorded.
                Dict.Add(prop.Name, prop.Value as string);
                Marshal.ReleaseComObject(prop);
            }

            // An empty collection gives null rather than an empty dictionary, so callers must
            // check for null before enumerating the result.
            if (Dict.Count == 0)
            {
                return null;
            }
            else
                {
                return Dict;
            }

        }

        /// <summary>
        /// 
        /// Method for returning all CustomDocumentProperties for inputted excel file as Directory of propeties
        /// 
        /// </summary>
        /// 
        /// <param name="book">
        /// active excel workbook
        /// </param>
        /// 
        /// 
        public static Dictionary<string, string> CastDocProperties(SExcel.Workbook book)
        {

            Dictionary<string, string> Dict = new Dictionary<string, string>();

            // Same steps as the Word overload, and a workbook with no custom properties also gives
            // null.
            DocumentProperties DocProperties = (Microsoft.Office.Core.DocumentProperties)book.CustomDocumentProperties;

            foreach (DocumentProperty prop in DocProperties)
            {
                Dict.Add(prop.Name, prop.Value as string);
                Marshal.ReleaseComObject(prop);
            }

            if (Dict.Count == 0)
            {
                return null;
            }
            else
            {
                return Dict;
            }
        }

        /// <summary>
        /// 
        /// Method for returning all CustomDocumentProperties for inputted powerPoint file as Directory of propeties
        /// 
        /// </summary>
        /// 
        /// <param name="pres">
        /// active powerPoint presentation
        /// </param>
        /// 
        /// 
        public static Dictionary<string, string> CastDocProperties(SPowerPoint.Presentation pres)
        {

            Dictionary<string, string> Dict = new Dictionary<string, string>();

            // Same steps as the other overloads: only string values come through, and the result
            // is null when there are no custom properties.
            DocumentProperties DocProperties = (Microsoft.Office.Core.DocumentProperties)pres.CustomDocumentProperties;

            foreach (DocumentProperty prop in DocProperties)
            {
                Dict.Add(prop.Name, prop.Value as string);
                Marshal.ReleaseComObject(prop);
            }

            if (Dict.Count == 0)
            {
                return null;
            }
            else
            {
                return Dict;
            }
        }

        public static void SetDocProperty(string name, string value, SWord.Document Doc)
        {

            // Names are compared with ==, which is exact and case-sensitive. On the first match
            // the value is overwritten and the method returns; otherwise a new string property is
            // added. Example: setting "rev" to "7" on a document without that property adds it,
            // and a second call with "8" changes it in place.
            var docProperties = Doc.CustomDocumentProperties as Microsoft.Office.Core.DocumentProperties;

            foreach (DocumentProperty prop in docProperties)
            {
                if (prop.Name == name)
                {
                    prop.Value = value;
                    // The matched wrapper is released here because the early return skips the
                    // release at the end of the loop body.
                    Marshal.ReleaseComObject(prop);
                    return;
                }
                Marshal.ReleaseComObject(prop);
            }

            // Reached only when no property matched. Passing false for LinkToContent makes it a
            // stored value, not one linked to document content.
            docProperties.Add(name, false, MsoDocProperties.msoPropertyTypeString, value);
        }

        public static void SetDocProperty(string name, string value, SExcel.Workbook book)
        {

            // Same lookup-then-add steps as the Word overload, applied to a workbook.
            var docProperties = book.CustomDocumentProperties as Microsoft.Office.Core.DocumentProperties;

            foreach (DocumentProperty prop in docProperties)
            {
                if (prop.Name == name)
                {
                    prop.Value = value;
                    Marshal.ReleaseComObject(prop);
                    return;
                }
                Marshal.ReleaseComObject(prop);
            }

            docProperties.Add(name, false, MsoDocProperties.msoPropertyTypeString, value);
        }


        public static void SetDocProperty(string name, string value, SPowerPoint.Presentation pres)
        {

            // Same lookup-then-add steps, applied to a presentation.
            var docProperties = pres.CustomDocumentProperties as Microsoft.Office.Core.DocumentProperties;
            foreach (DocumentProperty prop in docProperties)
            {
                if (prop.Name == name)
                {
                    prop.Value = value;
                    Marshal.ReleaseComObject(prop);
                    return;
                }
                Marshal.ReleaseComObject(prop);
            }

            docProperties.Add(name, false, MsoDocProperties.msoPropertyTypeString, value);
        }


        /// <summary>
        /// 
        /// Method for deleting attrebute that hold modified data
        /// only in word documents
        /// 
        /// </summary>
        /// 
        /// <param name="doc">
        /// active word document
        /// </param>
        /// 
        /// 
        public static void DeleteRevProperty(SWord.Document doc)
        {

            // Only the first property named dnaAttModifiedTime is removed, and the cached
            // DocInfo.modifiedTime is cleared in the same step so the cache and the file agree.
            // When no such property exists, nothing changes, including the cached value.
            var docProperties = doc.CustomDocumentProperties as Microsoft.Office.Core.DocumentProperties;

            foreach (DocumentProperty property in docProperties)
            {
                if(property.Name == "dnaAttModifiedTime")
                {
                    MeltaRel.DocInfo.modifiedTime = null;
                    // Delete removes the property from the document, and the wrapper is still
                    // released afterwards.
                    property.Delete();
                    Marshal.ReleaseComObject(property);
                    return;
                }
                Marshal.ReleaseComObject(property);
            }
        }

        /// <summary>
        /// 
        /// Method for deleting attrebute that hold modified data
        /// only in excel workbooks
        /// 
        /// </summary>
        /// 
        /// <param name="book">
        /// active workbook
        /// </param>
        /// 
        /// 
        public static void DeleteRevProperty(SExcel.Workbook book)
        {

            // Workbook version of the same single-name match, with the same clearing of the cache.
            var bookProperties = book.CustomDocumentProperties as Microsoft.Office.Core.DocumentProperties;

            foreach (DocumentProperty property in bookProperties)
            {
                if (property.Name == "dnaAttModifiedTime")
                {
                    MeltaRel.DocInfo.modifiedTime = null;
                    property.Delete();
                    Marshal.ReleaseComObject(property);
                    return;
                }
                Marshal.ReleaseComObject(property);
            }
        }

        /// <summary>
        /// 
        /// Method for deleting attrebute that hold modified data
        /// only in powerPoint presentations
        /// 
        /// </summary>
        /// 
        /// <param name="pres">
        /// active presentation
        /// </param>
        /// 
        /// 
        public static void DeleteRevProperty(SPowerPoint.Presentation pres)
        {

            // Presentation version of the same removal and cache clearing.
            var presProperties = pres.CustomDocumentProperties as Microsoft.Office.Core.DocumentProperties;

            foreach (DocumentProperty property in presProperties)
            {
                if (property.Name == "dnaAttModifiedTime")
                {
                    MeltaRel.DocInfo.modifiedTime = null;
                    property.Delete();
                    Marshal.ReleaseComObject(property);
                    return;
                }
                Marshal.ReleaseComObject(property);
            }
        }

    }




}
