/*
 * Chooses an action creator for an object from the injected set of creators and builds the action
 * with it. A null set is rejected at construction.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Microflows.Actions
{
    [Service]
    public class MicroflowActionCreatorManager : IMicroflowActionCreatorManager
    {
        private readonly IEnumerable<IMicroflowActionCreator> microflowActionCreators;

        public MicroflowActionCreatorManager(IEnumerable<IMicroflowActionCreator> microflowActionCreators)
        {
            this.microflowActionCreators = microflowActionCreators ?? throw new ArgumentNullException(nameof(microflowActionCreators));
        }

        public bool CanCreateAction(object obj, MicroflowBase microflowBase, object selection = null)
        {
            // A null object is refused without consulting any creator.
            return obj != null && microflowActionCreators.Any(c => c.CanCreate(microflowBase, obj, selection));
        }

        public MicroflowAction CreateAction(object obj, ActionActivity container, object selection = null)
        {
            Type typeOfObj = obj.GetType();

            if (!CanCreateAction(obj, container.GetMicroflow(), selection))
            {
                // Callers get this exception when no creator accepts the object, so
                // CanCreateAction should be checked first to avoid it.
                throw new InvalidOperationException("no action creator for type '" + typeOfObj.FullName + "'.");
            }
            // When several creators accept the object, the first one in the injected order wins;
            // CanCreate is asked again here.
            return microflowActionCreators.First(c => c.CanCreate(container.GetMicroflow(), obj, selection))
                .CreateAction(container, obj);
        }
    }
}
