using System.Collections.Generic;

using Zenranix.Modeler.Common;

using Location = Zenranix.Modeler.Common.Location;

namespace Zenranix.Modeler.Microflows
{
    /// <summary>
    /// Represents a collection of <see cref="IMicroflowObject"/> that can be stored inside of another object. Can be
    /// <see cref="MicroflowBase.ObjectCollection">members of a microflow's collection</see> or a
    /// <see cref="LoopedActivity.ObjectCollection">looped activity's collection</see>.
    /// </summary>
    public interface IMicroflowObjectCollection : IDocumentObject
    {
        /// <summary>
        /// Get the collection's container. Can be either a microflow or a looped activity.
        /// </summary>
        IMicroflowOrLoop Container { get; }
        
        /// <summary>
        /// Append an object to this collection.
        /// </summary>
        /// <param name="flowObj">The object to be added</param>
        /// <param name="absolutePosition">Used to offset the element when dropped in the modeler</param>
        void AddMicroflowObject(IMicroflowObject flowObj, Location? absolutePosition = null);
        
        /// <summary>
        /// Append more objects to this collection.
        /// </summary>
        /// <param name="flowObjects">The objects to be added</param>
        /// <param name="triggerPostInsert">Whether or not to trigger a post-insert event</param>
        void AddMicroflowObjects(IEnumerable<IMicroflowObject> flowObjects, bool triggerPostInsert = true);

        /// <summary>
        /// Get all objects stored in this collection, not including their sub-elements.
        /// </summary>
        IReadOnlyCollection<IMicroflowObject> Objects { get; }

        /// <summary>
        /// Remove an object from this collection.
        /// </summary>
        /// <param name="flowObj">The object to be removed</param>
        void RemoveMicroflowObject(IMicroflowObject flowObj);
        
        /// <summary>
        /// Add an object to this collection and link it to another object.
        /// </summary>
        /// <param name="originObject">The object to be linked to the origin</param>
        /// <param name="flowObj">The new object to be added and linked</param>
        /// <param name="originIndex">Where the link starts</param>
        /// <param name="destinationIndex">Where the link ends</param>
        /// <param name="absolutePosition">Used to offset the element when dropped in the modeler</param>
        SequenceFlow AddObjectAndFlow(IMicroflowObject originObject, IMicroflowObject flowObj, int originIndex, int destinationIndex, Location? absolutePosition = null);
    }

    /// <summary>
    /// An internal operation handler for <see cref="IMicroflowObjectCollection"/>
    /// </summary>
    internal interface IMicroflowObjectCollectionInternal : IMicroflowObjectCollection
    {
        /// <summary>
        /// Remove itself and its <see cref="Flow">involving flows</see> from this collection.
        /// </summary>
        /// <param name="annotation">The object to be removed</param>
        void RemoveIncludingFlows(IMicroflowObject annotation);

        /// <summary>
        /// Get the microflow associated with this collection.
        /// </summary>
        /// <returns>A <see cref="MicroflowBase">MicroflowBase</see></returns>
        MicroflowBase GetMicroflow();
    }
}
