using Zenranix.ModelSDK.Structures;
using System;
using System.Collections.Generic;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Microflows.Actions;
using Zenranix.Modeler.Microflows.Flows;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Storage.Internal;

namespace Zenranix.Modeler.Microflows
{
    /// <summary>
    /// Represents each of the elements inside a Microflow's flow. This interface represents a generic way to interact
    /// with Microflow elements like <see cref="MicroflowAction">actions</see>,
    /// <see cref="SequenceFlow">flows</see>, <see cref="MicroflowParameterObject">parameters</see>,
    /// <see cref="AnnotationFlow">annotations</see>, <see cref="Splits.StartEvent">start events</see>,
    /// <see cref="Splits.EndEvent">end events</see>, <see cref="ExclusiveSplit">decision occurrings</see>,
    /// <see cref="ExclusiveMerge">decision merges</see>, <see cref="InheritanceSplit">inheritances</see> and
    /// <see cref="LoopedActivity">loops</see>.
    /// </summary>
    [ModelInterface("Microflows", "MicroflowObject")]
    public interface IMicroflowObject : IDocumentObject<IMicroflowObjectCollection>
    {
        /// <summary>
        /// Get the microflow that this element belongs to.
        /// </summary>
        /// <returns>The element's microflow</returns>
        MicroflowBase GetMicroflow();

        /// <summary>
        /// Gets all variables that are inside the scope of this Microflow Object.
        /// </summary>
        List<Variable> ScopeVariables { get; }

        /// <summary>
        /// Determines if this element is inside the current element.
        /// </summary>
        /// <param name="obj">The object that can be contained in this element</param>
        /// <returns>True if the <paramref name="obj"/> is inside this element, false otherwise</returns>
        bool Contains(IMicroflowObject obj);

        /// <summary>
        /// The element size
        /// </summary>
        Dimensions Size { get; set; }

        /// <summary>
        /// Computes a region where this element would be inside. Used for alignment.
        /// </summary>
        Bounds GetBounds();
        
        /// <summary>
        /// Gets a dimension to be used when drawing a default line.
        /// </summary>
        /// <param name="connIndex">The connection index where the vector should be drawn</param>
        /// <returns>A <see cref="Dimensions">location</see> to be used as a vector</returns>
        Dimensions DefaultBezierVector(int connIndex);

        /// <summary>
        /// Gets the middle point of the element. Used for hittest purpose.
        /// </summary>
        Location GetMiddlePoint();
        
        /// <summary>
        /// Changes the middle of the element to a new point.
        /// </summary>
        /// <param name="absoluteMiddlePoint">The new point</param>
        void SetMiddlePoint(Location absoluteMiddlePoint);

        /// <summary>
        /// Gets a collection of connection points.
        /// </summary>
        IReadOnlyList<IConnectionPoint> GetConnectionPoints();
        /// <summary>
        /// Get a connection point by index
        /// </summary>
        /// <param name="index">The index of the connection point</param>
        /// <returns>A <see cref="IConnectionPoint">connection point</see> from its index</returns>
        IConnectionPoint GetConnectionPoint(int index);

        /// <summary>
        /// Get a list of incoming flows that are sequence flows.
        /// </summary>
        /// <returns>A list of flows that are <see cref="SequenceFlow">sequence flows</see> and incoming</returns>
        List<SequenceFlow> GetIncomingSequenceFlows();

        /// <summary>
        /// Get a list of incoming flows that are sequence flows.
        /// </summary>
        /// <param name="excludeDisabledFlow">Exclude flows that are disabled</param>
        /// <returns>A list of flows that are <see cref="SequenceFlow">sequence flows</see> and incoming</returns>
        List<SequenceFlow> GetIncomingSequenceFlows(bool excludeDisabledFlow);

        /// <summary>
        /// Get a list of all the required flows that this element needs to have.
        /// </summary>
        /// <returns>A list of flows</returns>
        IReadOnlyList<MissingMicroflowObjectFlow> GatherMissingFlows();

        /// <summary>
        /// Get all the flows that enters this element.
        /// </summary>
        /// <returns>A list of flows</returns>
        List<Flow> GetIncomingFlows();

        /// <summary>
        /// Delete the element, and optionally detach its flows.
        /// </summary>
        /// <param name="tryToDetach">Detach the flows</param>
        void Delete(bool tryToDetach);

        /// <summary>
        /// Determines if this element can have an outgoing flow. Most of the element's have just one outgoing flow,
        /// like actions, while end events don't accept any.
        /// </summary>
        /// <param name="flow">The flow that wants to escape from this element</param>
        /// <returns>True if this element accepts the outgoing flow, false otherwise</returns>
        bool AcceptsOutgoingFlow(Flow flow);

        /// <summary>
        /// Determines if this element can have an incoming flow. Most of the element's have a single incoming flow,
        /// but some elements accept multiple, like merges. Annotations don't accept any.
        /// </summary>
        /// <param name="flow">The flow that wants to go into this element</param>
        /// <returns>True if this element accepts the incoming flow, false otherwise</returns>
        bool AcceptsIncomingFlow(Flow flow);

        /// <summary>
        /// Get all the actions from this element and its sub elements in a depth first search pattern.
        /// </summary>
        /// <param name="visitedObjects">Microflow objects that were already visited as part of the search</param>
        /// <returns>A list of <see cref="MicroflowAction">actions</see></returns>
        IEnumerable<MicroflowAction> GetActionsDepthFirst(HashSet<IMicroflowObject> visitedObjects);

        /// <summary>
        /// Get all the flows that exit this element.
        /// </summary>
        /// <returns>A list of flows</returns>
        List<Flow> GetOutgoingFlows();

        /// <summary>
        /// Check the integrity of this element. For example, if a CreateAction doesn't have a variable name, it would
        /// produce a problem entity saying so on the method.
        /// </summary>
        /// <param name="problems">The problems list used to store all resulting problems</param>
        void Check(IProblems problems);

        /// <summary>
        /// Get a list of outgoing flows that are sequence flows.
        /// </summary>
        /// <returns>A list of flows that are <see cref="SequenceFlow">sequence flows</see> and outgoing</returns>
        List<SequenceFlow> GetOutgoingSequenceFlows(bool excludeErrorFlows = false, bool excludeDisabledFlow = false);

        /// <summary>
        /// Find a variable from this element scope.
        /// </summary>
        /// <param name="variableName">Name of the variable to be found</param>
        /// <returns>A <see cref="Variable">variable</see></returns>
        Variable FindScopeVariable(string variableName);

        /// <summary>
        /// Get the described relative middle point
        /// </summary>
        Location RelativeMiddlePoint { get; set; }

        /// <summary>
        /// Move the element to another implementation of the <see cref="IMicroflowObjectCollection"/>
        /// </summary>
        /// <param name="newCollection">The destination collection</param>
        void MoveToCollection(IMicroflowObjectCollection newCollection);
        
        /// <summary>
        /// Internal only; flows touching this object, used when it is removed together with its
        /// flows or moved.
        /// </summary>
        internal IEnumerable<Flow> GetInvolvingFlows();
    }
}
