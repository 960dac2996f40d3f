/*
 * Defines the scalar Java action types for date and time, decimal, float, integer and string. Each
 * one maps to a single fixed model data type and a single fully qualified Java type name. Each
 * ignores the proxy flag and returns the same name either way.
 */
using System;
using Zenranix.Modeler.CodeGeneration;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.JavaActions
{
	[UINameAttribute("Date and time")]
	[ModelClassAttribute("JavaActions", "DateTimeType")]
	public sealed class DateTimeType: PrimitiveType
	{
		/// <summary>
		/// Maps to the model DateTime data type, which the base CheckType compares against the
		/// expression's type.
		/// </summary>
		public override DataType ToDataType()
		{
			return DataType.DateTime;
		}

		public override string ToJavaType(bool useProxyType)
		{
			return JavaTypeNameUtil.GetFullyQualifiedName(JavaType.DateTime);
		}

		/// <summary>
		/// The container may be null; MxTypeFormPart builds unattached instances this way as
		/// defaults for the type combo box.
		/// </summary>
		public DateTimeType(IDocumentObject container): base(container)
		{
		}
	}

	[UINameAttribute("Decimal")]
	[ModelClassAttribute("JavaActions", "DecimalType")]
	public sealed class DecimalType: PrimitiveType
	{
		public override DataType ToDataType()
		{
			return DataType.Decimal;
		}

		public override string ToJavaType(bool useProxyType)
		{
			return JavaTypeNameUtil.GetFullyQualifiedName(JavaType.Decimal);
		}

		public DecimalType(IDocumentObject container): base(container)
		{
		}
	}

	[UINameAttribute("Float")]
	[ModelClassAttribute("JavaActions", "FloatType")]
	public sealed class FloatType: PrimitiveType
	{
		public override DataType ToDataType()
		{
			return DataType.Float;
		}

		public override string ToJavaType(bool useProxyType)
		{
			return JavaTypeNameUtil.GetFullyQualifiedName(JavaType.Float);
		}

		public FloatType(IDocumentObject container)
			: base(container)
		{
		}
	}

	/// <summary>
	/// Shown as Integer/Long in the UI, yet it maps to the single model Integer data type and the
	/// Java integer name from JavaTypeNameUtil.
	/// </summary>
	[UINameAttribute("Integer/Long")]
	[ModelClassAttribute("JavaActions", "IntegerType")]
	public sealed class IntegerType: PrimitiveType
	{
		public override DataType ToDataType()
		{
			return DataType.Integer;
		}

		public override string ToJavaType(bool useProxyType)
		{
			return JavaTypeNameUtil.GetFullyQualifiedName(JavaType.Integer);
		}

		public IntegerType(IDocumentObject container): base(container)
		{
		}
	}

	[UINameAttribute("String")]
	[ModelClassAttribute("JavaActions", "StringType")]
	public sealed class StringType: PrimitiveType
	{
		public override DataType ToDataType()
		{
			return DataType.String;
		}

		public override string ToJavaType(bool useProxyType)
		{
			return JavaTypeNameUtil.GetFullyQualifiedName(JavaType.String);
		}

		public StringType(IDocumentObject container): base(container)
		{
		}
	}
}
