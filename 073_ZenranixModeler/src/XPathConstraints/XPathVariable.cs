/*
 * An immutable pair of a name and a data type for a variable in scope of an XPath constraint; a
 * null name throws ArgumentNullException.
 */
namespace Zenranix.Modeler.XPathConstraints
{
    using Zenranix.Modeler.Common;
    using System;

    public class XPathVariable
    {
        private readonly string name;
        private readonly DataType type;

        public XPathVariable(string name, DataType type)
        {
            this.name = name ?? throw new ArgumentNullException(nameof(name));
            this.type = type;
        }

        public string Name => name;

        public DataType Type => type;
    }
}
