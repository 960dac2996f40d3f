/*
 * Declares a way to run a typed callback over storage objects, starting from a given object.
 */
using System;
using Zenranix.Modeler.Storage;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.DataViews
{
	interface IStorageObjectVisitor
	{
		void ForEachStorageObjectDo<T>(IStorageObject obj, Func<T, bool> action) where T : class, IStorageObject;
	}
}
