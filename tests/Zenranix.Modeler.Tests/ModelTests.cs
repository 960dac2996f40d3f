using System.Linq;
using System.Threading;
using Xunit;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Constants;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Enumerations;
using Zenranix.Modeler.Operations;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Projects.Checks;
using Zenranix.Modeler.Projects.Security;
using Zenranix.Modeler.ProjectUserSettings;
using Zenranix.Modeler.Security;
using Zenranix.Modeler.Settings;
using Zenranix.Modeler.Suppressions;
using Zenranix.Modeler.Utility.Progress;
using Suppression = Zenranix.Modeler.Suppressions.Suppression;
using SuppressionRules = Zenranix.Modeler.Suppressions.SuppressionRules;

namespace Zenranix.Modeler.Tests
{
    /// <summary>
    /// On an app opened through the IDE's own code (TestApps): the domain model's
    /// own operations with undo and redo, the consistency check, security and languages.
    /// </summary>
    public class ModelTests
    {
        private static IModule Module(TestApps app, string name) =>
            app.Project.GetModules(ModuleTypeFilter.Source).Single(m => m.Name == name);

        [Fact]
        public void EntitiesWithAttributesAnAssociationAndAConstantAreAddedUndoneAndRedoneBesideAnEnumeration()
        {
            using var app = TestApps.Create("Shop", "Sales");
            var module = Module(app, "Sales");
            var domainModel = (DomainModel)module.DomainModel;
            // Undo is on while a document is open in its editor, as the tabbed editor turns it on.
            domainModel.UndoManager.Enabled = true;
            var updater = app.Container.Resolve<IUpdaterFactory>().Create(app.Project);

            // As the domain model editor adds them: one undoable edit of the document, then saved.
            updater.UpdateDocument(domainModel, "add entities", () =>
            {
                var customer = domainModel.AddEntity(domainModel.GetUniqueEntityName("Customer"));
                customer.AddAttribute("Name", new StringAttributeType());
                var order = domainModel.AddEntity(domainModel.GetUniqueEntityName("Customer"));
                order.AddAttribute("Number", new IntegerAttributeType());
                order.AddAssociation(customer);
            });

            Assert.Equal(new[] { "Customer", "Customer1" }, domainModel.Entities.Select(e => e.Name).ToArray());
            Assert.Equal("Customer1_Customer", domainModel.Associations.Single().Name);
            Assert.Equal("Number", domainModel.Entities.Last().Attributes.Single().Name);

            domainModel.UndoManager.Undo();
            Assert.Empty(domainModel.Entities);
            Assert.Empty(domainModel.Associations);

            domainModel.UndoManager.Redo();
            Assert.Equal(2, domainModel.Entities.Count());
            Assert.Single(domainModel.Associations);

            // An enumeration and a constant are documents the module takes, as the explorer adds them.
            var enumeration = new Enumeration(module, "OrderStatus");
            var constant = new Constant(module, "MaxOrders");
            module.AddDocument(enumeration, true, info: new SilentProgressInfo());
            module.AddDocument(constant, true, info: new SilentProgressInfo());

            // As the enumeration form does: the value is made first, then added in the edit.
            var open = new EnumerationValue(enumeration, "Open", "Open", "en_US");
            updater.UpdateDocument(enumeration, "add value", () => enumeration.Values.Add(open));
            constant.UndoManager.Enabled = true;
            updater.UpdateDocument(constant, "edit constant", () => { constant.DataType = DataType.Integer; constant.DefaultValue = "10"; });
            Assert.Equal("Open", enumeration.Values.Single().Name);
            Assert.Equal("10", constant.DefaultValue);

            // The value's form, opened on a caption of two lines and left with OK, keeps its line break.
            updater.UpdateDocument(enumeration, "edit caption", () => open.Caption = "Open\nnow");
            var form = new EnumerationValueForm(open, false, new List<IConditionsContainer>());
            updater.UpdateDocument(enumeration, "edit value", () => form.OnOKPressed());
            Assert.Equal("Open\nnow", open.CaptionText.CurrentText);

            constant.UndoManager.Undo();
            Assert.Equal(DataType.String, constant.DataType);
            Assert.Equal("", constant.DefaultValue);
            constant.UndoManager.Redo();
            Assert.Equal(DataType.Integer, constant.DataType);
            Assert.Equal("10", constant.DefaultValue);

            Assert.Same(enumeration, module.GetDocuments(false, true).OfType<Enumeration>().Single());
            Assert.Same(constant, module.GetDocuments(false, true).OfType<Constant>().Single());
        }

        [Fact]
        public void TheCheckListsADuplicateNameAndAWarningThatASuppressionRuleHides()
        {
            using var app = TestApps.Create("Shop", "Sales");
            var domainModel = (DomainModel)Module(app, "Sales").DomainModel;
            var security = (ProjectSecurity)app.Project.Security;
            var updater = app.Container.Resolve<IUpdaterFactory>().Create(app.Project);

            // Two entities of one name, and security on without the strict page URL check.
            updater.UpdateDocument(domainModel, "add entities", () => { domainModel.AddEntity("Customer"); domainModel.AddEntity("Customer"); });
            updater.UpdateDocument(security, "edit security", () => { security.SecurityLevel = SecurityLevel.CheckEverything; security.StrictPageUrlCheck = false; });

            var problems = app.Container.Resolve<IProjectChecker>().Check(app.Project, CancellationToken.None).GetAllProblems().ToList();
            var duplicate = Assert.Single(problems, p => p.ErrorCode == "CE0065");
            Assert.Equal(ProblemSeverity.Error, duplicate.Severity);
            var warning = Assert.Single(problems, p => p.ErrorCode == "CW0134");

            // A rule for the warning's code in the app's user settings, which the problems pane reads
            // through the suppression checker; errors are never suppressed.
            var rules = app.Container.Resolve<IProjectUserSettingsManager>().GetPart<SuppressionRules>(app.Project);
            rules.SetSuppressions(new[] { new Suppression { ErrorCodeFilter = "CW0134" } });
            var suppressionChecker = app.Container.Resolve<ISuppressionCheckerFactory>().Create(rules);
            Assert.True(suppressionChecker.IsSuppressed(warning));
            Assert.False(suppressionChecker.IsSuppressed(duplicate));
        }

        [Fact]
        public void TheSecurityLevelAndAModuleRoleAreSetAndALanguageIsAddedAndACaptionTranslated()
        {
            using var app = TestApps.Create("Shop", "Sales");
            var module = Module(app, "Sales");
            var security = (ProjectSecurity)app.Project.Security;
            var settings = app.Project.Settings;
            var updater = app.Container.Resolve<IUpdaterFactory>().Create(app.Project);

            updater.UpdateDocument(security, "edit security", () => security.SecurityLevel = SecurityLevel.CheckFormsAndMicroflows);
            // As the module roles part of the module security form adds one.
            var moduleSecurity = module.ModuleSecurity;
            updater.UpdateDocument(moduleSecurity, "add module role", () => moduleSecurity.AddModuleRole(new ModuleRole(moduleSecurity, "Clerk", "")));
            Assert.Equal(SecurityLevel.CheckFormsAndMicroflows, app.Project.Security.SecurityLevel);
            Assert.Equal("Clerk", moduleSecurity.ModuleRoles.Single().Name);

            // A language, then a caption of an enumeration value in it.
            updater.UpdateDocument(settings, "add language", () => settings.LanguageSettings.Languages.Add(new Language(settings.LanguageSettings, "nl_NL", "Dutch, Netherlands")));
            Assert.Equal(new[] { "en_US", "nl_NL" }, settings.LanguageSettings.GetLanguageCodes().ToArray());

            var enumeration = new Enumeration(module, "OrderStatus");
            module.AddDocument(enumeration, true, info: new SilentProgressInfo());
            updater.UpdateDocument(enumeration, "add value", () => enumeration.Values.Add(new EnumerationValue(enumeration, "Open", "Open", "en_US")));
            var caption = enumeration.Values.Single().CaptionText;
            updater.UpdateDocument(enumeration, "translate", () => caption.Set("nl_NL", "Geopend"));
            Assert.Equal("Geopend", caption.Get("nl_NL"));
            Assert.Equal("Open", caption.Get("en_US"));
        }

        // The app settings dialog's Languages tab (076's LanguagesUIPart, from the container's settings UI part providers):
        // the language picked in its default language box becomes the app's default.
        [Fact]
        public void TheSettingsLanguagesTabSetsTheAppsDefaultLanguage()
        {
            using var app = TestApps.Create("Shop", "Sales");
            var settings = app.Project.Settings;
            app.Container.Resolve<IUpdaterFactory>().Create(app.Project).UpdateDocument(settings, "add language",
                () => settings.LanguageSettings.Languages.Add(new Language(settings.LanguageSettings, "nl_NL", "Dutch, Netherlands")));

            var tabs = new Tabs();
            var part = app.Container.Resolve<IEnumerable<IProjectSettingsUIPartProvider>>().Select(provider => provider.CreateUIPart(settings))
                .Single(p => { tabs.Names.Clear(); p?.CollectTabs(tabs); return tabs.Names.Contains("Languages"); });
            UIFramework.IGroup group = new UIFramework.GroupBoxSpec("Languages");
            part.CollectControls("Languages", group);
            group.Elements.OfType<UIFramework.PropertySpec<Language>>().Single().Setter(settings.LanguageSettings.FindLanguageByCode("nl_NL"));

            Assert.Equal("nl_NL", settings.LanguageSettings.DefaultLanguageCode);
            Assert.True(part.BeforeCommit());
        }

        // The app settings dialog's Runtime tab (073's RuntimeUIPart): its default time zone box lists "(none)" and then the time
        // zones (Settings/TimeZones, from its time zone list); the zone picked becomes the app's default, read back as its entry.
        [Fact]
        public void TheSettingsRuntimeTabListsTheTimeZonesAndSetsTheAppsDefaultTimeZone()
        {
            using var app = TestApps.Create("Shop", "Sales");
            var settings = app.Project.Settings;
            var tabs = new Tabs();
            var part = app.Container.Resolve<IEnumerable<IProjectSettingsUIPartProvider>>().Select(provider => provider.CreateUIPart(settings))
                .Single(p => { tabs.Names.Clear(); p?.CollectTabs(tabs); return tabs.Names.Contains("Runtime"); });
            UIFramework.IGroup group = new UIFramework.GroupBoxSpec("Runtime");
            part.CollectControls("Runtime", group);
            var box = group.Elements.OfType<UIFramework.ChoicePropertySpec<MxTimeZone>>().First();
            Assert.Equal("(none)", box.AllowedValues.First().Description);
            Assert.True(box.AllowedValues.Count() > 300);

            box.Setter(box.AllowedValues.Single(zone => zone.Code == "Asia/Kolkata"));
            Assert.Equal("Asia/Kolkata", settings.RuntimeSettings.DefaultTimeZoneCode);
            Assert.Equal("(GMT+05:30) Kolkata", box.GetCaption(box.Getter()));
        }

        // What a deployment's build steps rest on (073 ProjectStructureManager): the deployment's shallow clone of the app shares its
        // units; under the clone's override ReplaceUnit puts a unit's copy in the clone's container alone, where the clone finds it
        // in its container, while the app keeps its unit where it was; outside an override it refuses.
        [Fact]
        public void ReplaceUnitPutsACopyInTheAppsShallowCloneAloneAndRefusesOutsideItsOverride()
        {
            using var app = TestApps.Create("Clone", "Sales");
            var module = (Module)Module(app, "Sales");
            var status = new Enumeration(module, "Status");
            module.AddDocument(status, true, info: new SilentProgressInfo());

            app.Container.Resolve<ProtectedModules.IProtectedModulesUnlocker>().Do(true, () =>
            {
                var clone = ProjectStructureManager.ShallowCloneProject(app.Project);
                Assert.Throws<System.InvalidOperationException>(() => ProjectStructureManager.ReplaceUnit(module, status, status));
                ProjectStructureManager.DoWithOverride(clone, () =>
                {
                    var moduleCopy = ProjectStructureManager.MakeShallowClone(module, clone, typeof(Storage.IStorageObject));
                    ProjectStructureManager.ReplaceUnit(clone, module, moduleCopy);
                    var copy = Storage.StorageUtil.MakeClone(status, moduleCopy, typeof(Storage.IStorageObject));
                    ProjectStructureManager.ReplaceUnit(moduleCopy, status, copy);
                    Assert.Same(copy, clone.GetModules(ModuleTypeFilter.Source).Single().GetDocuments().Single());
                    Assert.Same(moduleCopy, copy.Container);
                });
            });

            Assert.Same(status, Module(app, "Sales").GetDocuments().Single());
            Assert.Same(module, status.Container);
        }

        // A model change made through DoInTransaction inside another DoInTransaction, as the service's interface allows: the
        // inner call joins the running transaction, and the outer one's commit keeps the folder in the app and its file.
        [Fact]
        public void ADoInTransactionInsideAnotherJoinsItAndTheOuterCommitKeepsTheChange()
        {
            using var app = TestApps.Create(TestApps.Core, "Nested", "Sales");
            var module = (Module)Module(app, "Sales");
            var transactions = app.Container.Resolve<TransactionService.IModelTransactionService>();
            var folder = new Folder(module, "Orders");

            transactions.DoInTransaction(app.Project, "outer", () =>
                transactions.DoInTransaction(app.Project, "inner", () => module.AddFolderInTransaction(folder)));

            Assert.Same(folder, ((IFolder)module).Folders.Single());
            Assert.True(app.Container.Resolve<Storage.IDatabaseManager>().Do(app.Project.FilePath, db => db.UnitExists(folder)));
        }

        private sealed class Tabs : ITabCollection
        {
            public List<string> Names { get; } = new List<string>();
            public void AddTab(string name, double weight) => Names.Add(name);
        }
    }
}
