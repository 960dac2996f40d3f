/*
 * Compares an old and a new attribute, yielding the differences as IDiff items.
 */
using Zenranix.Modeler.Integration.SchemaDiffer;
using System.Collections.Generic;

namespace Zenranix.Modeler.Integration.SchemaDiffer
{
	public interface IAttributeDiffer
	{
		IEnumerable<IDiff> Diff(AttributeDiffElement oldAttribute, AttributeDiffElement newAttribute);
	}
}
