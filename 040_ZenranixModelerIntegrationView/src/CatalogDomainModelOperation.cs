/*
 * Turns a drop onto a domain model into the creation of a catalog entity. Apply passes the domain
 * model, the drop location and a callback to the entities source. The source can call that
 * callback to let the user pick an environment, and any failed result is shown in an error dialog.
 * The callback shows a choice form and returns the picked environment, or null when the dialog is
 * not confirmed.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core.View.DomainModels;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Integration.Catalog;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Progress;

using Environment = Zenranix.Modeler.Integration.Catalog.Environment;

namespace Zenranix.Modeler.Integration.View
{
    public class CatalogDomainModelOperation : IDomainModelOperation
    {
        private readonly CatalogEntitiesSource source;
        private readonly IDialogManager dialogManager;
        private readonly IDialogs dialogs;

        public CatalogDomainModelOperation(CatalogEntitiesSource source, IDialogManager dialogManager, IDialogs dialogs)
        {
            this.source = source;
            this.dialogManager = dialogManager;
            this.dialogs = dialogs;
        }

        public void Apply(IDomainModel domainModel, Location dropLocation, IProgressInfo info)
        {
            // ChooseEnvironment is passed as a callback, so the environment dialog appears only if
            // the source invokes it.
            var result = source.Apply(domainModel, dropLocation, ChooseEnvironment);
            if (result.Failed)
            {
              // The progress info argument is not used; a failure is reported only through this
              // dialog.
              dialogs.Error("Could not create the entity: " + result.ErrorMessage);
            }
        }

        private Environment ChooseEnvironment(List<Environment> choices)
        {
            var form = new ChooseEnvironmentSpec(choices);
            // A dialog that is not confirmed yields null, which the source receives as the chosen
            // environment.
            return dialogManager.ShowEtoDialog(form)
                ? form.Choice
                : null;
        }
    }
}
