/*
 * Builds the modal properties form for a module's settings, with a Java dependencies tab and an
 * export tab. The dependencies tab binds a grid to the module's JarDependencies and opens a
 * sub-dialog for create, edit or view, each inside a transaction. The export tab lets the user
 * pick an export type through the ExportType property, which rewrites several element fields at
 * once, and shows version and extension fields depending on that type and on project distribution
 * settings. Values captured in the constructor (the old export type, the extension option, the
 * gathered extension names) stay fixed for the form's lifetime. BeforeCommit uses the old export
 * type to decide whether to send an analytics event.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Eto.Drawing;
using Eto.Forms;
using Zenranix.Common;
using Zenranix.Modeler.Analytics.Events;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Common.Editors;
using Zenranix.Modeler.Controls.Grids;
using Zenranix.Modeler.Core.View.Editors;
using Zenranix.Modeler.Core.View.Properties;
using Zenranix.Modeler.Extensibility;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Jdm;
using Zenranix.Modeler.Packages;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Projects.ProjectExplorers;
using Zenranix.Modeler.ProtectedModules;
using Zenranix.Modeler.ProtectedModules.Analytics;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.CommandLine;
using MoreLinq;
using IProject = Zenranix.Modeler.Core.IProject;

namespace Zenranix.Modeler.Core.View.Settings.ModuleSettings {
    internal class ModuleSettingsForm
        : DocumentObjectModalPropertiesSpec<global::Zenranix.Modeler.Core.ModuleSettings> {
        private readonly IUrlResolver resolver;
        private readonly IAnalyticsEventManager analyticsEventManager;
        private readonly IDialogManager dialogManager;
        /// <summary>
        /// Captured before any edit so BeforeCommit can detect a change of export type made in this
        /// form.
        /// </summary>
        private readonly ModuleExportType oldExportType;
        private readonly IReadOnlyList<string> devExtensionNames;
        private readonly bool extensionDevelopmentEnabled;

        public ModuleSettingsForm(global::Zenranix.Modeler.Core.ModuleSettings moduleSettings, IUrlResolver resolver, IAnalyticsEventManager analyticsEventManager,
                                  IDialogManager dialogManager, IDialogs dialogs, IOptionProvider optionProvider, IDevExtensionsGatherer devExtensionsGatherer)
                : base(moduleSettings) {
            this.resolver = resolver;
            this.analyticsEventManager = analyticsEventManager;
            this.dialogManager = dialogManager;
            oldExportType = ExportType;
            // Read once at construction; it decides whether the extension name combo box is added
            // on the export tab.
            extensionDevelopmentEnabled = optionProvider.Options.IsOptionSpecified<ExtensionDevelopmentFeature>();
            // Extension names found under the project directory, gathered once and offered as the
            // combo box choices.
            devExtensionNames = devExtensionsGatherer.GatherDevExtensions(Element.Container.GetProject().ProjectDir).Select(e => e.ExtensionName).ToList();
        }

        public override string Title => Resources.ModuleSettings_Title.I18n();

        internal ModuleExportType ExportType {
            // Derived from the element on every read, so it reflects whatever the setter last
            // wrote.
            get => Element.GetExportType();
            // Each export type writes the export level, protected type and solution identifier
            // together, so switching types never leaves a stale solution identifier behind. App
            // leaves ProtectedModuleType untouched. (The built model's levels: Source for an app module, Protected for an
            // add-on or solution module, whose ProtectedModuleType tells which.)
            set {
                switch (value) {
                    case ModuleExportType.Source:
                        Element.ExportLevel = ModuleExportLevel.Source;
                        Element.SolutionIdentifier = string.Empty;
                        break;
                    case ModuleExportType.AddOn:
                        Element.ExportLevel = ModuleExportLevel.Protected;
                        Element.ProtectedModuleType = ProtectedModuleType.AddOn;
                        Element.SolutionIdentifier = string.Empty;
                        break;
                    case ModuleExportType.Solution:
                        Element.ExportLevel = ModuleExportLevel.Protected;
                        Element.ProtectedModuleType = ProtectedModuleType.Solution;
                        Element.SolutionIdentifier = Element.GetProject().ID.ToString();
                        break;
                }
            }
        }

        public override void CollectControls(IGroup grp, IUIFrameworkControl control) {
            // The dependencies page is added before the export page.
            TabControlSpec tabControl = grp.AddTabControl();
            CollectControlsDependenciesPage(tabControl.AddTabPage("Java Dependencies", true));
            CollectControlsExportPage(tabControl.AddTabPage("Export", false));
        }

        private void CollectControlsExportPage(IGroup generalGroupBox) {
            // Non-source modules and modules from the app store get an empty export page.
            if (Element.Container.Type != ModuleType.Source || Element.Container.FromAppStore) {
                return;
            }

            // Starts from every ModuleExportType value; Solution is offered only while the project
            // is distributable.
            List<ModuleExportType> moduleTypes = EnumUtil.GetValues<ModuleExportType>();
            if (!Element.Container.Container.Settings.DistributionSettings.IsDistributable) {
                moduleTypes.Remove(ModuleExportType.Solution);
            }

            // Despite its name, this holds the types whose eligibility check returned an error, so
            // it is passed as the disabled values and also listed in the "cannot create" label below.
            ModuleExportType[] eligibleTypes = moduleTypes
                .Where(exportType => Element.Container.IsEligibleFor(exportType).IsError)
                .ToArray();

            generalGroupBox
                .AddRadioButtons(
                    Resources.ModuleSettingsForm_Module_type,
                    moduleTypes,
                    t => (LocalizableString)EnumUtil.GetCaption(t),
                    disabledValues: eligibleTypes)
                .Get(() => ExportType)
                .Set(t => ExportType = t);
            // The description is chosen from the export type at the time the controls are built,
            // and Environment.NewLine is passed as the format argument for line breaks inside the
            // resource text.
            string moduleTypeDescription = ExportType switch {
                ModuleExportType.Solution => Resources.SolutionModuleTypeDescription,
                ModuleExportType.AddOn => Resources.AddOnModuleTypeDescription,
                ModuleExportType.Source => Resources.AppModuleTypeDescription
            };

            generalGroupBox.AddLabel(string.Format(moduleTypeDescription, Environment.NewLine)).IndentControlMargin();

            if (eligibleTypes.Length > 0) {
                // The enum values are joined by their names; for example, with AddOn and Solution
                // both failing the check, the list part reads "AddOn or Solution".
                string ineligibilityText = string.Format(Resources.ModuleSettingsForm_CannotCreateSpecificTypeModule, string.Join(" or ", eligibleTypes));
                generalGroupBox.AddLabel(ineligibilityText).IndentControlMargin();
            }

            // The solution guide link appears only when the current type is Solution.
            if (ExportType == ModuleExportType.Solution) {
                string path = Path.Combine(resolver.ResolveDocumentationUrl(), "appstore/creating-content/sol-solutions-guide");
                generalGroupBox.AddHelpPageLink(Resources.ModuleSettings_ReadMoreOnHowToCreateSolution, path).IndentControlMargin();
            }

            // The version box appears for protected modules, for modules with a BasedOnVersion, or
            // whenever the project is distributable. The based-on box and the extension combo box
            // appear only within this block.
            if (Element.ExportLevel == ModuleExportLevel.Protected || !string.IsNullOrWhiteSpace(Element.BasedOnVersion) || Element.GetProject().Settings.DistributionSettings.IsDistributable) {
                generalGroupBox.AddTextBox(Resources.ModuleSettings_ModuleVersion)
                    .Get(() => Element.Version)
                    .Set(s => Element.Version = s)
                    .Validate(ValidateVersion);

                // Read-only; shown only when a BasedOnVersion is present.
                if (!string.IsNullOrWhiteSpace(Element.BasedOnVersion)) {
                    generalGroupBox.AddTextBox(Resources.ModuleSettings_BasedOnVersion)
                        .Get(() => Element.BasedOnVersion)
                        .Editable(false);
                }

                if (extensionDevelopmentEnabled) {
                    generalGroupBox.AddComboBoxString(Resources.ModuleSettings_ExtensionName, devExtensionNames)
                        .Get(() => Element.ExtensionName)
                        .Set(n => Element.ExtensionName = n);
                }
            }
        }

        private void CollectControlsDependenciesPage(IGroup grp) {
            // The grid reads the element's JarDependencies collection, so the create and delete
            // handlers below change exactly what it displays.
            grp.AddGrid("Java Dependencies", () => Element.JarDependencies, InitGrid, 160)
                .Resizable(true);
        }

        private void InitGrid(IEtoGridConfig<JarDependency> config) {
            config.AddTextColumn("Group", 30, c => c.GroupId)
                .ToolTip(c => Localizations.NotI18n(c.GroupId));

            config.AddTextColumn("Artifact", 30, c => c.ArtifactId)
                .ToolTip(c => Localizations.NotI18n(c.ArtifactId));

            config.AddTextColumn("Version", 30, c => c.Version)
                .ToolTip(c => Localizations.NotI18n(c.Version));

            // Only the number of exclusions is shown; the exclusions themselves are edited in the
            // dependency dialog.
            config.AddTextColumn("Exclusions", 30, c => c.Exclusions.Count.ToString())
                .ToolTip(c => Localizations.NotI18n(c.Exclusions.Count.ToString()));

            // Source modules get create, edit and delete buttons. Every other module type gets
            // only a read-only View button.
            switch (Element.Container.Type) {
                case ModuleType.Source:
                    config.AddToolNewButton(CreateJarDependency);
                    config.AddToolEditButton(EditJarDependency);
                    config.AddToolDeleteButton(DeleteJarDependency);
                    break;
                default:
                    config.AddToolEditButton(ViewJarDependency, "View", EtoIcons.Eye);
                    break;
            }
        }

        /// <summary>
        /// The new dependency is built with the element as its owner but added to JarDependencies
        /// only after the dialog returns true. On cancel it is discarded and null is returned.
        /// </summary>
        private JarDependency? CreateJarDependency() {
            JarDependency newJar = new(Element);
            bool result = ShowJarDependencyForm(newJar, "Create Java Dependency", false, "Create Jar Dependency");
            if (result == false) {
                return null;
            }

            Element.JarDependencies.Add(newJar);
            return newJar;
        }

        private void EditJarDependency(JarDependency jarDependency) {
            ShowJarDependencyForm(jarDependency, "Edit Java Dependency", false, "Edit Jar Dependency");
        }

        private void ViewJarDependency(JarDependency jarDependency) {
            ShowJarDependencyForm(jarDependency, "View Java Dependency", true, "View Jar Dependency");
        }

        /// <summary>
        /// Opens the dependency dialog inside a dialog-manager transaction labelled with
        /// actionDescription; readOnly is passed through to the form, and the dialog's boolean
        /// result is returned.
        /// </summary>
        private bool ShowJarDependencyForm(JarDependency jarDependency, LocalizableString title, bool readOnly, string actionDescription) {
            EditJarDependencyForm form = new(dialogManager, jarDependency, title, readOnly);
            return dialogManager.ShowEtoDialogInTransaction(form, jarDependency, actionDescription);
        }

        /// <summary>
        /// Removes the dependency directly, without any confirmation prompt.
        /// </summary>
        private void DeleteJarDependency(JarDependency jarDependency) {
            Element.JarDependencies.Remove(jarDependency);
        }

        /// <summary>
        /// Returns null for a SemVer version, otherwise a blocking error; it is attached only when
        /// the version box is shown.
        /// </summary>
        private Validation? ValidateVersion() {
            if (SemVerUtil.IsSemVerFormat(Element.Version)) {
                return null;
            }

            return Validation.BlockingError((LocalizableString)Resources.ModuleSettings_SemVerValidationFailed);
        }

        /// <summary>
        /// The base check runs first; if it fails, nothing else happens and the commit is refused.
        /// </summary>
        public override bool BeforeCommit() {
            if (base.BeforeCommit() == false) {
                return false;
            }

            // If export type is changed, send analytics event for tracking appstore visibility
            if (ExportType != oldExportType) {
                // The event carries the module ID and the new type name, and is passed as a
                // factory to the event manager.
                analyticsEventManager.SendEvent(() => new ModuleTypeChangedAnalyticsEvent(Element.ID.ToString(), ExportType.ToString()));
            }

            return true;
        }
    }
}
