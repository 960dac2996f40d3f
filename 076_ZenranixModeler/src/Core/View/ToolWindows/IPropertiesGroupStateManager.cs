/*
 * Stores a bool for each properties group name, read and written through an indexer.
 */
using Zenranix.Modeler.Internationalization;

namespace Zenranix.Modeler.Core.View.ToolWindows
{
	public interface IPropertiesGroupStateManager
	{
		bool this[LocalizableString groupName] { get; set; }
	}
}
