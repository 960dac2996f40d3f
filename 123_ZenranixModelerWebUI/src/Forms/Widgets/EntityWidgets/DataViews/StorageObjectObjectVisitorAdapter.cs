/*
 * Implements the storage object visitor by passing each call on to
 * StorageUtil.ForEachStorageObjectDo.
 */
using System;
using Zenranix.Modeler.Storage;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.DataViews
{
	class StorageObjectObjectVisitorAdapter
		: IStorageObjectVisitor
	{
		public void ForEachStorageObjectDo<T>(IStorageObject obj, Func<T, bool> action) where T : class, IStorageObject
		{
			// The third argument is fixed to false, and callers cannot change it through this
			// interface.
			StorageUtil.ForEachStorageObjectDo(obj, action, false);
		}
	}
}
