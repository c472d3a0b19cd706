using Microsoft.Office.Tools.Ribbon;

namespace MeltaRel
{
    /// <summary>
    /// What the Word, Excel and PowerPoint starts share: the saved session is loaded and the ribbon
    /// is created from the factory that Office hands over.
    /// </summary>
    public abstract class AddInStart
    {
        public DNARibbonCommon ribbon { get; private set; }

        protected void CreateRibbon(RibbonFactory factory)
        {
            JSONSessionAppData session = new AppDataHandler().GetJsessionInfo();
            if (session != null)
            {
                DocInfo.LoadAppData(session);
            }
            ribbon = new DNARibbonCommon(factory);
        }
    }
}
