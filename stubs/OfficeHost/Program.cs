// Example host that plays Office and no more: it opens a file in the Word, Excel or PowerPoint
// stand-in, starts that application's add-in start, raises the ribbon's Load and prints the
// ribbon, then raises Click for each button named on standard input and prints the ribbon again.
using System;
using System.Linq;
using MeltaRel;
using Microsoft.Office.Core;
using Microsoft.Office.Tools.Ribbon;
using SExcel = Microsoft.Office.Interop.Excel;
using SPowerPoint = Microsoft.Office.Interop.PowerPoint;
using SWord = Microsoft.Office.Interop.Word;

namespace OfficeHost
{
    public static class Program
    {
        [STAThread]
        public static int Main(string[] args)
        {
            if (args.Length < 2 || !new[] { "word", "excel", "powerpoint" }.Contains(args[0]))
            {
                Console.Error.WriteLine("usage: OfficeHost.exe word|excel|powerpoint <file> [name=value ...]");
                return 2;
            }
            RibbonFactory factory = new RibbonFactory();
            DNARibbonCommon ribbon;
            if (args[0] == "word")
            {
                SWord.Application application = new SWord.Application();
                WordAddIn start = new WordAddIn();
                start.Startup(application, factory);
                ribbon = start.ribbon;
                SWord.Document doc = new SWord.Document(application, args[1]);
                AddProperties(doc, args);
                Run(() => application.Activate(doc));
            }
            else if (args[0] == "excel")
            {
                SExcel.Application application = new SExcel.Application();
                ExcelAddIn start = new ExcelAddIn();
                start.Startup(application, factory);
                ribbon = start.ribbon;
                SExcel.Workbook book = new SExcel.Workbook(args[1]);
                AddProperties(book, args);
                Run(() => application.Activate(book));
            }
            else
            {
                SPowerPoint.Application application = new SPowerPoint.Application();
                PowerPointAddIn start = new PowerPointAddIn();
                start.Startup(application, factory);
                ribbon = start.ribbon;
                SPowerPoint.Presentation pres = new SPowerPoint.Presentation(args[1]);
                AddProperties(pres, args);
                Run(() => application.Activate(pres));
            }

            Run(ribbon.RaiseLoad);
            Print(ribbon);
            string name;
            while ((name = Console.ReadLine()) != null)
            {
                RibbonButton button = ribbon.Tabs.SelectMany(t => t.Groups).SelectMany(g => g.Items).OfType<RibbonButton>()
                    .FirstOrDefault(b => b.Name == name.Trim());
                if (button == null)
                {
                    Console.WriteLine("no button named '{0}'", name.Trim());
                    continue;
                }
                Console.WriteLine("click {0}", button.Name);
                Run(button.PerformClick);
                Print(ribbon);
            }
            return 0;
        }

        private static void AddProperties(OfficeDocument document, string[] args)
        {
            foreach (string property in args.Skip(2))
            {
                string[] pair = property.Split(new[] { '=' }, 2);
                document.CustomDocumentProperties.Add(pair[0], false, MsoDocProperties.msoPropertyTypeString, pair[1]);
            }
        }

        /// <summary>
        /// Reports an exception from the add-in, as Office does, and goes on.
        /// </summary>
        private static void Run(Action action)
        {
            try
            {
                action();
            }
            catch (Exception ex)
            {
                Console.WriteLine("The add-in raised an exception: {0}: {1}", ex.GetType().FullName, ex.Message);
            }
        }

        private static void Print(RibbonBase ribbon)
        {
            foreach (RibbonTab tab in ribbon.Tabs)
            {
                Console.WriteLine("tab {0} \"{1}\"", tab.Name, tab.Label);
                foreach (RibbonGroup group in tab.Groups)
                {
                    Console.WriteLine("  group {0} \"{1}\"{2}", group.Name, group.Label, group.Visible ? "" : " (hidden)");
                    foreach (RibbonControl control in group.Items)
                    {
                        Console.WriteLine("    {0} {1} \"{2}\"{3}{4}", control is RibbonButton ? "button" : "label", control.Name, control.Label,
                            control.Visible ? "" : " (hidden)", control.Enabled ? "" : " (disabled)");
                    }
                }
            }
        }
    }
}
