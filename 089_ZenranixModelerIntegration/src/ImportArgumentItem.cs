/*
 * Holds a numbered element path with its data type, a tick state the UI can change, and a display
 * caption built from them. The caption compares the path with three marker names in order, and
 * otherwise falls back to the number, the last path step's element name and the type.
 */
using System;
using System.Xml;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Utility;
using Zenranix.Common;

namespace Zenranix.Modeler.Integration
{
    public class ImportArgumentItem
    {
        private readonly int number;
        private readonly ElementPath path;
        private readonly DataType type;
        /// <summary>
        /// The only field that can change after construction; it starts unticked and is changed
        /// through IsChecked.
        /// </summary>
        private bool isChecked;

        public ImportArgumentItem(int number, ElementPath path, DataType type)
        {
            this.number = number;
            this.path = path;
            this.type = type;
            isChecked = false;
        }

        [UsedImplicitly]
        public int Number
        {
            get { return number; }
        }

        [UsedImplicitly]
        public ElementPath Path
        {
            get { return path; }
        }

        [UsedImplicitly]
        public DataType Type
        {
            get { return type; }
        }

        [UsedImplicitly]
        public bool IsChecked
        {
            get { return isChecked; }
            set { isChecked = value; }
        }

        [UsedImplicitly]
        public string Caption
        {
            get { 
                // Marker paths come first, so they never get the numbered form. Otherwise, for
                // example, number 3, last step name "Order" and type T give "3. Order (T)".
                if (path.Is(new XmlQualifiedName("-"), new XmlQualifiedName("")))
                {
                    return "-";
                }
                if (path.Is(new XmlQualifiedName("(parameter)"), new XmlQualifiedName("")))
                {
                    return "(Parameter) (" + Type + ")";
                }
                if (path.Is(new XmlQualifiedName("(parent)"), new XmlQualifiedName("")))
                {
                    return "(Parent) (" + Type + ")";
                }
                return number + ". " + path.LastStep.QualifiedElementName.Name + " (" + Type + ")"; 
            }
        }
    }
}
