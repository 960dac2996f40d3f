/*
 * One entry in a list of request parts, which is a separator, a plain Header or Body, or a named
 * header or body parameter; ToString gives its display text.
 */
using System.Xml;

namespace Zenranix.Modeler.Integration
{
	internal class ExportRequestPartItem
	{
		/// <summary>
		/// Here the names stay null, but ToString returns before it reads them.
		/// </summary>
		public ExportRequestPartItem()
		{
			IsSeparator = true;
		}

		/// <summary>
		/// Both names are empty, so ToString shows just "Header" or "Body".
		/// </summary>
		public ExportRequestPartItem(bool isHeader)
			: this(isHeader, XmlQualifiedName.Empty, XmlQualifiedName.Empty)
		{
		}

		public ExportRequestPartItem(bool isHeader, XmlQualifiedName parameterName, XmlQualifiedName parameterTypeName)
		{
			IsHeader = isHeader;
			ParameterName = parameterName;
			ParameterTypeName = parameterTypeName;
		}

		public bool IsSeparator { get; private set; }
		public bool IsHeader { get; private set; }

		public XmlQualifiedName ParameterName { get; private set; }
		public XmlQualifiedName ParameterTypeName { get; private set; }

		public override string ToString()
		{
			if (IsSeparator)
				return "----------------";

			if (ParameterName.IsEmpty)
				return IsHeader ? "Header" : "Body";

			// For example, a body parameter "id" with type name "int" gives "Body parameter 'id'
			// [int]".
			return (IsHeader ? "Header" : "Body") + " parameter '" + ParameterName.Name + "'" + (ParameterTypeName.IsEmpty ? "" : " [" + ParameterTypeName.Name + "]");
		}
	}
}
