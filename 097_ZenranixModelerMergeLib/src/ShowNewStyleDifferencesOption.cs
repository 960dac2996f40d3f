/*
 * Describes a hidden command-line flag that takes no value and is marked with ServiceAttribute;
 * its description says it enables a new merging algorithm.
 */
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.CommandLine;

namespace Zenranix.Modeler.MergeLib
{
	[ServiceAttribute]
	public class ShowNewStyleDifferencesOption : IOptionDefinition
	{
		public string Name
		{
			get { return "enable-new-style-diffs"; }
		}

		public string Description
		{
			get { return "Enable new and improved merging algorithm."; }
		}

		/// <summary>
		/// False means the flag is given on its own, with no argument after it.
		/// </summary>
		public bool TakesValue
		{
			get { return false; }
		}

		public bool IsHidden
		{
			get { return true; }
		}
	}
}
