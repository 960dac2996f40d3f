/*
 * Three access grades, no, limited and full, each with a localizable display text.
 */
using Zenranix.Modeler.Internationalization;

namespace Zenranix.Modeler.DataStorage.DataSets.Security
{
	public enum AccessLevel
	{
		[LocalizableDescription("No access", "Data set access level")]
		No,
		[LocalizableDescription("Limited access", "Data set access level")]
		Limited,
		[LocalizableDescription("Full access", "Data set access level")]
		Full
	}
}
