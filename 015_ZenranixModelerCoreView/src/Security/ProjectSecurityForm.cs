/*
 * Builds the modal properties form for a project's ProjectSecurity. The constructor creates one
 * helper per tab, all working on the same ProjectSecurity. The administrator and anonymous helpers
 * also get the user-role helper. CollectControls lays out the security-level group, and unless the
 * level is CheckNothing, it adds an app-status row and a tab control. That tab control holds a
 * module status grid followed by the helper tabs. The grid reads one shared list that
 * UpdateReports clears and refills in place. UpdateReports runs at construction, on every
 * CollectControls call and after a module's security is edited. BeforeCommit applies the access
 * rules before the commit proceeds.
 */
#nullable enable
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Common.Editors;
using Zenranix.Modeler.Controls;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Main;
using Zenranix.Modeler.Operations;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Projects.Security;
using Zenranix.Modeler.Security;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility.Grids;
using Zenranix.Modeler.Controls.Grids;

namespace Zenranix.Modeler.Core.View.Security
{
    internal class ProjectSecurityForm : DocumentObjectModalPropertiesSpec<ProjectSecurity>
    {
        /// <summary>
        /// Each helper supplies the contents of one tab page in CollectSecurityStatusTabControl.
        /// </summary>
        private readonly UserRoleProperties _userRoleProperties;
        private readonly AdminProperties _adminProperties;
        private readonly DemoUserProperties _demoUserProperties;
        private readonly AnonymousProperties _anonymousProperties;
        private readonly PassPolicyTab _passwordPolicyTab;
        private readonly AccessRuleTab _fileDocumentAccessTab;
        private readonly AccessRuleTab _imageAccessTab;
        /// <summary>
        /// Set in CollectControls; FocusElement dereferences it, so controls must be collected
        /// before focusing.
        /// </summary>
        private IUIFrameworkControl? _control;
        /// <summary>
        /// Computed once here, so the deprecated file-access tab depends on the rules that existed
        /// when the form was opened.
        /// </summary>
        private readonly bool _hasAccessRules;
        /// <summary>
        /// Always the same list instance, because the grid's getter closure returns this field and
        /// UpdateReports only clears and refills it.
        /// </summary>
        private readonly IList<ModuleStatusReport> _moduleStatusReports;

        public ProjectSecurityForm(ProjectSecurity projectSecurity, IPasswordGenerator passwordGenerator,
            IUpdaterFactory updaterFactory, IDevSettingsProvider devSettingsProvider) : base(projectSecurity)
        {
            _userRoleProperties = new UserRoleProperties(projectSecurity, updaterFactory,
                devSettingsProvider.IsDevModeEnabled);
            _adminProperties = new AdminProperties(projectSecurity, _userRoleProperties);
            _demoUserProperties = new DemoUserProperties(projectSecurity, passwordGenerator);
            _anonymousProperties = new AnonymousProperties(projectSecurity, _userRoleProperties);
            _passwordPolicyTab = new PassPolicyTab(projectSecurity.PasswordPolicySettings);
            _fileDocumentAccessTab = new AccessRuleTab(projectSecurity.FileDocumentAccess);
            _imageAccessTab = new AccessRuleTab(projectSecurity.ImageAccess);
            _hasAccessRules = projectSecurity.FileDocumentAccess.AccessRules.Any() ||
                             projectSecurity.ImageAccess.AccessRules.Any();
            _moduleStatusReports = new List<ModuleStatusReport>();
            UpdateReports();
        }

        public override string Title => "App Security";

        public override void CollectControls(IGroup grp, IUIFrameworkControl control)
        {
            _control = control;

            // Rebuilt on each layout so the grid reflects module security changes made since the
            // last pass.
            UpdateReports();

            var group = grp.AddGroupBox("Security level");

            group.AddRadioButtonsEnum<SecurityLevel>("Security level")
                .Get(() => Element.SecurityLevel)
                .Set(v => Element.SecurityLevel = v);

            // CheckNothing and CheckFormsAndMicroflows get their own texts; any other level gets
            // the full-security text.
            var securityLevelDescription = Element.SecurityLevel == SecurityLevel.CheckNothing
                ? "No security is applied; users do not have to sign in and can access everything."
                : Element.SecurityLevel == SecurityLevel.CheckFormsAndMicroflows
                    ? "Security is applied to signing in, forms, and microflows. " +
                      "Configure administrator and anonymous access and define user roles and security for forms and microflows."
                    : "Full security is applied. Configure administrator and anonymous access and define user roles and security for forms, microflows, entities, and reports.";

            group.AddLabel(securityLevelDescription).IndentControlMargin();

            // The "Check security" option and its explanation appear only at the CheckEverything
            // level.
            if (Element.SecurityLevel == SecurityLevel.CheckEverything)
            {
                group.AddRadioButtonsBool("Check security", "Yes", "No")
                    .Get(() => Element.CheckSecurity)
                    .Set(v => Element.CheckSecurity = v);

                group.AddLabel("If there are no other errors, Zenranix Studio Pro checks per user role whether forms that are accessible for a certain role only refer to attributes and associations that are accessible for that same role. This assumes that each user role is independent and that users do not need two or more roles to access functionality in your application.")
                    .IndentControlMargin();
            }

            if (Element.SecurityLevel != SecurityLevel.CheckNothing)
            {
                // The row consists of a label column, a 16-wide traffic-light icon, a 3-wide gap,
                // and a Complete or Incomplete text; both icon and text come from IsComplete.
                var table = group.AddTable();

                table.AddColumn(ColumnWidth.ControlMargin).AddLabel("App status");
                table.AddColumn(16).AddIcon((Element.IsComplete() ? Icons.GreenLight : Icons.Yellowlight).ToEtoImage());
                table.AddColumn(3);
                table.AddColumn().AddLabel(Element.IsComplete() ? "Complete" : "Incomplete");

                CollectSecurityStatusTabControl(grp);
            }
            else
            {
                // With no tab control at this level, a zero-height resizable panel is added
                // instead.
                group.AddUserControl(() => new Panel()).Height(0).Resizable();
            }
        }

        private void CollectSecurityStatusTabControl(IGroup grp)
        {
            var tabControl = grp.AddTabControl();

            tabControl.AddTabPage("Module status")
                .AddGrid("Status overview " + Element.SecurityLevel, () => _moduleStatusReports, InitGrid, 400).Resizable();
            _userRoleProperties.CollectProperties(tabControl.AddTabPage("User roles"));
            _adminProperties.CollectProperties(tabControl.AddTabPage("Administrator"));
            _demoUserProperties.CollectProperties(tabControl.AddTabPage("Demo users"));
            _anonymousProperties.CollectProperties(tabControl.AddTabPage("Anonymous users"));
            _passwordPolicyTab.CollectProperties(tabControl.AddTabPage("Password policy"));

            // Both conditions must hold: the level is CheckEverything and access rules existed at
            // construction. Both access-rule editors then share a single page.
            if (Element.SecurityLevel == SecurityLevel.CheckEverything && _hasAccessRules)
            {
                var accessTabPage = tabControl.AddTabPage("File access (deprecated)");

                _fileDocumentAccessTab.CollectProperties(accessTabPage);
                _imageAccessTab.CollectProperties(accessTabPage);
            }
        }

        /// <summary>
        /// Always returns true, so this step never blocks the commit; it only applies the access
        /// rules first.
        /// </summary>
        public override bool BeforeCommit()
        {
            Element.ApplyAccessRules();
            return true;
        }

        public override void FocusElement(FocusInfo focusInfo)
        {
            _control!.FocusElement(focusInfo.Element);
        }

        public override int MaxFormHeight => 716;

        /// <summary>
        /// Usages are collected once per call and shared by every module's report. A module is
        /// listed only when it has an unconfigured plugin; for example, with three modules of which
        /// one is fully configured, two rows remain.
        /// </summary>
        private void UpdateReports()
        {
            _moduleStatusReports.Clear();

            var entityIdentifiersUsedInSecuredForms = Element.GetProject().CollectUsages().IdsThatNeedModuleRoles;

            foreach (var module in Element.GetProject().GetModules())
            {
                var report = new ModuleStatusReport(module, entityIdentifiersUsedInSecuredForms);

                if (!report.AllPlugingsConfigured)
                    _moduleStatusReports.Add(report);
            }
        }

        private void InitGrid(IEtoGridConfig<ModuleStatusReport> config)
        {
            config.FullRowSelect = false;

            config.AddTextColumn("Module", 20, r => r.Module.Name);

            // Adds one column per registered plugin. Each cell's text and background come from
            // that row's report for that plugin, with the colour converted to Eto through its ARGB
            // value.
            foreach (var plugin in ModuleSecurityPluginRegistry.Instance.Plugins.ToList())
            {
                config.AddTextColumn(plugin.Name, 20, r => r.GetStatus(plugin))
                    .BackColor(r => Eto.Drawing.Color.FromArgb(r.GetColor(plugin).ToArgb()));
            }

            config.AddToolEditButton(EditModuleSecurity).DefaultButton(true).Caption("Edit module security");
        }

        /// <summary>
        /// Opens the module's own ModuleSecurity editor and rebuilds the report list after the Edit
        /// call returns.
        /// </summary>
        private void EditModuleSecurity(ModuleStatusReport report)
        {
            DocumentUtil.Edit(report.Module.ModuleSecurity, new FocusInfo());
            UpdateReports();
        }
    }
}
