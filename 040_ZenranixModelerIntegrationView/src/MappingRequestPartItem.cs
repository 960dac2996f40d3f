/*
 * Describes one entry in a list of request parts. An entry is either a separator line, the body or
 * header as a whole, or a named body or header parameter, and ToString gives the text shown for
 * it.
 */
using Zenranix.Common.Util;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Integration.View
{
	internal class MappingRequestPartItem
	{
        /// <summary>
        /// A separator leaves IsHeader false and ParameterName null.
        /// </summary>
        public MappingRequestPartItem()
        {
            IsSeparator = true;
        }

        public MappingRequestPartItem(bool isHeader)
            : this(isHeader, string.Empty)
        {
        }

        public MappingRequestPartItem(bool isHeader, string parameterName)
        {
            IsHeader = isHeader;
            ParameterName = parameterName;
        }

        public bool IsSeparator { get; }

        public bool IsHeader { get; }

        public string ParameterName { get; }

        public override string ToString()
        {
            if (IsSeparator)
            {
                return "----------------";
            }

            // Example: IsHeader true with an empty name gives "Header"; with a name it gives
            // "Header parameter '…'" using the name's local part.
            if (string.IsNullOrEmpty(ParameterName))
            {
                return IsHeader ? "Header" : "Body";
            }

            return (IsHeader ? "Header" : "Body") + " parameter '" + XmlSchemaUtil.GetLocalName(ParameterName) + "'";
        }
	}
}
