/*
 * Helpers that serialize a ServiceDescription to text and that check exposed names and target
 * namespaces before they are published.
 */
using System;
using System.Text;
using System.Text.RegularExpressions;
using System.Web.Services.Description;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Utility;
using Result = Zenranix.Modeler.Utility.Result;
namespace Zenranix.Modeler.Integration
{
	/// <summary>
	/// The WsdlUtil is a utility class for managing XML Schema and WebServices Description Language (WSDL) documents.
	/// </summary>
	public static class WsdlUtil
	{
		/// <summary>
		/// Write the wsdl file and writes it into a string.
		/// </summary>
		public static string GetContents(this ServiceDescription serviceDescription)
		{
			// The XML is collected in a StringBuilder through StringWriterWithEncoding, which is
			// handed UTF-8 as its encoding.
			var sb = new StringBuilder();
			Encoding writeEncoding = Encoding.UTF8;
			var writer = new StringWriterWithEncoding(sb, writeEncoding);
			serviceDescription.Write(writer);
			return sb.ToString();
		}

		public static Result CheckExposedName(string forWhat, string exposedName, string label = "exposed name")
		{
			// A null or empty name fails before the pattern check; the message fills {0} with
			// label and {1} with forWhat.
			if (String.IsNullOrEmpty(exposedName))
			{
				return Result.Failure((LocalizableString)"The {0} for {1} cannot be empty.", label, forWhat);
			}
			// For example, _order-1.v2 passes, while 1order, which starts with a digit, and order
			// name, which contains a space, both fail.
			if (!Regex.IsMatch(exposedName, @"^[_a-zA-Z][-._a-zA-Z0-9]*$"))
			{
				return Result.Failure((LocalizableString)"Invalid {0} '{1}' for {2}. Exposed names should start with a letter or an underscore and can contain letters, digits, underscores, dots, and hyphens.", label, exposedName, forWhat);
			}
			return Result.Success();
		}

		public static Option<ProblemDescription> CheckTargetNamespace(string targetNamespace)
		{
			if (String.IsNullOrEmpty(targetNamespace))
			{
				return ProblemDescriptions.CE0732__TARGET_NAMESPACE_NOT_SPECIFIED;
			}
			// Only absolute, well-formed URIs pass, so a relative value such as orders/v1 gives
			// CE0733; Option.None means there is no problem.
			if (Uri.IsWellFormedUriString(targetNamespace, UriKind.Absolute) == false)
			{
				return ProblemDescriptions.CE0733__TARGET_NAMESPACE_NOT_VALID_URI;
			}
			return Option.None;
		}
	}
}
