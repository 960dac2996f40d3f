/*
 * Adds document template support to the modeler GUI when the plugin starts. Init first registers
 * copy and paste style actions for any styled element open in a tabbed editor, then links icons to
 * widget and page template types. Copy puts the element's single style on the shared clipboard
 * under a fixed type tag. Paste reads it back under the same tag inside an undoable step, then
 * rebuilds the editor.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Common.Tasks;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.DocumentTemplates.Documents.Styling;
using Zenranix.Modeler.DocumentTemplates.Documents.Widgets;
using Zenranix.Modeler.DocumentTemplates.Documents.Widgets.DataViews;
using Zenranix.Modeler.DocumentTemplates.Documents.Widgets.Grids;
using Zenranix.Modeler.DocumentTemplates.Documents.Widgets.Tables;
using Zenranix.Modeler.Plugins.Gui;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Sharing.Import;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.DIContainer;
using Zenranix.Modeler.WebUI.Forms.Documents.PageTemplates;
using Zenranix.Modeler.Undo;

namespace Zenranix.Modeler.DocumentTemplates
{
    [Service]
    public class DocumentTemplateGuiPlugin : GuiPluginBase
    {
        private const string STYLE_CATEGORY = "Styling";

        /// <summary>
        /// Copy, the paste enable check and the paste read all use this tag, so it must stay the
        /// same in all three places or paste finds nothing.
        /// </summary>
        private const string CLIPBOARD_TYPE = "document template styling";

        public override void Init()
        {
            RegisterHasStylingTasks();
            RegisterImages();
        }

        private static void RegisterHasStylingTasks()
        {
            // The clipboard is resolved once here and captured by both action callbacks below.
            IClipboard clipboard = ServiceLocator.Resolve<IClipboard>();
            // The category is registered before the actions that name it.
            GlobalTaskRegistry.Instance.RegisterCategory(STYLE_CATEGORY, 80f);
            GlobalTaskRegistry.Instance.RegisterType((ITabbedEditor editor, IHasStyling hasStyle, TaskRegistry registry) =>
            {
                registry.RegisterAction("Copy style", delegate
                {
                    clipboard.SetClipboard(CLIPBOARD_TYPE, hasStyle.GetModule(), new MxStyle[]
                    {
                        hasStyle.Style
                    });
                }, STYLE_CATEGORY);
                // The paste enable condition is computed when this registration callback runs, not
                // when the action is clicked.
                registry.RegisterAction("Paste style", delegate
                {
                    // Wrapping the assignment in UndoManager.Do makes the paste a single undoable
                    // step labelled "paste style".
                    UndoManager.Do(hasStyle, "paste style", delegate
                    {
                        // The cast relies on copy above storing only MxStyle objects under this
                        // tag.
                        MxStyle style = (MxStyle)(clipboard.GetSingleObjectFromClipboard(CLIPBOARD_TYPE, hasStyle));
                        hasStyle.Style = style;
                    });
                    // The rebuild runs after the undo step finishes, so the editor shows the
                    // pasted style.
                    editor.RebuildContents();
                }, STYLE_CATEGORY, Result.Conditional(clipboard.HasData(CLIPBOARD_TYPE), ""));
            });
        }

        private static void RegisterImages()
        {
            // Each type gets two images, a legacy icon and an Eto icon.
            ImageRegistry.Register(typeof(MxDataGrid), Icons.DataGrid, EtoIcons.DataGrid);
            ImageRegistry.Register(typeof(MxTemplateGrid), Icons.TemplateGrid, EtoIcons.TemplateGrid);
            ImageRegistry.Register(typeof(MxDataView), Icons.DataView, EtoIcons.DataView);
            ImageRegistry.Register(typeof(StaticImageViewer), Icons.Image, EtoIcons.Image);
            ImageRegistry.Register(typeof(DynamicImageViewer), Icons.DynamicImageViewer, EtoIcons.DynamicImageViewer);
            ImageRegistry.Register(typeof(MxStaticLabel), Icons.Label, EtoIcons.Label);
            ImageRegistry.Register(typeof(MxDynamicLabel), Icons.DynamicLabel, EtoIcons.DynamicLabel);
            ImageRegistry.Register(typeof(MxTable), Icons.Table, EtoIcons.Table);
            ImageRegistry.Register(typeof(MxTitle), Icons.PageTitle, EtoIcons.PageTitle);
            ImageRegistry.Register(typeof(MxPageBreak), Icons.PageBreak, EtoIcons.PageBreak);
            ImageRegistry.Register(typeof(MxLineBreak), Icons.LineBreak, EtoIcons.LineBreak);
            ImageRegistry.Register(typeof(PageTemplate), Icons.PageTemplate, EtoIcons.PageTemplate);
        }
    }
}
