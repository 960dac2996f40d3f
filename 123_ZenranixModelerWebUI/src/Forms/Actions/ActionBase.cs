/*
 * Abstract base for actions owned by an IActionContainer. Subclasses supply problem checking, JSON
 * property writing, control collection and export roles, and they may extend the task
 * registration.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Common.Tasks;
using Zenranix.Modeler.Security;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.Documents.Bases;
using Zenranix.Modeler.WebUI.Forms.Elements;
using Zenranix.Modeler.WebUI.Forms.Widgets;
using Newtonsoft.Json;

namespace Zenranix.Modeler.WebUI.Forms.Actions
{
    [ModelClass("Forms", "ActionBase")]
    public abstract class ActionBase : DocumentObject<IActionContainer>
    {
        protected ActionBase(IActionContainer container) : base(container)
        {
        }

        /// <summary>
        /// Registers an "Edit action" task that opens an ActionEditForm on the container inside a
        /// transaction. MicroflowAction and PageAction call this base version first and then add
        /// their own tasks.
        /// </summary>
        public virtual void RegisterTasks(TaskRegistry registry)
        {
            registry.RegisterCategory("Edit action", 25);
            registry.RegisterAction("Edit action", delegate { FormSpecUtil.ShowDialogInTransaction(new ActionEditForm(this.Container), this.Container, "edit action"); }, "Edit action");
        }

        public abstract void Check(IProblems problems);

        public abstract void WriteProperties(JsonWriter writer, string languageCode, string propertyName);

        public abstract void CollectControls(IGroup group);

        public abstract IEnumerable<UserRoleIdentifier> GetExportRoles();
    }
}
