/*
 * Defines a lock flag that is read through a property but set only through a method, plus an
 * internal enum of attribute kinds.
 */
using System;

namespace Zenranix.Modeler.Integration
{
	public interface ILockableByContract
	{
		bool IsLockedByContract { get; }

		void SetIsLockedByContract(bool isLockedByContract);
	}

	internal enum MsdAttributeType
	{
		AutoNumber,
		Binary,
		Boolean,
		Currency,
		DateTime,
		Enum,
		Float,
		HashString,
		Integer,
		Long,
		String
	}
}
