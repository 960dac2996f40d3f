/*
 * Specifies the modal properties editor for module security. Its first tab lists module roles, and
 * further tabs come from security plugins. Plugins are chosen once, at construction, by asking
 * each registered plugin whether to show for this module and the project's security level. Each
 * chosen plugin creates one tab page, and the role tab notifies these pages of role changes.
 */
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Common.Editors;
using Zenranix.Modeler.Plugins;
using Zenranix.Modeler.Projects.Security;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility.Collections;

namespace Zenranix.Modeler.Security
{
    public class ModuleSecurityForm : DocumentObjectModalPropertiesSpec<ModuleSecurity>
    {
        public const int GRID_HEIGHT = 400;

        private readonly ModuleRolesFormPart moduleRolesFormPart;
        private readonly IDictionary<IModuleSecurityPlugin, IModuleSecurityFormTabPage> pluginTabPages;

        public ModuleSecurityForm(ModuleSecurity document)
            : base(document)
        {
            var securityLevel = Element.GetProject().Security.SecurityLevel;

            moduleRolesFormPart = new ModuleRolesFormPart(document, this);
            // ToDictionary throws if the same plugin instance appears twice.
            pluginTabPages = ModuleSecurityPluginRegistry.Instance.Plugins.Where(t => t.Show(document.Container, securityLevel)).ToDictionary(p => p, p => p.CreateTabPage(document));
        }

        public IEnumerable<IModuleSecurityFormTabPage> TabPages
        {
            get { return pluginTabPages.Values; }
        }

        public void Shown()
        {
            foreach (var tabPage in TabPages)
                tabPage.Shown();
        }

        public override void CollectControls(IGroup grp, IUIFrameworkControl control)
        {
            var tabControl = grp.AddTabControl();
            // Every tab uses the container module's IsEditable flag, and each plugin tab is titled
            // with the plugin's Name.
            moduleRolesFormPart.CollectControls(tabControl, Element.Container.IsEditable);
            foreach (var (plugin, moduleSecurityForm) in pluginTabPages)
                moduleSecurityForm.CollectControls(tabControl.AddTabPage(plugin.Name), Element.Container.IsEditable);
        }
    }
}
