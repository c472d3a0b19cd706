/*
 * Connects the shared DNA ribbon to PowerPoint. Startup builds the ribbon and routes Save to the
 * active presentation. Each window activation reloads DocInfo from that window's presentation,
 * then sets the ribbon up according to DocInfo.isDNADoc.
 */
using Microsoft.Office.Tools.Ribbon;
using SPowerPoint = Microsoft.Office.Interop.PowerPoint;

namespace MeltaRel
{
    /// <summary>
    /// PowerPoint's start: the class that PowerPoint calls when it loads the add-in.
    /// </summary>
    public class PowerPointAddIn : AddInStart
    {
        public void Startup(SPowerPoint.Application application, RibbonFactory factory)
        {
            CreateRibbon(factory);
            // Must follow CreateRibbon, which assigns ribbon. ActivePresentation is read at each
            // click, so Save takes whichever presentation is active then.
            ribbon.SaveButton.Click += (sender, e) => WSFunctions.UpdateDocumentWorkerWrapper(ribbon, application.ActivePresentation);
            application.WindowActivate += Application_WindowActivate;
        }

        private void Application_WindowActivate(SPowerPoint.Presentation pres, SPowerPoint.DocumentWindow window)
        {
            DocInfo.LoadPresInfo(pres);
            DocInfo.SetIsTempParam(pres.Path);
            if (DocInfo.isDNADoc)
            {
                RibbonFunctions.EnableDNARibbon(ribbon, pres);
            }
            else
            {
                RibbonFunctions.DisableDNARibbon(ribbon);
            }
        }
    }
}
