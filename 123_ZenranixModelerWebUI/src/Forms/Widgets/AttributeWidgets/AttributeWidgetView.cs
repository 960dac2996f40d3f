/*
 * Base view for form widgets bound to an attribute path. It adds a "Go to attribute" item and a
 * "Select attribute..." action to the task registry, accepts attribute paths dropped onto the
 * widget, and builds the connector tree that lists the attributes reachable from the enclosing
 * entity. A path chosen through the selector is applied inside an undoable property change, while
 * a dropped path is assigned directly. GetConnectorNodes wraps GetAttributePathsNode and turns a
 * failed lookup into a disable reason plus a null list.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Common.Tasks;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.DomainModels.Paths;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Trees;
using Node = Zenranix.Modeler.Controls.Tree.Node;
using Zenranix.Modeler.WebUI.Forms.Common;
using Zenranix.Modeler.WebUI.Forms.Elements;
using Zenranix.Modeler.Undo;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.AttributeWidgets
{
    public abstract class AttributeWidgetView<TWidget> : LabeledWidgetView<TWidget>, IAttributePathContainerView, IOldAttributePathContextProvider
        where TWidget : AttributeWidget
    {
        /// <summary>
        /// Groups the go-to and select tasks under one category of the registry.
        /// </summary>
        const string ATTRIBUTE_CATEGORY = "attribute widget attribute";

        protected AttributeWidgetView(IFormsContainerView container, TWidget widget)
            : base(container, widget)
        {
        }

        public override void RegisterTasks(TaskRegistry registry, TabbedEditorControl tabbedEditor, Point location)
        {
            // Tasks from the base class are registered first, and then the attribute category with
            // weight 20.
            base.RegisterTasks(registry, tabbedEditor, location);

            registry.RegisterCategory(ATTRIBUTE_CATEGORY, 20f);
            AttributePathUtil.RegisterGotoAttributeMenuItem(Element, "Go to attribute", ATTRIBUTE_CATEGORY, Element.AttributePath, registry);
            registry.RegisterAction("Select attribute...", SelectAttribute, ATTRIBUTE_CATEGORY, null, null, Keys.None, false);
        }

        private void SelectAttribute()
        {
            // The selector opens with the current path preselected, and when it is cancelled there
            // is no value and nothing changes; a chosen path is set under the "attribute path"
            // undo entry.
            var attributeOption = CommonSelectors.SelectAttribute(this, Element.AttributePath);
            if (attributeOption.HasValue)
                UndoManager.PropDo(this, "attribute path", () => Element.AttributePath = attributeOption.Value);
        }

        public virtual Result Accepts(object obj)
        {
            // Any object that is not an AttributePath, null included, fails with a fixed message;
            // a path is judged by the widget's own AcceptsAttributePath.
            var attributeWidget = (AttributeWidget)Element;
            var attributePath = obj as AttributePath;
            if (attributePath != null)
                return attributeWidget.AcceptsAttributePath(attributePath);
            return Result.Failure("Widget only accepts attribute paths.");
        }

        public virtual void Drop(object obj, Point location)
        {
            // Any other kind of dropped object is ignored.
            if (obj is AttributePath)
                Element.AttributePath = (AttributePath)obj;
        }

        public List<Node> GetConnectorNodes(ref string disableReason)
        {
            // On failure the error text goes to disableReason and the caller gets null; on success
            // it gets a one-element list holding the tree root.
            var result = GetAttributePathsNode(Element.AttributePath);
            if (!result.Successful)
            {
                disableReason = result.ErrorMessage;
                return null;
            }
            return new[] { result.Value }.ToList();
        }

        public Result<Node> GetAttributePathsNode(AttributePath targetPath)
        {
            var reason = "";
            // FindEnclosingEntity fills reason when no entity is found, and that text becomes the
            // failure message.
            var entity = Element.FindEnclosingEntity(ref reason);
            if (entity == null)
                return Result.Failure<Node>(reason);
            return Result.Success(Element.GetAttributePathConfig().BuildTree(entity, true, targetPath));
        }

        public Zenranix.Modeler.Core.IProject GetProject()
        {
            return Element.GetProject();
        }

        /// <summary>
        /// Explicit interface member that exposes the typed Element as an IAttributePathContainer.
        /// </summary>
        IAttributePathContainer IAttributePathContainerView.Element
        {
            get { return Element; }
        }
    }
}
