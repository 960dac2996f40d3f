/*
 * One schema difference: its kind, whether it breaks, the entity involved and a description; only
 * TypeChange has a Description label.
 */
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel;

namespace Zenranix.Modeler.Integration.SchemaDiffer
{
	public interface IDiff
	{
		DiffType DiffType { get; }
		bool IsBreaking { get; }
		EntityDiffElement ConnectedEntity { get; }
		string Description { get; }
	}

	public enum DiffType
	{
		Addition,
		Deletion,

		[Description("Type change")]
		TypeChange
	}
}
