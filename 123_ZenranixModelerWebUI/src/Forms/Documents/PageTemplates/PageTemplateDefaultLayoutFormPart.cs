/*
 * Supplies the controls for choosing a page template's default layout. Radio buttons pick a layout
 * type, a combo box picks a layout of that type, and OK validates the choice. Both controls share
 * layoutType and LayoutId. Changing the type resets LayoutId to the first sorted layout of the new
 * type, or null when there is none.
 */
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.Documents.Layouts;
using Zenranix.Modeler.WebUI.Forms.PageTemplates;
using Zenranix.Modeler.UIFramework;

namespace Zenranix.Modeler.WebUI.Forms.Documents.PageTemplates
{
    internal class PageTemplateDefaultLayoutFormPart
    {
        private readonly Core.IProject project;
        /// <summary>
        /// ModalPopup is not offered on its own, but it counts as Popup both when the initial type
        /// is read and when layouts are filtered.
        /// </summary>
        private static readonly LayoutType[] supportedLayoutTypes = new[]
        {
            LayoutType.Responsive,
            LayoutType.Tablet,
            LayoutType.Phone,
            LayoutType.Popup
        };
        private LayoutType layoutType;

        public PageTemplateDefaultLayoutFormPart(IHasContext context, LayoutIdentifier initialLayoutId)
        {
            project = context.GetProject();

            var layout = initialLayoutId.Resolve(project);
            // A layout id that does not resolve falls back to the Responsive type.
            var type = layout?.LayoutType ?? LayoutType.Responsive;
            layoutType = type == LayoutType.ModalPopup ? LayoutType.Popup : type;
            // With no initial id, the first sorted layout of the type is used, which is null if
            // the project has none.
            LayoutId = initialLayoutId ?? GetLayoutsByType(layoutType, context).FirstOrDefault()?.Identifier;
        }

        public LayoutIdentifier LayoutId { get; private set; }

        public void CollectControls(IGroup grp)
        {
            grp.AddRadioButtons("Layout type", supportedLayoutTypes, t => t.GetCaption(), false)
                .Get(() => layoutType)
                .Set(v =>
                {
                    layoutType = v;
                    LayoutId = GetLayoutsByType(v, project).FirstOrDefault()?.Identifier;
                });

            // The combo box list is built once from the type selected when the controls are
            // collected.
            var layouts = GetLayoutsByType(layoutType, project).ToArray();
            grp.AddComboBox("Preview layout", layouts,
                l => l == null ? $"{LayoutId.Name} (no longer exists)" : $"{l.Name} ({l.GetModule().Name})")
                .Get(() => LayoutId.Resolve(project))
                .Set(v => LayoutId = v?.Identifier);

            if (!layouts.Any())
                grp.AddLabel($"There are no layouts of type '{layoutType}'.").IndentControlMargin();
        }

        public bool OnOKPressed()
        {
            // A failed validation shows its message, and returning false keeps the dialog open.
            var result = PageTemplate.ValidateLayout(LayoutId.Resolve(project));
            if (result.Failed)
            {
                Dialogs.Info(result.ErrorMessage);
                return false;
            }
            return true;
        }

        /// <summary>
        /// The Popup type matches both Popup and ModalPopup layouts. The results are copied to an
        /// array before they are sorted.
        /// </summary>
        private static IEnumerable<Layout> GetLayoutsByType(LayoutType type, IHasContext context) =>
            context.GetProject().GetDocuments<Layout>().Where(layout =>
                type != LayoutType.Popup
                    ? layout.LayoutType == type
                    : layout.LayoutType == LayoutType.Popup || layout.LayoutType == LayoutType.ModalPopup)
                .ToArray()
                .SortLayouts();
    }
}
