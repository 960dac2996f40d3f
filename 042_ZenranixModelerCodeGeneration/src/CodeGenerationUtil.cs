using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Projects;

namespace Zenranix.Modeler.CodeGeneration
{
	/// <summary>
	/// Names and comments as they appear in generated Java code.
	/// </summary>
	public static class CodeGenerationUtil
	{
		private const string PROXIES_PACKAGE_NAME = "proxies";
		private const string IZENRANIX_OBJECT = "IZenranixObject";

		/// <summary>
		/// The Java package of a module: its name in lower case, as its source directory.
		/// </summary>
		public static string GetModulePackage(IModule module)
		{
			return module.Name.ToLowerInvariant();
		}

		/// <summary>
		/// The qualified name of the proxy class generated for an entity, enumeration or other
		/// named element, e.g. "mymodule.proxies.Order".
		/// </summary>
		public static string JavaQualifiedName(this INamedDocumentObject element)
		{
			return GetModulePackage(element.GetModule()) + "." + PROXIES_PACKAGE_NAME + "." + element.Name;
		}

		/// <summary>
		/// The Java type for a model data type. With rawType, objects and lists hold the generic
		/// object interface and enumerations are strings (the values the runtime passes);
		/// otherwise they are the generated proxy classes. forDeclaration gives "void" for the
		/// void type, as a method declares it; otherwise it is java.lang.Void.
		/// </summary>
		public static string GetJavaDataType(IHasContext context, DataType dataType, bool rawType, bool forDeclaration)
		{
			if (dataType.IsVoid)
				return forDeclaration ? "void" : JavaTypeNameUtil.GetFullyQualifiedName(JavaType.Void);
			if (dataType.IsObject)
				return rawType ? IZENRANIX_OBJECT : JavaQualifiedName(dataType.EntityId.Resolve(context));
			if (dataType.IsList)
				return JavaTypeNameUtil.ListOf(rawType ? IZENRANIX_OBJECT : JavaQualifiedName(dataType.EntityId.Resolve(context)));
			if (dataType.IsEnumeration)
				return rawType ? JavaTypeNameUtil.GetFullyQualifiedName(JavaType.String) : JavaQualifiedName(dataType.EnumerationId.Resolve(context));

			switch (dataType.Kind)
			{
				case DataTypeKind.Boolean:
					return JavaTypeNameUtil.GetFullyQualifiedName(JavaType.Boolean);
				case DataTypeKind.Integer:
					// Model integers map to Java Long.
					return JavaTypeNameUtil.GetFullyQualifiedName(JavaType.Long);
				case DataTypeKind.Decimal:
					return JavaTypeNameUtil.GetFullyQualifiedName(JavaType.BigDecimal);
				case DataTypeKind.Float:
					return JavaTypeNameUtil.GetFullyQualifiedName(JavaType.Double);
				case DataTypeKind.DateTime:
					return JavaTypeNameUtil.GetFullyQualifiedName(JavaType.Date);
				case DataTypeKind.String:
					return JavaTypeNameUtil.GetFullyQualifiedName(JavaType.String);
				default:
					throw new ArgumentException($"No Java type for data type {dataType}", nameof(dataType));
			}
		}

		/// <summary>
		/// Makes documentation safe inside a Java comment: "*/" would end the comment early.
		/// </summary>
		public static string SanitizeJavadoc(this string documentation)
		{
			return (documentation ?? string.Empty).Replace("*/", "*&#47;");
		}

		/// <summary>
		/// The element's documentation as comment lines; none when it has no documentation.
		/// </summary>
		public static IList<string> GetDocumentationLines(IDocumentedObject documentedObject)
		{
			var documentation = documentedObject.Documentation;
			if (string.IsNullOrEmpty(documentation))
				return new List<string>();
			return SanitizeJavadoc(documentation).Split(new[] { "\r\n", "\n" }, StringSplitOptions.None).ToList();
		}
	}
}
