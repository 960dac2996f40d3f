/*
 * Identifies an enumeration value by its parent enumeration identifier and the value's name.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Enumerations
{
	[UIName("Enumeration value")]
	public class EnumerationValueIdentifier : IdentifierWithParent<EnumerationValueIdentifier, IEnumerationValue, IEnumeration>
	{
		public EnumerationValueIdentifier(Identifier<IEnumeration> enumerationIdentifier, string enumerationValueName)
			: base(enumerationIdentifier, enumerationValueName)
		{
		}

		[FromStorage]
		public static new EnumerationValueIdentifier FromString(string text)
		{
			// Parses stored text, expecting a module identifier segment followed by an enumeration
			// identifier segment before the value name.
			return FromString<EnumerationValueIdentifier>(text, new[] {
				typeof(ModuleIdentifier),typeof(EnumerationIdentifier)
			});
		}

		/// <summary>
		/// Names are resolved only among the parent enumeration's values.
		/// </summary>
		protected override IEnumerable<IEnumerationValue> GetObjectsInSameScope(IEnumeration parent)
		{
			return parent.Values;
		}
	}
}
