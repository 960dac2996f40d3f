/*
 * Defines a hidden command-line flag that takes no value and also acts as a platform support
 * filter. When the flag is present, AllowedReasons returns the non-filterable and non-sortable
 * attribute reasons. When it is absent, it returns an empty sequence.
 */
using System.Collections.Generic;
using System.Linq;

using Zenranix.Modeler.Integration.DataContract.Schema;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.CommandLine;

namespace Zenranix.Modeler.Integration
{
	[Service]
	public class EnableAttributeCapabilitiesOption : IOptionDefinition, IPlaformSupportFilter
	{
		public string Name => "enable-attribute-capabilities";
		public string Description => "Enables extended attribute capabilities, such as sortable and filterable";
		public bool TakesValue => false;
		public bool IsHidden => true;

		public IEnumerable<Reason> AllowedReasons(IOptionProvider optionProvider)
		{
			// The option looks up its own type in the provider's options, so this one class is
			// both the flag's definition and the switch it reads.
			if (!optionProvider.Options.IsOptionSpecified<EnableAttributeCapabilitiesOption>())
			{
				return Enumerable.Empty<Reason>();
			}

			IEnumerable<Reason> reasons = new[]
			{
				Reason.NonFilterableAttribute,
				Reason.NonSortableAttribute
			};
			return reasons;
		}
	}
}
