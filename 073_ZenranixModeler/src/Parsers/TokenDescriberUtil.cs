using System.Collections.Generic;
using System.Linq;

namespace Zenranix.Modeler.Parsers
{
	/// <summary>
	/// The phrase shared by every ITokenDescriber (kept out of the interface: the net48 runtime has
	/// no static interface members).
	/// </summary>
	internal static class TokenDescriberUtil
	{
		/// <summary>
		/// Joins descriptions into one phrase: "a", "a or b", "a, b or c". No descriptions give "".
		/// </summary>
		public static string Describe(IList<string> descriptions)
		{
			if (descriptions.Count <= 1)
				return descriptions.FirstOrDefault() ?? "";
			return string.Join(", ", descriptions.Take(descriptions.Count - 1)) + " or " + descriptions[descriptions.Count - 1];
		}
	}
}
