/*
 * ArgumentItem is a row model holding a number, an element path and a data type, plus a checked
 * flag that callers can toggle. Caption builds the display text for the row.
 */
using System.Xml;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Integration.ExternalElements;
using Zenranix.Modeler.Utility;
using Zenranix.Common;

namespace Zenranix.Modeler.Integration.ImportMappings
{
    public class ArgumentItem
    {
        readonly int number;
        readonly ElementPath path;
        readonly DataType type;
        bool isChecked;

        public ArgumentItem(int number, ElementPath path, DataType type)
        {
            this.number = number;
            this.path = path;
            this.type = type;
            this.isChecked = false;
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
            get
            {
                // Three single-step paths with an empty type are shown as markers: "-",
                // "(Parameter) (T)" and "(Parent) (T)"; any other path shows its number and last
                // local name, such as "3. Amount (T)", where T is the string form of Type.
                if (path.Is(new XmlQualifiedName("-"), new XmlQualifiedName("")))
                    return "-";
                if (path.Is(new XmlQualifiedName("(parameter)"), new XmlQualifiedName("")))
                    return "(Parameter) (" + Type + ")";
                if (path.Is(new XmlQualifiedName("(parent)"), new XmlQualifiedName("")))
                    return "(Parent) (" + Type + ")";
                return number + ". " + path.LastStep.QualifiedElementName.Name + " (" + Type + ")";
            }
        }
    }
}
