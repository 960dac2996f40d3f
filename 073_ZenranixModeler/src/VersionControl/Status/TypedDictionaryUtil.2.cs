/*
 * Converts an MPR unit's contents into storage objects inside the given container and indexes
 * every IDocumentObject by ID; ToDictionary throws if two objects share an ID.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Common.Util;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Storage.Mpr;

namespace Zenranix.Modeler.VersionControl.Status
{
    public static class TypedDictionaryUtil
    {
        public static IReadOnlyDictionary<Guid, IDocumentObject> ToTypedDict(this MprUnit mprUnit, IStorageUnit container)
        {
            return MprObjectConverter.ToStorageUnit(mprUnit.Contents, container)
                                     .GetAllStorageObjects<IDocumentObject>().ToDictionary(o => o.ID);
        }
    }
}
