/*
 * Supplies the host's machine name, either as-is or reduced to printable ASCII.
 */
using System.Text.RegularExpressions;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Main
{
	[Service]
	public class MachineNameProvider : IMachineNameProvider
	{
		public virtual string GetMachineName()
		{
			return System.Environment.MachineName;
		}

		/// <summary>
		/// Keeps only space through tilde, e.g. "PC-Ünï" becomes "PC-n"; overriding GetMachineName
		/// changes this result too.
		/// </summary>
		public string GetMachineNameWithOnlyValidASCII()
		{
			// remove special Unicode characters
			return Regex.Replace(GetMachineName(), @"[^\u0020-\u007E]", string.Empty);
		}
	}
}
