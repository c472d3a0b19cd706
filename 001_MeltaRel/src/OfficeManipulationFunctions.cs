using Microsoft.Office.Interop.PowerPoint;
using Microsoft.Office.Interop.Excel;
using Microsoft.Office.Interop.Word;
namespace MeltaRel
{
    class OfficeManipulationFunctions
    {
        public static void MoveCurasor(Document doc)
        {
            Microsoft.Office.Interop.Word.Selection curselect = doc.Application.Selection;
            // Move takes its arguments as ref object, so unit and count sit in object locals; a
            // positive count moves forward.
            object Unit = WdUnits.wdCharacter;
            object Movement = 1;
            curselect.Move(ref Unit, ref Movement);
            
        }
        public static void MoveCurasor(Workbook book) { }
        public static void MoveCurasor(Presentation pres) { }
    }
}
