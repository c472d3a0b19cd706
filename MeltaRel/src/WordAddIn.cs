/*
 * Connects the shared DNA ribbon to Word. Startup builds the ribbon and routes Save to the active
 * document. Each DocumentChange reloads DocInfo from the document that is now active, then sets
 * the ribbon up according to DocInfo.isDNADoc.
 */
using Microsoft.Office.Tools.Ribbon;
using SWord = Microsoft.Office.Interop.Word;

namespace MeltaRel
{
    /// <summary>
    /// Word's start: the class that Word calls when it loads the add-in.
    /// </summary>
    public class WordAddIn : AddInStart
    {
        /// <summary>
        /// Kept because the DocumentChange handler gets no arguments and must ask the application
        /// for the active document.
        /// </summary>
        private SWord.Application application;

        public void Startup(SWord.Application _application, RibbonFactory factory)
        {
            application = _application;
            CreateRibbon(factory);
            ribbon.SaveButton.Click += (sender, e) => WSFunctions.UpdateDocumentWorkerWrapper(ribbon, application.ActiveDocument);
            application.DocumentChange += Application_DocumentChange;
        }

        private void Application_DocumentChange()
        {
            SWord.Document doc = application.ActiveDocument;
            DocInfo.LoadDocInfo(doc);
            DocInfo.SetIsTempParam(doc.Path);
            if (DocInfo.isDNADoc)
            {
                RibbonFunctions.EnableDNARibbon(ribbon, doc);
            }
            else
            {
                RibbonFunctions.DisableDNARibbon(ribbon);
            }
        }
    }
}
