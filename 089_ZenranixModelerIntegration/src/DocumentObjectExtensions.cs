/*
 * Wraps a change to a document object as an update task that is built, registered and run in
 * separate steps.
 */
using System;

using Zenranix.Common.Util;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Common.Tasks;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Enumerations;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Operations;
using Zenranix.Modeler.Projects;

namespace Zenranix.Modeler.Integration
{
    internal static class DocumentObjectExtensions
    {

        /// <summary>
        /// The returned delegate does nothing until it is called with a registry and a factory; it
        /// then registers a task titled with the localized "Update {0}" text. When the task runs,
        /// the project is looked up from the object at that moment. The action then runs inside
        /// UpdateDocument on the object's document, with "update " plus name as the description.
        /// RaiseStructureChanged fires only when requested, after that call returns.
        /// </summary>
        internal static Action<ITaskRegistry, IUpdaterFactory> UpdateAction(this IDocumentObject documentObject, string name, Action action, bool raiseStructureChanged = false)
        {
            return ( ITaskRegistry taskRegistry, IUpdaterFactory updaterFactory ) =>
            {
                taskRegistry.RegisterAction( Localizations.I18n( "Update {0}", name ), () =>
                {
                    IProject project = documentObject.GetProject();
                    updaterFactory.Create( project ).UpdateDocument( documentObject.GetDocument(), "update " + name, action );
                    if ( raiseStructureChanged )
                    {
                        project.RaiseStructureChanged();
                    }
                } );
            };
        }
    }
}
