/*
 * Declares the hidden command-line option "environment", which takes a value that
 * EnvironmentProvider parses as a DtapEnvironment.
 */
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.CommandLine;

namespace Zenranix.Modeler.Core.Gui
{
	[Service]
	internal class EnvironmentOption : IOptionDefinition
	{
		public string Name => "environment";
		public string Description => "Set the environment this Zenranix Studio Pro talks to. One of D, T, A, P.";
		public bool TakesValue => true;

		public bool IsHidden => true;
	}
}
