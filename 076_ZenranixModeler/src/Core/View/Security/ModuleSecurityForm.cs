/*
 * Modal editor for a module's security document. It shows a module roles tab built by
 * ModuleRolesFormPart. After that comes one tab per plugin from ModuleSecurityPluginRegistry whose
 * Show accepts this module and the project security level. Each plugin's tab page is created once
 * in the constructor and receives the usages of public identifiers. Tab pages are told when the
 * form is shown and closed, and TabPages lets the roles tab pass role changes on to them.
 */
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core.View.Common;
using Zenranix.Modeler.Core.View.Editors;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Projects.Security;
using Zenranix.Modeler.Security;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.DIContainer;

namespace Zenranix.Modeler.Core.View.Security
{
    public class ModuleSecurityForm : DocumentModalForm<ModuleSecurity>
    {
        /// <summary>
        /// Grid height used by the module roles tab.
        /// </summary>
        public const int GRID_HEIGHT = 400;
        private readonly ModuleRolesFormPart moduleRolesFormPart;
        private readonly IDictionary<IModuleViewAccessPlugin, IModuleViewAccessFormTabPage> pluginTabPages;

        public ModuleSecurityForm(ModuleSecurity document, INameEditor nameEditor, IUsagesProvider usagesProvider) : base(document)
        {
            SecurityLevel securityLevel = Element.GetProject().Security.SecurityLevel;
            moduleRolesFormPart = new ModuleRolesFormPart(document, this, nameEditor, usagesProvider);
            var publicIdsUsages = usagesProvider.GetUsagesOfPublicIdentifiers(Element.GetProject());
            // Plugins arrive ordered by Weight. Each accepted plugin is mapped to the single tab
            // page it creates.
            var factories = ServiceLocator.ObsoleteResolve<ModuleSecurityPluginRegistry>().Plugins;
            pluginTabPages = factories
                .Where(t => t.Show(document.Container, securityLevel))
                .ToDictionary(p => p, plugin => plugin.CreateTabPage(document, publicIdsUsages));
        }

        public IEnumerable<IModuleViewAccessFormTabPage> TabPages => pluginTabPages.Values;

        public override int Width => 800;

        public override void OnShown()
        {
            foreach (IModuleViewAccessFormTabPage tabPage in TabPages)
            {
                tabPage.Shown();
            }
        }

        public override void CollectControls(IGroup grp, IUIFrameworkControl control)
        {
            var tabControl = grp.AddTabControl().EnableFastFormLoad(600);
            moduleRolesFormPart.CollectControls(tabControl, Editable);
            // Each plugin gets a tab titled with its Name, which its tab page then fills in the
            // same editable mode as the form.
            foreach (var (plugin, tabPage) in pluginTabPages)
            {
                var tab = tabControl.AddTabPage(plugin.Name);
                tabPage.CollectControls(tab, Editable);
            }
        }

        public override void OnClosed()
        {
            // The base close runs first, then each tab page's OnClose.
            base.OnClosed();
            foreach (IModuleViewAccessFormTabPage tabPage in TabPages)
            {
                tabPage.OnClose();
            }
        }
    }
}
