/*
 * Joins summary and description with a blank line between them, then trims newline characters from
 * both ends, so an empty part leaves no stray lines.
 */
using System;
using Zenranix.Modeler.Integration.DataContract.Schema;

namespace Zenranix.Modeler.Core.View
{
	public static class ElementDocumentationExtensions
	{
		public static string ToSummary(this ElementDocumentation elementDocumentation)
		{
			return (elementDocumentation.Summary + Environment.NewLine + Environment.NewLine + elementDocumentation.Description)
				.Trim(Environment.NewLine.ToCharArray());
		}
	}
}
