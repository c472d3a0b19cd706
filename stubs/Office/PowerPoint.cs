// Stand-in for PowerPoint's object model (Microsoft.Office.Interop.PowerPoint): the application
// and a presentation backed by a real file.
using System;
using Microsoft.Office.Core;

namespace Microsoft.Office.Interop.PowerPoint
{
    public enum PpSaveAsFileType
    {
        ppSaveAsDefault = 11
    }

    public class DocumentWindow
    {
    }

    public class Application
    {
        public Presentation ActivePresentation { get; private set; }

        public event Action<Presentation, DocumentWindow> WindowActivate;

        /// <summary>
        /// Office's part: makes the presentation active in a new window and tells the add-in.
        /// </summary>
        public void Activate(Presentation presentation)
        {
            ActivePresentation = presentation;
            if (WindowActivate != null)
            {
                WindowActivate(ActivePresentation, new DocumentWindow());
            }
        }
    }

    public class Presentation : OfficeDocument
    {
        public Presentation(string fileName)
            : base(fileName)
        {
        }

        public dynamic BuiltInDocumentProperties
        {
            get { return builtIn; }
        }

        public MsoTriState Saved
        {
            get { return IsSaved ? MsoTriState.msoTrue : MsoTriState.msoFalse; }
            set { IsSaved = value == MsoTriState.msoTrue; }
        }

        public void SaveAs(string fileName, PpSaveAsFileType fileFormat, MsoTriState embedTrueTypeFonts)
        {
            SaveAsFile(fileName);
        }

        public void SaveCopyAs(string fileName, PpSaveAsFileType fileFormat, MsoTriState embedTrueTypeFonts)
        {
            SaveCopy(fileName);
        }
    }
}
