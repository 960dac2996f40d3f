/*
 * Represents one JavaScript action file of a module, located under javascriptsource and named from
 * its qualified name parts with a js extension.
 */
using System.Collections.Generic;
using System.IO;
using Zenranix.Common;
using Zenranix.Modeler.CodeActions;
using Zenranix.Modeler.Core;

namespace Zenranix.Modeler.JavaScriptActions
{
	public class JavaScriptFile : CodeFile
	{
		public JavaScriptFile([NotNull] IModule module, [NotNull] IEnumerable<string> qualifiedNameParts)
			: base(module, qualifiedNameParts)
		{
		}

		public override string GetRelativeFilePath()
		{
			return Path.Combine("javascriptsource", GetFilePath(qualifiedNameParts));
		}

		public override string ToString()
		{
			return $"'{QualifiedName}' ({Module.Name})";
		}

		/// <summary>
		/// Hides the base overload by fixing the extension to js.
		/// </summary>
		public static new string GetFilePath(string[] qualifiedNameParts)
		{
			return CodeFile.GetFilePath(qualifiedNameParts, "js");
		}
	}
}
