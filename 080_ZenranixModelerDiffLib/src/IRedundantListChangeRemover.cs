using Zenranix.Modeler.MergeLib.ContentsAlgorithmNewStyle.Differences;
using Zenranix.Modeler.Storage.Mpr;
using System;
using System.Collections.Generic;

namespace Zenranix.Modeler.DiffLib
{
    /// <summary>
    /// Interface for a collection of methods that identify changes to list properties (e.g. units in
    /// multidocuments) that can be omitted.
    /// </summary>
    internal interface IRedundantListChangeRemover
    {
        /// <summary>
        /// Removes changes to list properties (e.g. units in multidocuments) that can be omitted,
        /// because the list they represent is the same length and in the same order in both the base and
        /// new dictionary.
        /// </summary>
        /// <param name="objectInformation">A dictionary containing whether or not each object was created.</param>
        /// <param name="baseDictionary">Dictionary containing objects in the base unit contents.</param>
        /// <param name="newDictionary">Dictionary containing objects in the new unit contents.</param>
        /// <param name="differences">All the differences between objects in the base unit contents and
        /// the new unit contents.</param>
        /// <returns>The differences, except changes that are now deemed redundant have been omitted.</returns>
        IEnumerable<IDifference> Remove( IDictionary<Guid, ObjectInfo> objectInformation, IDictionary<Guid, MprObject> baseDictionary,
                    IDictionary<Guid, MprObject> newDictionary, IEnumerable<IDifference> differences );
    }
}
