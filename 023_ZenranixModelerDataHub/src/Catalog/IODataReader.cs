/*
 * Reads a contract string, its included documents and an optional hash into an ISchema.
 */
using Zenranix.Common;
using Zenranix.Modeler.Integration.DataContract.Schema;
using System.Collections.Generic;

namespace Zenranix.Modeler.DataHub.Catalog
{
	public interface IODataReader
	{
		ISchema Read(string contract, IList<string> includes, [CanBeNull] string hash);
	}
}
