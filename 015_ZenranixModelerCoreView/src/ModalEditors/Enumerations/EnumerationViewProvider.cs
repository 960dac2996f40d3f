/*
 * Supplies the icons for enumeration documents and opens them in a modal EnumerationForm. Its
 * injected project manager and usage finder are handed to each form it creates.
 */
using Eto.Drawing;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core.View.Editors;
using Zenranix.Modeler.Enumerations;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Core.View.ModalEditors.Enumerations
{
    /// <summary>
    /// Provides a view for an enumeration with a modal form.
    /// </summary>
    [Service]
    class EnumerationViewProvider : DocumentViewProviderBase<Enumeration>
    {
        /// <summary>
        /// Both services come from the constructor and are kept for every editor this provider
        /// creates.
        /// </summary>
        private readonly IProjectManager projectManager;
        private readonly IUsageFinder usageFinder;

        public EnumerationViewProvider(IProjectManager projectManager, IUsageFinder usageFinder)
        {
            this.projectManager = projectManager;
            this.usageFinder = usageFinder;
        }

        public override Image EtoIcon
        {
            get { return EtoIcons.Enumeration; }
        }

        public override System.Drawing.Image Icon
        {
            get { return Icons.Enumeration; }
        }

        public override bool HasModalEditor
        {
            get { return true; }
        }

        protected override ModalEditorControl CreateModalEditor(Enumeration document, FocusInfo focusInfo, bool isNew = false)
        {
            // Editability comes from the module that owns the enumeration, so an enumeration in a
            // non-editable module gets a form built with false. The project is read from
            // projectManager on each call, so the form sees the project that is open when the
            // editor is created.
            var spec = new EnumerationForm(document, document.GetModule().IsEditable, projectManager.Project, usageFinder);

            return new ModalPropertiesEditorControl(document, spec);
        }
    }
}
