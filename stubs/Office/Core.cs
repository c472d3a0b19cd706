// Stand-in for Office Core (Microsoft.Office.Core): the custom and built-in document properties
// and the enums that the add-in uses. Office itself serves these as COM objects.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;

namespace Microsoft.Office.Core
{
    public enum MsoTriState
    {
        msoTrue = -1,
        msoFalse = 0,
        msoTriStateMixed = -2
    }

    public enum MsoDocProperties
    {
        msoPropertyTypeNumber = 1,
        msoPropertyTypeBoolean = 2,
        msoPropertyTypeDate = 3,
        msoPropertyTypeString = 4,
        msoPropertyTypeFloat = 5
    }

    public class DocumentProperty
    {
        private readonly DocumentProperties owner;

        internal DocumentProperty(DocumentProperties _owner, string _name, dynamic _value)
        {
            owner = _owner;
            Name = _name;
            Value = _value;
        }

        public string Name { get; private set; }

        public dynamic Value { get; set; }

        public void Delete()
        {
            owner.Remove(this);
        }
    }

    public class DocumentProperties : IEnumerable
    {
        private readonly List<DocumentProperty> properties = new List<DocumentProperty>();

        public DocumentProperty this[string name]
        {
            // A name that is not defined gives null in this stub, unlike Office, which raises an
            // error.
            get { return properties.Find(p => p.Name == name); }
        }

        public DocumentProperty Add(string name, bool linkToContent, MsoDocProperties type, object value)
        {
            // This stub ignores linkToContent and type and stores the value as given, while Office
            // uses type to set the property's kind.
            DocumentProperty property = new DocumentProperty(this, name, value);
            properties.Add(property);
            return property;
        }

        internal void Remove(DocumentProperty property)
        {
            properties.Remove(property);
        }

        public IEnumerator GetEnumerator()
        {
            return properties.GetEnumerator();
        }
    }

    /// <summary>
    /// What a Word document, an Excel workbook and a PowerPoint presentation share on the stand-in:
    /// a real file whose bytes are read when it opens and written when it is saved, with its custom
    /// properties kept in memory.
    /// </summary>
    public abstract class OfficeDocument
    {
        private readonly byte[] content;
        protected readonly DocumentProperties builtIn = new DocumentProperties();

        protected OfficeDocument(string fileName)
        {
            FullName = System.IO.Path.GetFullPath(fileName);
            content = File.ReadAllBytes(FullName);
            CustomDocumentProperties = new DocumentProperties();
            builtIn.Add("Last Save Time", false, MsoDocProperties.msoPropertyTypeDate, File.GetLastWriteTime(FullName));
            IsSaved = true;
        }

        public string FullName { get; private set; }

        public string Name
        {
            get { return System.IO.Path.GetFileName(FullName); }
        }

        public string Path
        {
            get { return System.IO.Path.GetDirectoryName(FullName); }
        }

        public DocumentProperties CustomDocumentProperties { get; private set; }

        protected bool IsSaved { get; set; }

        public void Save()
        {
            File.WriteAllBytes(FullName, content);
            builtIn["Last Save Time"].Value = DateTime.Now;
            IsSaved = true;
        }

        protected void SaveAsFile(string fileName)
        {
            FullName = System.IO.Path.GetFullPath(fileName);
            Save();
        }

        protected void SaveCopy(string fileName)
        {
            File.WriteAllBytes(fileName, content);
        }
    }
}
