/*
 * Builds the modal properties form for a project's security settings. It shows a security-level
 * choice with matching help text, and when security is on it adds a completeness indicator and a
 * tab control of sub-editors. Those sub-editors are built once in the constructor around the same
 * ProjectSecurity and reused every time CollectControls rebuilds the controls. A shared list of
 * module status reports is refilled by UpdateReports at construction, on each CollectControls
 * call, and after a module's security is edited from the grid. Before commit, the element's access
 * rules are applied.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Common.Editors;
using Zenranix.Modeler.Operations;
using Zenranix.Modeler.Plugins;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Security;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.UIFramework;
using System.Linq;
using Zenranix.Modeler.Core.View.Security;
using Zenranix.Modeler.Utility.Grids;
using Zenranix.Modeler.DomainModels;

namespace Zenranix.Modeler.Projects.Security
{
    /// <summary>
    /// Element is the ProjectSecurity given to the base constructor; every getter and setter below
    /// reads or writes it directly.
    /// </summary>
    internal class ProjectSecurityForm : DocumentObjectModalPropertiesSpec<ProjectSecurity>
    {
        private readonly UserRoleProperties userRoleProperties;
        private readonly AdminProperties adminProperties;
        private readonly DemoUserProperties demoUserProperties;
        private readonly AnonymousProperties anonymousProperties;
        private readonly PassPolicyTab passwordPolicyTab;
        /// <summary>
        /// Set in CollectControls, so FocusElement depends on CollectControls having run first.
        /// </summary>
        private IUIFrameworkControl control;
        private readonly AccessRuleTab fileDocumentAccessTab;
        private readonly AccessRuleTab imageAccessTab;
        private readonly bool hasAccessRules;
        private readonly IList<ModuleStatusReport> moduleStatusReports;

        public ProjectSecurityForm(ProjectSecurity projectSecurity, IPasswordGenerator passwordGenerator, IUpdaterFactory updaterFactory)
            : base(projectSecurity)
        {
            this.userRoleProperties = new UserRoleProperties(projectSecurity, updaterFactory);
            // AdminProperties and AnonymousProperties both take userRoleProperties, so that editor
            // must be constructed before them.
            this.adminProperties = new AdminProperties(projectSecurity, userRoleProperties);
            this.demoUserProperties = new DemoUserProperties(projectSecurity, passwordGenerator);
            this.anonymousProperties = new AnonymousProperties(projectSecurity, userRoleProperties);
            this.passwordPolicyTab = new PassPolicyTab(projectSecurity.PasswordPolicySettings);
            this.fileDocumentAccessTab = new AccessRuleTab(projectSecurity.FileDocumentAccess);
            this.imageAccessTab = new AccessRuleTab(projectSecurity.ImageAccess);
            this.moduleStatusReports = new List<ModuleStatusReport>();
            // Computed only once, when the form is created, so the file-access tab's visibility
            // follows the rules that existed at opening, not edits made later in the session.
            this.hasAccessRules = projectSecurity.FileDocumentAccess.AccessRules.Any() || projectSecurity.ImageAccess.AccessRules.Any();
            UpdateReports();
        }

        public override string Title => "Project Security";

        public override void CollectControls(IGroup grp, IUIFrameworkControl control)
        {
            this.control = control;
            // Refreshing on every rebuild keeps the grid in step with module changes made since
            // the form was constructed.
            UpdateReports();
            var grpSec = grp.AddGroupBox("Security level");
            grpSec.AddRadioButtonsEnum("Security level", false)
                .Get(() => Element.SecurityLevel)
                .Set(v => Element.SecurityLevel = v);

            // Three-way choice: Off and CheckPageAndMicroflowLevel have their own texts, and any
            // other level, such as Extended, gets the full-security text.
            string msg = Element.SecurityLevel == SecurityLevel.Off ? "No security is applied; users do not have to sign in and can access everything." :
                Element.SecurityLevel == SecurityLevel.CheckPageAndMicroflowLevel ? "Security is applied to signing in, forms, and microflows. Configure administrator and anonymous access and define user roles and security for forms and microflows."
                : "Full security is applied. Configure administrator and anonymous access and define user roles and security for forms, microflows, entities, and reports.";
            grpSec.AddLabel(msg).IndentControlMargin();

            if (Element.SecurityLevel == SecurityLevel.Extended)
            {
                grpSec.AddRadioButtonsBool("Check security")
                    .Get(() => Element.CheckSecurity)
                    .Set(v => Element.CheckSecurity = v);
                grpSec.AddLabel("If there are no other errors, Zenranix Studio Pro checks per user role whether forms that are accessible for a certain role only refer to attributes and associations that are accessible for that same role. This assumes that each user role is independent and that users do not need two or more roles to access functionality in your application.")
                    .IndentControlMargin();
            }
            if (Element.SecurityLevel != SecurityLevel.Off)
            {
                var table = grpSec.AddTable();
                table.AddColumn(ColumnWidth.ControlMargin).AddLabel("Project status");
                // Four columns in a row: a margin-width label, a 16-wide status icon, a 3-wide
                // spacer and the status text. A complete element shows a green light with
                // "Complete"; otherwise it shows a yellow light with "Incomplete".
                table.AddColumn(16, true).AddIcon(Element.IsComplete() ? Icons.GreenLight : Icons.Yellowlight);
                table.AddColumn(3, true);
                table.AddColumn(1, false).AddLabel(Element.IsComplete() ? "Complete" : "Incomplete");

                CollectSecurityStatusTabControl(grp);
            }
        }

        private void CollectSecurityStatusTabControl(IGroup grp)
        {
            var tabControl = grp.AddTabControl();

            var moduleSecurityPage = tabControl.AddTabPage("Module status");
            // The grid reads its rows through a lambda that returns the field. UpdateReports
            // clears and refills that same list, so the grid sees the new rows without being
            // rebuilt.
            moduleSecurityPage.AddGrid("Status overview " + Element.SecurityLevel.ToString(), () => this.moduleStatusReports, InitGrid, 400);

            userRoleProperties.CollectProperties(tabControl.AddTabPage("User roles"));
            adminProperties.CollectProperties(tabControl.AddTabPage("Administrator"));

            demoUserProperties.CollectProperties(tabControl.AddTabPage("Demo users"));

            anonymousProperties.CollectProperties(tabControl.AddTabPage("Anonymous users"));

            passwordPolicyTab.CollectProperties(tabControl.AddTabPage("Password policy"));

            // The file rules and the image rules share one tab page, in that order.
            if (Element.SecurityLevel == SecurityLevel.Extended && this.hasAccessRules)
            {
                var documentAccessPage = tabControl.AddTabPage("File access (deprecated)");
                this.fileDocumentAccessTab.CollectProperties(documentAccessPage);
                this.imageAccessTab.CollectProperties(documentAccessPage);
            }
        }

        public override bool BeforeCommit()
        {
            // Runs on every commit. Returning true lets the commit go ahead.
            Element.ApplyAccessRules();
            return true;
        }

        public override void FocusElement(FocusInfo focusInfo)
        {
            control.FocusElement(focusInfo.Element);
        }

        public override int MaxFormHeight => 716;

        private void UpdateReports()
        {
            // The list is cleared first, so repeated calls don't add duplicate reports.
            moduleStatusReports.Clear();
            var usages = Element.GetProject().CollectUsages();
            // The identifiers come from a project-wide usage scan and are handed to every module's
            // report.
            var identifiers = usages.IdsThatNeedModuleRoles;
            foreach (var module in Element.GetProject().GetModules(ModuleCategory.Modules))
            {
                var report = new ModuleStatusReport(module, identifiers);
                // Only modules with unconfigured plugins are listed. For example, with three
                // modules where only one reports AllPlugingsConfigured as false, the grid shows
                // one row.
                if (!report.AllPlugingsConfigured)
                    moduleStatusReports.Add(report);
            }
        }

        private void InitGrid(IGridConfig<ModuleStatusReport> config)
        {
            config.FullRowSelect = false;
            config.AddTextColumn("Module", 20, (r) => r.Module.Name);
            // Adds one column per registered plugin at grid setup. Each cell's text and background
            // colour come from the row's report for that plugin.
            foreach (var plugin in ModuleSecurityPluginRegistry.Instance.Plugins.ToList())
            {
                config.AddTextColumn(plugin.Name, 20, r => r.GetStatus(plugin)).BackColor(r => r.GetColor(plugin));
            }
            // The edit button is the default button, so it calls EditModuleSecurity for the
            // selected report.
            config.AddToolEditButton<ModuleStatusReport>(EditModuleSecurity, "Edit").DefaultButton().Caption("Edit module security");
        }

        private void EditModuleSecurity(ModuleStatusReport report)
        {
            DocumentUtil.Edit(report.Module.ModuleSecurity);
            // Rebuilding the reports after the edit drops modules that are now fully configured
            // from the grid.
            UpdateReports();
        }
    }
}
