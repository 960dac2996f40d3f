/*
 * Contract exposing a Guid and a storage unit for objects that support tree diffs.
 */
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using System;

namespace Zenranix.Modeler.VersionControl
{
	public interface ISupportsTreeDiff
	{
		Guid ID { get; }
		IStorageUnit StorageContainer { get; }
	}
}
