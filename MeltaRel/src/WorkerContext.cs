/*
 * Bundles what an upload worker needs: the ribbon, the wait form and one Word document, Excel
 * workbook or PowerPoint presentation, tagged by InputType. Each constructor sets the matching
 * document property and type and leaves the other two document properties null. It also stores the
 * document in the shared DocInfo.document, so creating a context changes global state.
 */
using SExcel = Microsoft.Office.Interop.Excel;
using SPowerPoint = Microsoft.Office.Interop.PowerPoint;
using SWord = Microsoft.Office.Interop.Word;
using log4net;
using Microsoft.Office.Interop.Word;
using Microsoft.Office.Interop.Excel;
using Microsoft.Office.Interop.PowerPoint;


namespace MeltaRel
{
    partial class WorkerContext
    {


        public WorkerContext(DNARibbonCommon _ribbon, WaitForm _waitForm, SWord.Document _doc)
        {
            
            ribbon = _ribbon;
            doc = _doc;
            waitForm = _waitForm;
            // Consumers should branch on type to choose doc, book or pres, since only that one is
            // set by the constructor.
            type = InputType.Word;
            DocInfo.document = _doc;
        }

        public WorkerContext(DNARibbonCommon _ribbon, WaitForm _waitForm, SExcel.Workbook _book)
        {
            
            ribbon = _ribbon;
            book = _book;
            waitForm = _waitForm;
            type = InputType.Excel;
            DocInfo.document = _book;
        }

        public WorkerContext(DNARibbonCommon _ribbon, WaitForm _waitForm, SPowerPoint.Presentation _pres)
        {
            
            ribbon = _ribbon;
            pres = _pres;
            waitForm = _waitForm;
            type = InputType.PP;
            DocInfo.document = _pres;
        }

        public DNARibbonCommon ribbon
        {
            get;
            set;
        }

        public SWord.Document doc
        {
            get;
            set;
        }

        public SExcel.Workbook book
        {
            get;
            set;
        }

        public SPowerPoint.Presentation pres
        {
            get;
            set;
        }

        public WaitForm waitForm
        {
            get;
            set;
        }
        public WorkerContext.InputType type
        {
            get;
            set;
        }

        public enum InputType
        {
            Word,
            Excel,
            PP
        };
    }





}
