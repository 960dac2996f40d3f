/*
 * Reads an OData contract, with includes and a hash, into an ISchema, and asks a UI to confirm
 * consuming entities.
 */
using Zenranix.Modeler.Integration.DataContract.Schema;
using Zenranix.Common;
using System.Collections.Generic;

namespace Zenranix.Modeler.Integration.ODataServices.Consume
{
	public interface IODataReader
	{
		ISchema Read(string contract, IList<string> includes, string hash);
	}

	public interface IConfirmConsumingEntitiesUI
	{
		bool IsConfirmed(List<IEntity> entities, [CanBeNull] Utility.Progress.IProgressInfo info);
	}
}
