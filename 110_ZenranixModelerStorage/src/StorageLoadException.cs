/*
 * Raised for a root unit when some of its values could not be loaded. The message states the
 * count, so three errors give "3 value(s) could not be loaded.", and the errors remain available
 * on the exception.
 */
using System.Collections;
using System.Collections.Generic;
using Zenranix.Modeler.Storage.Mpr.Storage;
using Zenranix.Modeler.Storage.Operations;

namespace Zenranix.Modeler.Storage;

public class StorageLoadException : StorageException
{
	public StorageLoadException(IStorageUnit rootUnit, IList<StorageValueError> valueErrors)
		: base($"{valueErrors.Count} value(s) could not be loaded.")
	{
		RootUnit = rootUnit;
		ValueErrors = valueErrors;
	}

	public IStorageUnit RootUnit { get; }

	public IList<StorageValueError> ValueErrors { get; }
}
