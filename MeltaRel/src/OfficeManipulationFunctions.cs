using System;

using Microsoft.Office.Interop.Word;
using Microsoft.Office.Interop.PowerPoint;
using Microsoft.Office.Interop.Excel;

namespace MeltaRel
{
    class OfficeManipulationFunctions
    {
        //for some reason you need to move the selection after setting a field if its the first word in the document. Otherwise you cant edit it later.
        public static void MoveCursor(Microsoft.Office.Interop.Word.Document doc)
        {
            // Moves the application's selection, which is not necessarily inside doc.
            Microsoft.Office.Interop.Word.Selection objSelection = doc.Application.Selection;
            object unit = Microsoft.Office.Interop.Word.WdUnits.wdCharacter;
            object count = 1;
            // One character to the right.
            objSelection.Move(ref unit, ref count);
        }

        public static void MoveCursor(Microsoft.Office.Interop.Excel.Workbook book)
        {
            // not implemented
        }

        public static void MoveCursor(Microsoft.Office.Interop.PowerPoint.Presentation pres)
        {
            // not implemented
        }

    }
}
