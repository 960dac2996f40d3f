/*
 * Holds one step of a property path: the storage object that contains the property, the property's
 * storage name, and whether it is a list property.
 */
using System;
using Zenranix.Common;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Core.VersionControl.Diffing;
using Zenranix.Modeler.Storage;

namespace Zenranix.Modeler.DiffLib
{
	public class PropertyPathStep : IPropertyPathStep
	{
		public object Container { get; }

		public string StoragePropertyName { get; }

		public bool IsListProperty { get; }

		internal PropertyPathStep(IStorageObject container, string storagePropertyName, Option<int> listIndex)
		{
			Container = container;
			StoragePropertyName = storagePropertyName;
			// Only whether a list index was given is kept; the index value itself is dropped.
			IsListProperty = listIndex.HasValue;
		}

		public Type ContainerType => Container.GetType();

		public TContainerType GetContainer<TContainerType>()
		{
			return (TContainerType)Container;
		}
	}
}
