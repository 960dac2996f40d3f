using System.Collections.Generic;

namespace Zenranix.Modeler.CodeGeneration
{
	/// <summary>
	/// The hand-written parts of a generated code file that survive regeneration: the import lines,
	/// the lines between the BEGIN/END USER CODE markers and those between the BEGIN/END EXTRA CODE
	/// markers.
	/// </summary>
	public interface IManualCode
	{
		IReadOnlyList<string> Imports { get; }

		IReadOnlyList<string> UserCode { get; }

		IReadOnlyList<string> ExtraCode { get; }
	}
}
