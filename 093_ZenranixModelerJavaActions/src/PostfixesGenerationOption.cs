/*
 * Declares a hidden command-line switch that takes no value, registered as a service.
 */
using System;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.CommandLine;

namespace Zenranix.Modeler.JavaActions
{
	[Service]
	public class PostfixesGenerationOption : IOptionDefinition
	{
		public string Name
		{
			get
			{
				return "enable-postfixes-generation-setting";
			}
		}

		public string Description
		{
			get
			{
				return "Allows user to enable/disable postfixes generation for Java Action parameters.";
			}
		}

		public bool TakesValue
		{
			get
			{
				return false;
			}
		}

		public bool IsHidden
		{
			get
			{
				return true;
			}
		}
	}
}
