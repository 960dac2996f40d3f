/*
 * Holds the import, user-code and extra-code lines taken from a generated file; each argument is
 * copied into a list once, and a null argument becomes an empty list, so no property is null.
 */
using System.Collections.Generic;
using System.Linq;

namespace Zenranix.Modeler.CodeGeneration
{
	internal sealed class ManualCode : IManualCode
	{
		public ManualCode(IEnumerable<string> imports, IEnumerable<string> userCode, IEnumerable<string> extraCode)
		{
			Imports = (imports ?? Enumerable.Empty<string>()).ToList();
			UserCode = (userCode ?? Enumerable.Empty<string>()).ToList();
			ExtraCode = (extraCode ?? Enumerable.Empty<string>()).ToList();
		}

		public IReadOnlyList<string> Imports { get; }

		public IReadOnlyList<string> UserCode { get; }

		public IReadOnlyList<string> ExtraCode { get; }
	}
}
