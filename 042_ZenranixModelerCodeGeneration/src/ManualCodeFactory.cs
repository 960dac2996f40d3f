/*
 * Recovers hand-written code from an existing generated file: import lines plus the lines between
 * the USER CODE and EXTRA CODE comment markers. CreateFromFile reads the file through the injected
 * file system and passes the text to CreateFromContent. That method scans line by line in one of
 * three states (inside a multi-line import, inside a marker block, or neither) and returns a
 * ManualCode.
 */
using System;
using System.Collections.Generic;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.CodeGeneration
{
	[Service]
	internal sealed class ManualCodeFactory : IManualCodeFactory
	{
		private const string BeginUserCode = "BEGIN USER CODE";
		private const string EndUserCode = "END USER CODE";
		private const string BeginExtraCode = "BEGIN EXTRA CODE";
		private const string EndExtraCode = "END EXTRA CODE";

		private readonly IFileSystem fileSystem;

		public ManualCodeFactory(IFileSystem fileSystem)
		{
			this.fileSystem = fileSystem ?? throw new ArgumentNullException(nameof(fileSystem));
		}

		public IManualCode CreateFromFile(string filePath)
		{
			// A null or empty path, or a file that does not exist, gives three empty lists rather
			// than an error, the same result as a file without markers.
			if (string.IsNullOrEmpty(filePath) || !fileSystem.FileExists(filePath))
				return new ManualCode(null, null, null);
			return CreateFromContent(fileSystem.ReadAllText(filePath));
		}

		public IManualCode CreateFromContent(string content)
		{
			var imports = new List<string>();
			var userCode = new List<string>();
			var extraCode = new List<string>();
			// The block the current line is in: null outside the markers.
			List<string> block = null;
			string blockEnd = null;

			// An import whose braces span several lines (JavaScript: import {\n a,\n b\n} from "x";)
			// is kept as one entry.
			List<string> openImport = null;

			// Splits on both CRLF and LF, so stored lines carry no trailing carriage return.
			var lines = (content ?? string.Empty).Split(new[] { "\r\n", "\n" }, StringSplitOptions.None);
			foreach (var line in lines)
			{
				var trimmed = line.Trim();
				// An open multi-line import is checked first, so a marker comment inside its
				// braces is kept as import text.
				if (openImport != null)
				{
					openImport.Add(line.TrimEnd());
					if (trimmed.Contains("}"))
					{
						imports.Add(string.Join("\n", openImport));
						openImport = null;
					}
				}
				else if (block != null)
				{
					// Marker lines are never stored, and only the END marker of the open block
					// closes it, so a BEGIN marker inside a block is kept as code. Lines are
					// stored untrimmed to keep their indentation.
					if (IsMarker(trimmed, blockEnd))
						block = null;
					else
						block.Add(line);
				}
				else if (IsMarker(trimmed, BeginUserCode))
				{
					block = userCode;
					blockEnd = EndUserCode;
				}
				else if (IsMarker(trimmed, BeginExtraCode))
				{
					block = extraCode;
					blockEnd = EndExtraCode;
				}
				else if (trimmed.StartsWith("import ", StringComparison.Ordinal))
				{
					// Imports count only outside blocks; an import line inside a block stays block
					// code. An import with "{" but no "}" opens an entry that the first later line
					// containing "}" closes.
					if (trimmed.Contains("{") && !trimmed.Contains("}"))
						openImport = new List<string> { line.TrimEnd() };
					else
						imports.Add(line.TrimEnd());
				}
			}

			// If the content ends inside a block, the lines collected so far stay in it; an import
			// still open at the end is not added.
			return new ManualCode(imports, userCode, extraCode);
		}

		/// <summary>
		/// Builds manual code from lists the caller supplies, with no extra code.
		/// </summary>
		public IManualCode Create(IEnumerable<string> imports, IEnumerable<string> userCode)
		{
			return new ManualCode(imports, userCode, null);
		}

		private static bool IsMarker(string trimmedLine, string marker)
		{
			// A marker is a "//" comment whose text, with all leading slashes and surrounding
			// spaces removed, equals the marker exactly and case-sensitively: "/// BEGIN USER
			// CODE" matches, "// BEGIN USER CODE here" does not.
			return trimmedLine.StartsWith("//", StringComparison.Ordinal)
				&& trimmedLine.TrimStart('/').Trim() == marker;
		}
	}
}
