/*
 * Sets the visibility and text of the DNA ribbon controls in Word, Excel and PowerPoint from the
 * session state and the DocInfo cache. Enabling shows the three DNA groups and asks WebService
 * once whether the session is valid. That one answer drives both the user-name label and the
 * login/logout buttons. The per-host PopulateTimeDateLabel overloads ask the server whether the
 * document changed there. On a change they lock saving, show the value the server returned, and
 * remove the stored modified-time property from the open file.
 */
using System;
using System.Reflection;
using DNAAPI;
using log4net;
using SExcel = Microsoft.Office.Interop.Excel;
using SPowerPoint = Microsoft.Office.Interop.PowerPoint;
using SWord = Microsoft.Office.Interop.Word;
using Office = Microsoft.Office.Core;

namespace MeltaRel
{
    class RibbonFunctions
    {
        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public static void DisableDNARibbon(DNARibbonCommon ribbon)
        {
            ribbon.groupBaseFunctions.Visible = false;
            ribbon.groupLogedIn.Visible = false;
            ribbon.dnaDocumentInformationTabGroup.Visible = false;
        }

        /// <summary>
        /// Host overloads refresh the shared controls first and then the saved-time label, and that
        /// label step may also delete the document's modified-time property.
        /// </summary>
        public static void EnableDNARibbon(DNARibbonCommon ribbon, SWord.Document doc)
        {
            EnableDNARibbon(ribbon);
            PopulateTimeDateLabel(ribbon, doc);
        }

        public static void EnableDNARibbon(DNARibbonCommon ribbon, SExcel.Workbook book)
        {

            EnableDNARibbon(ribbon);
            PopulateTimeDateLabel(ribbon, book);

        }

        public static void EnableDNARibbon(DNARibbonCommon ribbon, SPowerPoint.Presentation pres)
        {

            EnableDNARibbon(ribbon);
            PopulateTimeDateLabel(ribbon, pres);

        }


        public static void EnableDNARibbon(DNARibbonCommon ribbon)
        {
            ribbon.groupBaseFunctions.Visible = true;
            ribbon.groupLogedIn.Visible = true;
            ribbon.dnaDocumentInformationTabGroup.Visible = true;
            PopulateDNALabelsAndButtons(ribbon);

        }

        public static void PopulateDNALabelsAndButtons(DNARibbonCommon ribbon)
        {
            // The session is checked once and passed on, so the user label and the button pair
            // show the same answer without a second server call.
            bool sessionValid = WebService.checkJsessionValid(ribbon);

            PopulateDNANameLabel(ribbon);
            PopulateUserNameLabel(sessionValid, ribbon);
            ShowHideLoginOutButtons(sessionValid, ribbon);
            PopulateDNADocNameLabel(ribbon);
        }

        public static void PopulateDNANameLabel(DNARibbonCommon ribbon)
        {
            ribbon.labelDNAName.Label = MeltaRel.DocInfo.GetHostname();
        }

        public static void PopulateDNADocNameLabel(DNARibbonCommon ribbon)
        {
            ribbon.labelDnaDocumentName.Label = MeltaRel.DocInfo.dnaDocName;
        }

        public static void PopulateUserNameLabel(bool sessionValid, DNARibbonCommon ribbon)
        {

            // A dash is shown when there is no cached name or the session is invalid, so a name
            // never appears without a valid session.
            if (String.IsNullOrEmpty(MeltaRel.DocInfo.name) || !sessionValid)
            {
                ribbon.labelUserName.Label = "-";
            }
            else
            {
                ribbon.labelUserName.Label = MeltaRel.DocInfo.name;
            }

        }

        public static void ShowHideLoginOutButtons(bool sessionValid, DNARibbonCommon ribbon)
        {

            // Exactly one of the two buttons is visible after this runs.
            if (sessionValid)
            {
                ribbon.LoginButton.Visible = false;
                ribbon.LogoutButton.Visible = true;
            }
            else
            {
                ribbon.LoginButton.Visible = true;
                ribbon.LogoutButton.Visible = false;
            }
     

        }

        /// <summary>
        /// Returns false when the document changed on the server; in that case the
        /// dnaAttModifiedTime property is also removed from this document.
        /// </summary>
        public static bool PopulateTimeDateLabel(DNARibbonCommon ribbon, SWord.Document doc)
        {
            bool retVal = PopulateTimeDateLabel(ribbon);

            if (!retVal)
            {
                OfficePropertyFunctions.DeleteRevProperty(doc);
            }

            return retVal;
        }

        public static bool PopulateTimeDateLabel(DNARibbonCommon ribbon, SExcel.Workbook book)
        {
            bool retVal = PopulateTimeDateLabel(ribbon);

            if (!retVal)
            {
                OfficePropertyFunctions.DeleteRevProperty(book);
            }

            return retVal;
        }

        public static bool PopulateTimeDateLabel(DNARibbonCommon ribbon, SPowerPoint.Presentation pres)
        {
            bool retVal = PopulateTimeDateLabel(ribbon);

            if (!retVal)
            {
                OfficePropertyFunctions.DeleteRevProperty(pres);
            }

            return retVal;
        }


        public static bool PopulateTimeDateLabel(DNARibbonCommon ribbon)
        {
            // Null means no change on the server. Any string is taken as a change and shown as the
            // date/time label.
            string modifiedInDNA = WebService.CheckIsModified();

            //če smo dobili string je prišlo do spremembe dokument je zaklenjen
            if (modifiedInDNA != null)
            {
                ribbon.labelLastSaved.Label = SharedLibrary.Resources.Resource.modifiedInDNA;
                ribbon.labelDateTime.Label = modifiedInDNA;
                // Clearing isDNADoc and disabling Save block further uploads of this copy, and the
                // UpdateDocument overloads stop when this returns false.
                DocInfo.isDNADoc = false;
                ribbon.SaveButton.Enabled = false;
                return false;
            }else
            {
                // Re-enables Save and shows the locally recorded last-saved time.
                ribbon.SaveButton.Enabled = true;
                ribbon.labelLastSaved.Label = SharedLibrary.Resources.Resource.lastSavedtoDNA;
                ribbon.labelDateTime.Label = DocInfo.GetDateTimeLastSaved();
            }

            return true;
        }

    }
}
