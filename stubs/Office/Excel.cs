// Stand-in for Excel's object model (Microsoft.Office.Interop.Excel): the application and a
// workbook backed by a real file.
using System;
using Microsoft.Office.Core;

namespace Microsoft.Office.Interop.Excel
{
    public class Application
    {
        public Workbook ActiveWorkbook { get; private set; }

        public event Action<Workbook> WorkbookActivate;

        /// <summary>
        /// Office's part: makes the workbook active and tells the add-in.
        /// </summary>
        public void Activate(Workbook workbook)
        {
            ActiveWorkbook = workbook;
            if (WorkbookActivate != null)
            {
                WorkbookActivate(ActiveWorkbook);
            }
        }
    }

    public class Workbook : OfficeDocument
    {
        public Workbook(string fileName)
            : base(fileName)
        {
        }

        public dynamic BuiltinDocumentProperties
        {
            get { return builtIn; }
        }

        public bool Saved
        {
            get { return IsSaved; }
            set { IsSaved = value; }
        }

        public void SaveAs(string fileName)
        {
            SaveAsFile(fileName);
        }

        public void SaveCopyAs(string fileName)
        {
            SaveCopy(fileName);
        }
    }
}
