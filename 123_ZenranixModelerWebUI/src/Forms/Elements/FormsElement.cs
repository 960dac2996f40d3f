/*
 * Base class for form elements that belong to a typed container. It lets code reach the container
 * through the untyped IFormsElement interface. It also provides a repair step that renames the
 * element's stored named objects.
 */
using System.Diagnostics.CodeAnalysis;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.Widgets;
using Zenranix.Modeler.Undo;

namespace Zenranix.Modeler.WebUI.Forms.Elements
{
    [FocusObject, SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "Not bad"), SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
    public abstract class FormsElement<TContainer> : DocumentObject<TContainer>, IFormsElement, IUndoManagerProvider, IHelpPageNameProvider, IHasContext
        where TContainer : class, IFormsElementContainer
    {
        protected FormsElement(TContainer container) :
            base(container)
        {}

        #region Container

        IFormsElementContainer IFormsElement.Container
        {
            get { return Container; }
            // The cast throws InvalidCastException if the assigned container is not a TContainer.
            set { Container = (TContainer) value; }
        }

        #endregion

        /// <summary>
        /// Gives each named storage object returned by GetAllStorageObjects the name that
        /// NamedElementUtil.GetUniqueName computes for it. Subclasses may override this to do more
        /// repair.
        /// </summary>
        public virtual void Fix()
        {
            foreach (var element in GetAllStorageObjects<INamedElement>())
                element.UnsafeSetName(NamedElementUtil.GetUniqueName(element));
        }
    }
}
