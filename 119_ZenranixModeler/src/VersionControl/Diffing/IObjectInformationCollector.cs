using System;
using System.Collections.Generic;
using Zenranix.Modeler.Storage.Mpr;

namespace Zenranix.Modeler.VersionControl.Diffing
{
    /// <summary>
    /// The returned dictionary uses the same Guid keys as both input dictionaries, so look results
    /// up by object ID.
    /// </summary>
    internal interface IObjectInformationCollector
    {
        /// <summary>
        /// Finds those objects in both MprObjects that have equal IDs, after which the difference between the two is calculated. An
        /// ObjectInformation is created for each object that went from representing a ZenranixObject to a simple ID, or vice
        /// versa.
        /// </summary>
        Dictionary<Guid, ObjectInfo> GetObjectInformation(MprObject baseContents, Dictionary<Guid, MprObject> baseDictionary, MprObject newContents, Dictionary<Guid, MprObject> newDictionary);
    }
}
