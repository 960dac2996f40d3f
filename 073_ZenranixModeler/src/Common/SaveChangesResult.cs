/*
 * The three outcomes of the save-changes prompt: save, discard or cancel.
 */
using Zenranix.Modeler.UIFramework;

namespace Zenranix.Modeler.Common
{
	internal enum SaveChangesResult
	{
		Save,
		Discard,
		Cancel
	}
}
