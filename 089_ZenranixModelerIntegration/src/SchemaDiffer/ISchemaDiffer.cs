/*
 * Compares an old and a new data contract schema, yielding IDiff items.
 */
using Zenranix.Modeler.Integration.DataContract.Schema;
using System.Collections.Generic;

namespace Zenranix.Modeler.Integration.SchemaDiffer
{
	public interface ISchemaDiffer
	{
		IEnumerable<IDiff> Diff(ISchema oldSchema, ISchema newSchema);
	}
}
