/*
 * Lets a user choose which CRUD operations to generate for an entity, then creates them in a
 * published REST service. The public overloads find the entity and show a
 * GenerateCrudOperationsForm inside an undo transaction. That transaction is tied to the service,
 * or to the entity when there is no service. Only when the dialog returns true are the form's
 * choices passed to the private overload. That overload builds a CrudRestResourceGenerator and
 * makes one generator call per checked option, inside a second transaction on the service chosen
 * in the form. It then calls Edit on that service.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Integration.Rest;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Microflows.Expressions;
using Zenranix.Modeler.Operations;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Undo;

namespace Zenranix.Modeler.Integration.View
{
    public class GenerateCrudOperationsWizard
    {
        private readonly IStorageUI storageUI;

        public GenerateCrudOperationsWizard(IStorageUI storageUI)
        {
            this.storageUI = storageUI;
        }

        public void Generate(PublishedRestService publishedRestService, EntityMessageDefinition entityMessageDefinition)
        {
            // The null-conditional chain turns a missing definition, exposed entity or entity into
            // null, which the next overload treats as nothing to do.
            var entity = entityMessageDefinition?.ExposedEntity?.Entity;
            Generate(entity, publishedRestService, entityMessageDefinition);
        }

        public void Generate(IEntity entity, PublishedRestService publishedRestService = null, EntityMessageDefinition entityMessageDefinition = null)
        {
            if (entity == null)
            { 
                return;
            }

            // The cast to IUndoManagerProvider gives both operands of ?? a common type, so the
            // dialog's transaction uses the service when one is given and the entity otherwise.
            var contextProvider = (IUndoManagerProvider) publishedRestService ?? entity;
            var form = publishedRestService != null ? 
                new GenerateCrudOperationsForm(publishedRestService, entity) : 
                new GenerateCrudOperationsForm(entity);
            
            if (form.ShowEtoDialogInTransaction(contextProvider, "Generate operations."))
            {
                // The target service is read back from form.PublishedRestService rather than taken
                // from the argument, so it comes from the form in both branches above.
                Generate(entity, form.PublishedRestService, entityMessageDefinition, form); ;
            }
        }

        private void Generate(IEntity entity, PublishedRestService publishedRestService, EntityMessageDefinition entityMessageDefinition,
            GenerateCrudOperationsForm form)
        {
            // Every generated operation and added or saved document is recorded as one undo step
            // on the service chosen in the form.
            UndoManager.TransactionDo(publishedRestService, "Generate operations", () =>
            {
                // New documents go into the service's container, and changed documents are saved
                // through storageUI.
                var crudGenerator = new CrudRestResourceGenerator(
                        publishedRestService,
                        form.ResourceName,
                        entity,
                        entityMessageDefinition,
                        new MicroflowGeneratorFactory())
                    {
                        AddDocument = (document) => publishedRestService.Container.AddDocument(document),
                        ChangeDocument = (document) => { document.Save(storageUI); }
                    };

                if (form.GenerateGetAll)
                {
                    crudGenerator.GenerateGetAllOperation();
                }
                if (form.GenerateGetByKey)
                {
                    // GetByKey, Delete, Post and Patch all use the key attribute selected in the
                    // form; GetAll takes none.
                    crudGenerator.GenerateGetByKeyOperation(form.SelectedKeyAttribute);
                }

                if (form.GenerateDelete)
                {
                    crudGenerator.GenerateDeleteOperation(form.SelectedKeyAttribute);
                }

                if (form.GeneratePost)
                {
                    crudGenerator.GeneratePostOperation(form.SelectedKeyAttribute);
                }

                if (form.GeneratePatch)
                {
                    crudGenerator.GeneratePatchOperation(form.SelectedKeyAttribute);
                }

                return true;
            });

            // Runs after the transaction has finished, outside the undo step.
            publishedRestService.Edit();
        }
    }
}
