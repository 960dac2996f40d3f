/*
 * Builds JSDoc tag lines for JavaScript actions by mapping modeler parameter and return types to
 * TypeScript-style type names. A parameter line combines the mapped type, the name with its first
 * letter lowered, square brackets when the parameter is not required, and an optional description.
 */
using System;
using System.Linq;
using Zenranix.Common.Util;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.CodeActions;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Projects;

namespace Zenranix.Modeler.JavaScriptActions
{
	internal class JavaScriptActionDocsBuilder
	{
		internal string GenerateJsDocForParameter(ICodeActionParameter param)
		{
			string typeScriptParameterType = GetTypeScriptParameterType(param.Type);
			var paramName = param.Name.LowerCaseFirst();
			var paramNameOrOptionalParam = param.IsRequired ? paramName : $"[{paramName}]";
			// For a required decimal parameter Amount described as "total", this gives "@param
			// {Big} amount - total"; if it is not required, the name reads "[amount]".
			return $"@param {{{typeScriptParameterType}}} {paramNameOrOptionalParam}{GetParameterDescription(param)}";
		}

		internal string GenerateJsDocForReturnType(IJavaScriptAction action)
		{
			var typedReturnType = GetTypeScriptMxType(action.ReturnType);
			return $"@returns {{Promise.<{typedReturnType}>}}";
		}

		private static string GetTypeScriptParameterType(ParameterType paramType)
		{
			switch (paramType)
			{
				case EntityTypeParameterType _:
					return "string";
				case NanoflowJavaScriptActionParameterType _:
					return "Nanoflow";
				case MicroflowJavaScriptActionParameterType _:
					return "Microflow";
				case BasicParameterType basicParameterType:
					return GetTypeScriptMxType(basicParameterType.Type);
				// Any parameter kind not listed here throws instead of falling back, unlike the
				// type mapping below, which returns "any".
				default:
					throw new InvalidOperationException();
			}
		}

		private static string GetTypeScriptMxType(MxType mxType)
		{
			switch (mxType)
			{
				case BooleanType _:
					return "boolean";
				case StringType _:
					return "string";
				case DecimalType _:
				case IntegerType _:
				case FloatType _:
					return "Big";
				case DateTimeType _:
					return "Date";
				case EnumerationType enumerationType:
					return GetTypeScriptEnumerationType(enumerationType);
				case EntityType _:
					return "MxObject";
				case ListType _:
					return "MxObject[]";
				case VoidType _:
					return "void";
				default:
					return "any";
			}
		}

		private static string GetTypeScriptEnumerationType(EnumerationType enumType)
		{
			var enumeration = IdentifierUtil.Resolve(enumType.EnumerationId, enumType);
			// An enumeration that cannot be resolved yields just "undefined"; otherwise values A
			// and B give undefined|"A"|"B", so undefined always leads the union.
			if (enumeration == null)
			{
				return "undefined";
			}

			var enumValues = enumeration.Values.Select(enumValue => enumValue.Identifier.Name).Select(value => "\"" + value + "\"");

			return "undefined|" + StringUtil.Join("|", enumValues);
		}

		private static string GetParameterDescription(ICodeActionParameter param)
		{
			// A null or empty description adds nothing; otherwise the text follows a hyphen with a
			// space on each side.
			return string.IsNullOrEmpty(param.Description) ? "" : " - " + param.Description;
		}
	}
}
