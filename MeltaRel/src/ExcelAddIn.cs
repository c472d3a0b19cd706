/*
 * Connects the shared DNA ribbon to Excel. Startup builds the ribbon and routes Save to the
 * workbook that is active at click time. Each workbook activation reloads DocInfo from that book,
 * then sets the ribbon up for a DNA or non-DNA book according to DocInfo.isDNADoc.
 */
using Microsoft.Office.Tools.Ribbon;
using SExcel = Microsoft.Office.Interop.Excel;

namespace MeltaRel
{
    /// <summary>
    /// Excel's start: the class that Excel calls when it loads the add-in.
    /// </summary>
    public class ExcelAddIn : AddInStart
    {
        public void Startup(SExcel.Application application, RibbonFactory factory)
        {
            CreateRibbon(factory);
            // Must follow CreateRibbon, which assigns ribbon; until then the property is null.
            ribbon.SaveButton.Click += (sender, e) => WSFunctions.UpdateDocumentWorkerWrapper(ribbon, application.ActiveWorkbook);
            application.WorkbookActivate += Application_WorkbookActivate;
        }

        private void Application_WorkbookActivate(SExcel.Workbook book)
        {
            DocInfo.LoadBookInfo(book);
            DocInfo.SetIsTempParam(book.Path);
            if (DocInfo.isDNADoc)
            {
                RibbonFunctions.EnableDNARibbon(ribbon, book);
            }
            else
            {
                RibbonFunctions.DisableDNARibbon(ribbon);
            }
        }
    }
}
