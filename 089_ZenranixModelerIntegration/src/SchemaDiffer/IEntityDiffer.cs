/*
 * Compares an old and a new entity, yielding IDiff items.
 */
using System.Collections.Generic;

namespace Zenranix.Modeler.Integration.SchemaDiffer
{
	public interface IEntityDiffer
	{
		IEnumerable<IDiff> Diff(EntityDiffElement oldEntity, EntityDiffElement newEntity);
	}
}
