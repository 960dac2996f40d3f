using System;
using System.Collections.Generic;
using Zenranix.Modeler.Storage.Mpr;

namespace Zenranix.Modeler.DiffLib
{
    /// <summary>
    /// Interface for a utility that inspects the differences between two model contents dictionaries
    /// to find which objects were created or deleted.
    /// </summary>
    internal interface IObjectInformationCollector
    {
        /// <summary>
        /// Retrieves, for all objects in both dictionaries, whether they were deleted, created, or ordinarily
        /// changed.
        /// </summary>
        /// <param name="baseContents">The original contents.</param>
        /// <param name="baseDictionary">The contents dictionary of the original contents.</param>
        /// <param name="newContents">The new contents.</param>
        /// <param name="newDictionary">The contents dictionary of the new contents.</param>
        /// <returns>A dictionary containing object information for every object, including pseudo-objects,
        /// in the combined keys of the two dictionaries.</returns>
        Dictionary<Guid, ObjectInfo> GetObjectInformation( MprObject baseContents,
            Dictionary<Guid, MprObject> baseDictionary, MprObject newContents, Dictionary<Guid, MprObject> newDictionary );
    }
}
