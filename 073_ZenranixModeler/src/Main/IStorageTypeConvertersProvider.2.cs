/*
 * Supplies a sequence of StorageTypeConverter objects; marked RegisterAll like the other plugin
 * contracts.
 */
namespace Zenranix.Modeler.Main
{
	using System.Collections.Generic;
	using Storage;
	using Utility;

	[RegisterAll]
	public interface IStorageTypeConvertersProvider
	{
		IEnumerable<StorageTypeConverter> Converters { get; }
	}
}
