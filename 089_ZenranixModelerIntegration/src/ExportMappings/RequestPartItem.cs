/*
 * Describes one entry of a request-part list, which is a separator, a whole header or body, or a
 * single header or body parameter, and renders it as display text.
 */
using System.Xml;

namespace Zenranix.Modeler.Integration.ExportMappings
{
	internal class RequestPartItem
	{
		/// <summary>
		/// This constructor marks the item as a separator and leaves both names null. ToString
		/// returns the dashes before it would read them.
		/// </summary>
		public RequestPartItem()
		{
			IsSeparator = true;
		}

		public RequestPartItem(bool isHeader) : this(isHeader, XmlQualifiedName.Empty, XmlQualifiedName.Empty)
		{
		}

		public RequestPartItem(bool isHeader, XmlQualifiedName parameterName, XmlQualifiedName parameterTypeName)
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
			{
				return "----------------";
			}
			if (ParameterName.IsEmpty)
			{
				return IsHeader ? "Header" : "Body";
			}
			// For example, a header item named "id" with type name "int" gives "Header parameter
			// 'id' [int]"; an empty type name drops the bracketed part.
			return (IsHeader ? "Header" : "Body") + " parameter '" + ParameterName.Name + "'" + (ParameterTypeName.IsEmpty ? "" : " [" + ParameterTypeName.Name + "]");
		}
	}
}
