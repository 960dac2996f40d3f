/*
 * Reflection helpers that reach public and non-public instance members, plus attribute lookups on
 * types.
 */
using System;
using System.Linq;
using System.Reflection;

namespace Zenranix.Modeler.Utility
{
	public static class TypeUtil
	{
		private const BindingFlags FLAGS = BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance;

		public static object InvokeConstructor(this Type type, Type[] parameterTypes, params object[] parameterValues)
		{
			// This check comes first so a mismatch fails with both counts: two types and one value
			// throw here, before any lookup.
			if (parameterTypes.Length != parameterValues.Length)
			{
				throw new InvalidOperationException("Number of parameter types (" + parameterTypes.Length + ") "
					+ "does not match number of parameter values (" + parameterValues.Length + ")");
			}

			// Matches the parameter types exactly, using the default binder; FLAGS limits the
			// search to instance constructors.
			var constructorInfo = type.GetConstructor(FLAGS, null, parameterTypes, null);
			if (constructorInfo == null)
			{
				throw new InvalidOperationException("Cannot find constructor for type '" + type + "' "
					+ "with parameter types " + parameterTypes.CommaSeparated());
			}
			
			return constructorInfo.Invoke(parameterValues);
		}

		public static object GetPropertyValue(object obj, string propertyName)
		{
			// If no property has that name, GetProperty returns null and the next call throws
			// NullReferenceException. Two matching properties, as with hiding, raise
			// AmbiguousMatchException; the same holds for SetPropertyValue.
			return obj.GetType()
				.GetProperty(propertyName, FLAGS)
				.GetValue(obj, null);
		}

		public static void SetPropertyValue(object obj, string propertyName, object value)
		{
			obj.GetType()
				.GetProperty(propertyName, FLAGS)
				.SetValue(obj, value, null);
		}

		public static bool HasAttribute<TAttribute>(this Type type, bool inherit = false)
			where TAttribute : Attribute
		{
			return type.GetCustomAttributes(typeof(TAttribute), inherit).Any();
		}

		public static TAttribute FindAttribute<TAttribute>(this Type type, bool inherit = false)
			where TAttribute : Attribute
		{
			return (TAttribute)type.GetCustomAttributes(typeof(TAttribute), inherit).FirstOrDefault();
		}

		public static bool IsObsolete(this Type type)
		{
			// Passes inherit as true, unlike the helpers above, whose default is false.
			return (ObsoleteAttribute)type.GetCustomAttributes(typeof(ObsoleteAttribute), true).FirstOrDefault() != null;
		}
	}
}
