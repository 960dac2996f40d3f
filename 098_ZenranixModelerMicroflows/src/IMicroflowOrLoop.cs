using Zenranix.Modeler.Common;
using Zenranix.Modeler.Microflows.Flows;

using Location = Zenranix.Modeler.Common.Location;

namespace Zenranix.Modeler.Microflows
{
    /// <summary>
    /// Generic "location and size" properties used to identify the functionality of both
    /// <see cref="MicroflowBase">microflows</see> and <see cref="LoopedActivity">loops</see>.
    /// Usually used for the <see cref="MicroflowElements">element position in the Modeler</see> and
    /// <see cref="AnnotationFlow">annotations' scope</see>.
    /// </summary>
    public interface IMicroflowOrLoop : IDocumentObject
    {
        /// <summary>
        /// Gets the element container. Used to position it on the document tree.
        /// </summary>
        MicroflowBase GetMicroflow();

        /// <summary>
        /// Gets the element location. Used to position or hit test it on the Modeler.
        /// </summary>
        Location Location { get; }
        
        /// <summary>
        /// Gets the element sub-collection. Used to store elements that are contained inside this element.
        /// </summary>
        IMicroflowObjectCollection ObjectCollection { get; }
    }
}
