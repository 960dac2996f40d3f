/*
 * Base for generators that create a new microflow document in a given folder. A subclass sets
 * suggestedName in its constructor, and its Generate override calls this Generate first. This
 * Generate picks a name that is unique in the folder's module, creates the microflow there and
 * initialises it. The subclass then edits the microflow through microflowParameters, StartEvent,
 * EndEvent and SetReturnValue.
 */
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Projects;
using System.Collections.Generic;
using System;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Microflows.Expressions;
using Zenranix.Modeler.Common;

namespace Zenranix.Modeler.Integration
{
    public abstract class MicroflowGenerator : IMicroflowGenerator
    {
        /// <summary>
        /// The registry is fetched from the service locator on every access.
        /// </summary>
        private static INamedDocumentType MicroflowDocumentType => Utility.DIContainer.ServiceLocator.ObsoleteResolve<DocumentTypeRegistry>().Get<Microflow>();
        protected Microflow microflow;
        protected readonly IFolder location;
        protected string suggestedName;

        protected List<NameAndType> microflowParameters;
        /// <summary>
        /// StartEvent and EndEvent take the first element of their kind, so they work only after
        /// Generate has assigned microflow.
        /// </summary>
        protected StartEvent StartEvent => microflow.GetAll<StartEvent>()[0];
        protected EndEvent EndEvent => microflow.GetAll<EndEvent>()[0];

        protected MicroflowGenerator(IFolder location)
        {
            this.location = location ?? throw new ArgumentNullException(nameof(location));
            microflowParameters = new List<NameAndType>();
        }

        protected void SetReturnValue(MicroflowExpression expression)
        {
            EndEvent.ReturnValue = expression;
        }

        public virtual Microflow Generate()
        {
            // If suggestedName is already taken in the module, GetUniqueDocumentName returns a
            // different name.
            var name = location.GetModule().GetUniqueDocumentName(MicroflowDocumentType, suggestedName);
            this.microflow = new Microflow(location, name);
            microflow.Init();

            return microflow;
        }
    }
}
