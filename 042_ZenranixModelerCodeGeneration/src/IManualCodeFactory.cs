using System.Collections.Generic;

namespace Zenranix.Modeler.CodeGeneration
{
	/// <summary>
	/// Reads the hand-written parts of a code file, or makes them from given lines.
	/// </summary>
	public interface IManualCodeFactory
	{
		/// <summary>
		/// A missing file gives empty manual code.
		/// </summary>
		IManualCode CreateFromFile(string filePath);

		IManualCode CreateFromContent(string content);

		/// <summary>
		/// Manual code with the given imports and user code, and no extra code.
		/// </summary>
		IManualCode Create(IEnumerable<string> imports, IEnumerable<string> userCode);
	}
}
