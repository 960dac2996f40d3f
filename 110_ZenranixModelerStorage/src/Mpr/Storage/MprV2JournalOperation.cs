/*
 * Kinds of journal entry for a unit, numbered from one.
 */
namespace Zenranix.Modeler.Storage.Mpr.Storage
{
	public enum MprV2JournalOperation
	{
		AddUnit = 1,
		UpdateUnit = 2,
		DeleteUnit = 3
	}
}
