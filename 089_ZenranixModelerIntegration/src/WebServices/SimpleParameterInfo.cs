/*
 * Read-only view of one simple parameter of an operation: the path, primitive type, optionality
 * and nillability of a schema Element, plus a flag for SOAP header parameters. Every property
 * except IsHeaderParameter reads through to the wrapped element each time it is called.
 */
using System;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Integration.XmlSchemas;

namespace Zenranix.Modeler.Integration.WebServices
{
	public class SimpleParameterInfo
	{
		private readonly Element element;
		/// <summary>
		/// Set by the caller; it is not taken from the element.
		/// </summary>
		private readonly bool isHeaderParameter;
		private readonly OperationInfo container;

		public SimpleParameterInfo(OperationInfo container, Element element, bool isHeaderParameter)
		{
			this.element = element;
			this.isHeaderParameter = isHeaderParameter;
			this.container = container;
		}

		public ElementPath Path
		{
			get { return this.element.Path; }
		}

		public XmlPrimitiveType Type
		{
			get { return this.element.XmlPrimitiveType; }
		}

		public bool IsOptional
		{
			get { return this.element.IsOptional; }
		}

		public bool Nillable
		{
			get { return this.element.Nillable; }
		}

		public bool IsHeaderParameter
		{
			get { return this.isHeaderParameter; }
		}
	}
}
