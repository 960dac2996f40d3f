/*
 * Converts an MPR unit into storage objects and indexes them by ID for lookup.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Storage.Mpr;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Zenranix.Modeler.VersionControl.Status
{
	public static class TypedDictionaryUtil
	{
		public static IReadOnlyDictionary<Guid, IStorageObject> ToTypedDict(this MprUnit mprUnit, IStorageUnit container)
		{
			IStorageUnit documentImpl = MprObjectConverter.ToStorageUnit(mprUnit.Contents, container);
			// A document gives all of its storage objects; any other unit gives a dictionary with
			// one entry holding only the unit itself.
			if (documentImpl is IDocument)
			{
				return documentImpl.GetAllStorageObjects<IStorageObject>().ToDictionary(entry => entry.ID);
			}
			return new Dictionary<Guid, IStorageObject>() { { documentImpl.ID, documentImpl } };
		}
	}
}
