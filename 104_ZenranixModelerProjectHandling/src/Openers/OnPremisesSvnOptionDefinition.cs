/*
 * Defines a hidden command-line flag, enable-on-premises-svn, which takes no value.
 */
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.CommandLine;

namespace Zenranix.Modeler.ProjectHandling.Openers
{
	[Service]
	internal class OnPremisesSvnOptionDefinition : IOptionDefinition
	{
		public string Name => "enable-on-premises-svn";

		public string Description => "On-premises SVN";

		/// <summary>
		/// The flag's presence alone carries its meaning.
		/// </summary>
		public bool TakesValue => false;

		public bool IsHidden => true;
	}
}
