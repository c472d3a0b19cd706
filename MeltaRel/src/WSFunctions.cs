/*
 * Uploads the open Word document, Excel workbook or PowerPoint presentation to the DNA server and
 * keeps the local file and the ribbon in step. Each host overload first confirms the document was
 * not changed on the server, then fixes temp paths with createTempFolder and writes a copy to the
 * temp path. It then calls the core UpdateDocument, which ensures a valid session, posts that file
 * with the current revision and stores the new revision on success. The static fields are shared
 * by every call, so two uploads must not overlap.
 */
using DNAAPI;
using log4net;
using SharedLibrary;
using System;
using System.Collections.Specialized;
using System.ComponentModel;
using System.IO;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using SExcel = Microsoft.Office.Interop.Excel;
using SPowerPoint = Microsoft.Office.Interop.PowerPoint;
using SWord = Microsoft.Office.Interop.Word;

namespace MeltaRel
{
    class WSFunctions
    {
        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);


        private static BackgroundWorker bW = new BackgroundWorker();
        /// <summary>
        /// Created once and shared by all uploads. The Word overload shows it, and each host
        /// overload hides it in its finally block.
        /// </summary>
        private static WaitForm wait = new WaitForm() { StartPosition = FormStartPosition.CenterScreen } ;
        /// <summary>
        /// Set by createTempFolder and read by the core UpdateDocument as the file to upload.
        /// createTempFolder and the save to this path must therefore come first.
        /// </summary>
        private static string tempDocFileName;
        /// <summary>
        /// Also set by createTempFolder. The Excel and PowerPoint paths save a document still
        /// marked isTemp here, so it has a real file before Save is called.
        /// </summary>
        private static string myDocumentsTempFileName;

        public static void UpdateDocumentWorkerWrapper(DNARibbonCommon ribbon, SWord.Document doc)
        {
            try
            {
                UpdateDocument(ribbon, doc);
                    

            }
            catch (Exception ex)
            {
                // UpdateDocument shows the wait form before its try block, so an exception from
                // there would leave it shown.
                wait.Hide();
                log.Error("napaka pri update-u dokumenta", ex);

            }


        }

        /// <summary>
        /// Exceptions are logged and swallowed, so the caller carries on normally.
        /// </summary>
        public static void UpdateDocumentWorkerWrapper(DNARibbonCommon ribbon, SExcel.Workbook book)
        {
            try
            {
                UpdateDocument(ribbon, book);

            }
            catch (Exception ex)
            {
                log.Error("napaka pri update-u dokumenta", ex);

            }


        }

        public static void UpdateDocumentWorkerWrapper(DNARibbonCommon ribbon, SPowerPoint.Presentation pres)
        {
            try
            {
                UpdateDocument(ribbon, pres);


            }
            catch (Exception ex)
            {
                log.Error("napaka pri update-u dokumenta", ex);

            }


        }


        /// <summary>
        /// 
        /// Method that updates file attached to DNA article
        ///
        /// </summary>
        public static bool UpdateDocument(DNARibbonCommon ribbon)
        {

            //preverimo če imamo valid sesijo in če ne popupamo login formo
            if (!ValidateJsession(ribbon))
            {
                return false;
            }

            string updateDocUrl = buildUpdateUrl();

            var queryParams = new NameValueCollection();
            var fileParams = new NameValueCollection();
            // The current revision goes with the upload as the rev query value, and the temp copy
            // path is sent as the file part.
            queryParams.Add("rev", DocInfo.attRevision);
            fileParams.Add("file", tempDocFileName);

            try
            {
                
                string response = WebService.sendHttpRequest(updateDocUrl, queryParams, fileParams, "");

                // A null or empty reply counts as failure before any JSON parsing.
                if (String.IsNullOrEmpty(response))
                {
                    return false;
                }

                // Malformed JSON, or a success reply without a data block, throws and ends in the
                // catch, which returns false.
                JSONResponse jsonResponse = JSONFunctions.DeserializeJSon<JSONResponse>(response);

                //če smo úspešno updatali dokument posodobimo še rev in čas shranjevanja v metapodatke
                if (jsonResponse.success)
                {
                    DocInfo.SetTimeLastSavedToDNA();
                    // The next upload sends this stored revision as its rev value.
                    DocInfo.attRevision = jsonResponse.data.rev;
                }
                else
                {
                    return false;
                }


            }
            catch(Exception ex)
            {
                log.Error("exception on update document", ex);
                return false;
            }


            // Reached only when the server took the upload; a missing response, a rejected upload
            // or an exception gives false.
            return true;


        }


        /// <summary>
        /// 
        /// Method for updating document in a a non thread-safe way
        ///
        /// </summary>
        /// 
        /// <param name="doc">
        /// Active Word document that we want to save to dna
        /// </param>
        /// 
        /// 

        public static bool UpdateDocument(DNARibbonCommon ribbon, SWord.Document doc)
        {

            // Shown before the early check, so the early-return branch below hides it itself;
            // after that the finally block hides it.
            wait.Show();

            // Fails when the document changed on the server, and nothing is written or uploaded in
            // that case.
            if(!RibbonFunctions.PopulateTimeDateLabel(ribbon, doc))
            {
                wait.Hide();
                return false;
            }

            // Sets the temp paths from the document name before anything is saved to them.
            // Example: Report.docx is copied to <temp>\DNA\tmp_Report.docx.
            createTempFolder(doc.Name);

            // IPersistFile.Save with fRemember false writes a copy to the temp path while Word
            // keeps the document bound to its own file.
            try
            {

                ((System.Runtime.InteropServices.ComTypes.IPersistFile)doc).Save(tempDocFileName, false);
                // A failed upload stops here, so the metadata, labels and document stay as they were.
                if (!UpdateDocument(ribbon))
                {
                    return false;
                }
                // Properties are written only after the server accepted the upload, and the label
                // refresh then reads that new state.
                DocInfo.saveDocumentProperties(doc);
                RibbonFunctions.PopulateTimeDateLabel(ribbon, doc);


            }
            catch(Exception ex)
            {
                log.Error("exception on update document", ex);
                return false;
            }
            finally
            {
                // Runs on success, on failure and on a return inside try, so no temp copy stays
                // behind.
                if (File.Exists(tempDocFileName))
                {
                    File.Delete(tempDocFileName);
                }
                wait.Hide();
            }

            // A document with a real file is marked changed and saved so the new properties reach
            // disk. A temporary one is only flagged as saved, so Word treats it as having no
            // pending changes.
            if (!DocInfo.isTemp)
            {
                doc.Saved = false;
                doc.Save();
            }

            else
            {
                doc.Saved = true;
            }

            return true;


        }

        public static bool UpdateDocument(DNARibbonCommon ribbon, SExcel.Workbook book)
        {



            // A server-side change stops the upload before any save happens.
            if (!RibbonFunctions.PopulateTimeDateLabel(ribbon, book))
            {
                return false;
            }

            createTempFolder(book.Name);

            try
            {

                // A workbook with no file yet is first saved to the myDocs_ temp path, so the
                // following Save and SaveCopyAs have a file to work on.
                if (DocInfo.isTemp)
                {
                    book.SaveAs(myDocumentsTempFileName);
                    DocInfo.isTemp = false;
                }

                book.Save();
                // SaveCopyAs writes the upload copy while the workbook stays bound to its own
                // file.
                book.SaveCopyAs(tempDocFileName);
                if (!UpdateDocument(ribbon))
                {
                    return false;
                }
                DocInfo.saveDocumentProperties(book);
                RibbonFunctions.PopulateTimeDateLabel(ribbon, book);


            }
            catch (Exception ex)
            {
                log.Error("exception on update document", ex);
                return false;
            }
            finally
            {
                if (File.Exists(tempDocFileName))
                {
                    File.Delete(tempDocFileName);
                }
                // isTemp ends up false here whether or not the save-as step ran, so the check
                // below takes the save branch.
                if (DocInfo.isTemp)
                {
                    DocInfo.isTemp = false;
                }
                wait.Hide();
            }

            if (!DocInfo.isTemp)
            {
                book.Saved = false;
                book.Save();
            }

            else
            {
                book.Saved = true;
            }

            return true;


        }

        public static bool UpdateDocument(DNARibbonCommon ribbon, SPowerPoint.Presentation pres)
        {

            if (!RibbonFunctions.PopulateTimeDateLabel(ribbon, pres))
            {
                return false;
            }

            createTempFolder(pres.Name);

            try
            {

                // Same as the workbook path: a presentation with no file is saved to the myDocs_
                // path first.
                if (DocInfo.isTemp)
                {
                    pres.SaveAs(myDocumentsTempFileName, Microsoft.Office.Interop.PowerPoint.PpSaveAsFileType.ppSaveAsDefault, Microsoft.Office.Core.MsoTriState.msoTriStateMixed);
                    DocInfo.isTemp = false;
                }

                pres.Save();
                // msoTriStateMixed goes in as the embed-fonts argument of both SaveAs and
                // SaveCopyAs.
                pres.SaveCopyAs(tempDocFileName, Microsoft.Office.Interop.PowerPoint.PpSaveAsFileType.ppSaveAsDefault, Microsoft.Office.Core.MsoTriState.msoTriStateMixed);
                if (!UpdateDocument(ribbon))
                {
                    return false;
                }
                DocInfo.saveDocumentProperties(pres);
                RibbonFunctions.PopulateTimeDateLabel(ribbon, pres);


            }
            catch (Exception ex)
            {
                log.Error("exception on update document", ex);
                return false;
            }
            finally
            {
                if (File.Exists(tempDocFileName))
                {
                    File.Delete(tempDocFileName);
                }

                wait.Hide();
            }

            // isTemp is false here whenever the save-as step ran, so a presentation first saved to
            // the myDocs_ path is saved again with its new properties.
            if (!DocInfo.isTemp)
            {
                pres.Saved = Microsoft.Office.Core.MsoTriState.msoFalse;
                pres.Save();
            }

            else
            {
                pres.Saved = Microsoft.Office.Core.MsoTriState.msoTrue;
            }




            return true;


        }

        public static void createTempFolder(string name)
        {
            // GetTempPath ends with a separator, so this gives <temp>\DNA\.
            string tempFolderName = Path.GetTempPath() + "DNA\\";

            if (!Directory.Exists(tempFolderName))
            {
                Directory.CreateDirectory(tempFolderName);
            }


            // Both paths reuse the document name, so leftovers from an earlier upload of a file
            // with the same name are deleted before reuse.
            tempDocFileName = tempFolderName + "tmp_" + name;
            myDocumentsTempFileName = tempFolderName + "myDocs_" + name;
            if (File.Exists(tempDocFileName))
            {
                File.Delete(tempDocFileName);
            }

            if (File.Exists(myDocumentsTempFileName))
            {
                File.Delete(myDocumentsTempFileName);
            }
        }

        /// <summary>
        /// 
        /// Method that builds Upload URL used in uploadDocument method
        /// https://dna-host/DNA-api/RO/editingServices/fileUpdate/{ID}/{SUBMISSION_ID}/{TYPE}.{EXTENSION}
        /// 
        /// </summary>
        public static string buildUpdateUrl()
        {

            var sb = new StringBuilder();

            // Host and path are joined with no separator added, so updateUrl must begin exactly
            // where DNAHost ends.
            sb.Append(MeltaRel.DocInfo.DNAHost);
            sb.Append(MeltaRel.DocInfo.updateUrl);


            return sb.ToString();

        }

        public static void OpenLoginDialog(DNARibbonCommon ribbon)
        {

            // The login dialog opens at the current mouse pointer position.
            int posX = Cursor.Position.X;
            int posY = Cursor.Position.Y;

            OpenLoginDialog(posX, posY, ribbon);

        }

        public static void OpenLoginDialog(int posX, int posY, DNARibbonCommon ribbon)
        {
            LoginForm loginForm = new LoginForm(ribbon) { StartPosition = FormStartPosition.Manual };
            loginForm.SetDesktopLocation(posX, posY);
            // ShowDialog blocks until the login form closes, which lets ValidateJsession check the
            // session again right after.
            loginForm.ShowDialog();
        }

        /// <summary>
        /// 
        /// Method used for login prompt on an invalid session
        /// popups loginForm when sesion is invalid and than again checks session status
        /// 
        /// </summary>
        /// 
        /// <returns>
        /// true if session is valid
        /// </returns>

        public static bool ValidateJsession(DNARibbonCommon ribbon)
        {
            // The pointer position is read before the server check, so the dialog opens where the
            // pointer was when validation started.
            int posX = Cursor.Position.X;
            int posY = Cursor.Position.Y;

            if (WebService.checkJsessionValid(ribbon))
            {
                return true;
            }

            OpenLoginDialog(posX, posY, ribbon);

            // The second check decides the result, so a login that leaves the session invalid
            // returns false and the upload stops.
            return WebService.checkJsessionValid(ribbon);
        }



    }

}
