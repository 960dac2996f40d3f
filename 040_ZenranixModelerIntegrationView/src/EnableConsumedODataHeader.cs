/*
 * Defines a hidden command-line switch that takes no value, described as enabling a development
 * header for consumed OData service documents.
 */
using System.Drawing.Design;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.CommandLine;

namespace Zenranix.Modeler.Integration.View
{
	[Service]
	class EnableConsumedODataHeader : IOptionDefinition
	{
		public string Name
		{
			get
			{
				return "enable-consumed-odata-header";
			}
		}

		public string Description
		{
			get
			{
				return "Enable a dev header for consumed OData service documents.";
			}
		}

		public bool TakesValue
		{
			get
			{
				return false;
			}
		}

		/// <summary>
		/// Hidden, so the switch is meant not to be listed.
		/// </summary>
		public bool IsHidden
		{
			get
			{
				return true;
			}
		}
	}
}
