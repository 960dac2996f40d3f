/*
 * Maps each JavaType member to the fully qualified Java class name written into generated code,
 * and wraps an element type name in a java.util.List generic. Several members share one name, so
 * the plain and Java-prefixed spellings give the same boxed class.
 */
using System;

namespace Zenranix.Modeler.CodeGeneration
{
	/// <summary>
	/// Fully qualified names of the Java types used in generated code.
	/// </summary>
	public static class JavaTypeNameUtil
	{
		public static string GetFullyQualifiedName(JavaType javaType)
		{
			switch (javaType)
			{
				case JavaType.String:
				case JavaType.JavaString:
					return "java.lang.String";
				case JavaType.Boolean:
				case JavaType.JavaBoolean:
					return "java.lang.Boolean";
				case JavaType.Integer:
				case JavaType.JavaInt:
					return "java.lang.Integer";
				case JavaType.Long:
				case JavaType.JavaLong:
					return "java.lang.Long";
				// Float has no case of its own: it is written as java.lang.Double, like Double and
				// JavaDouble.
				case JavaType.Double:
				case JavaType.Float:
				case JavaType.JavaDouble:
					return "java.lang.Double";
				case JavaType.BigDecimal:
				case JavaType.Decimal:
				case JavaType.JavaBigDecimal:
					return "java.math.BigDecimal";
				case JavaType.Date:
				case JavaType.DateTime:
				case JavaType.JavaDate:
					return "java.util.Date";
				case JavaType.Void:
					return "java.lang.Void";
				case JavaType.IZenranixObject:
					return "com.zenranix.systemwideinterfaces.core.IZenranixObject";
				default:
					// Any member without a case above throws instead of returning a name, so each
					// JavaType member needs a case here before it can be generated.
					throw new ArgumentOutOfRangeException(nameof(javaType), javaType, null);
			}
		}

		/// <summary>
		/// "java.util.List&lt;elementType&gt;".
		/// </summary>
		public static string ListOf(string elementType)
		{
			// Plain concatenation: ListOf("java.lang.Long") gives
			// "java.util.List<java.lang.Long>", and a null elementType gives "java.util.List<>".
			return "java.util.List<" + elementType + ">";
		}
	}
}
