// Stand-in for Word's object model (Microsoft.Office.Interop.Word): the application, its
// selection and a document backed by a real file.
using System;
using System.Runtime.InteropServices.ComTypes;
using Microsoft.Office.Core;

namespace Microsoft.Office.Interop.Word
{
    public enum WdUnits
    {
        wdCharacter = 1,
        wdWord = 2
    }

    public class Selection
    {
        public int Start { get; private set; }

        /// <summary>
        /// Unit is ignored and Start grows by Count with no bound at the document's ends; Word
        /// moves by the given unit and returns how many units it actually moved, which can be fewer
        /// than Count.
        /// </summary>
        public int Move(ref object Unit, ref object Count)
        {
            Start += (int)Count;
            return (int)Count;
        }
    }

    public class Application
    {
        public Application()
        {
            Selection = new Selection();
        }

        public Selection Selection { get; private set; }

        public Document ActiveDocument { get; private set; }

        public event Action DocumentChange;

        /// <summary>
        /// Office's part: makes the document active and tells the add-in.
        /// </summary>
        public void Activate(Document document)
        {
            ActiveDocument = document;
            if (DocumentChange != null)
            {
                DocumentChange();
            }
        }
    }

    public class Document : OfficeDocument, IPersistFile
    {
        public Document(Application application, string fileName)
            : base(fileName)
        {
            Application = application;
        }

        public Application Application { get; private set; }

        public dynamic BuiltInDocumentProperties
        {
            get { return builtIn; }
        }

        public bool Saved
        {
            get { return IsSaved; }
            set { IsSaved = value; }
        }

        void IPersistFile.Save(string pszFileName, bool fRemember)
        {
            SaveCopy(pszFileName);
        }

        void IPersistFile.GetClassID(out Guid pClassID)
        {
            throw new NotSupportedException();
        }

        void IPersistFile.GetCurFile(out string ppszFileName)
        {
            throw new NotSupportedException();
        }

        int IPersistFile.IsDirty()
        {
            throw new NotSupportedException();
        }

        void IPersistFile.Load(string pszFileName, int dwMode)
        {
            throw new NotSupportedException();
        }

        void IPersistFile.SaveCompleted(string pszFileName)
        {
            throw new NotSupportedException();
        }
    }
}
