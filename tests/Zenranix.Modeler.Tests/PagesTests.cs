/*
 * Three page tests on an app opened through TestApps. The first generates an edit page for a
 * customer entity, saves it, reopens the project to check the stored widgets, and then checks that
 * a text box bound to a missing attribute gets an error of its own. The second checks that a data
 * view whose microflow source names a microflow that was never added yields an error. The third
 * runs the security check of a user role on a file manager and expects a write-access error for
 * uploading but nothing for downloading.
 */
using System.Linq;
using Xunit;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Operations;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.DomainModels.Paths;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Security;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Progress;
using Zenranix.Modeler.WebUI.Forms.Actions;
using Zenranix.Modeler.WebUI.Forms.Documents.Layouts;
using Zenranix.Modeler.WebUI.Forms.Documents.Pages;
using Zenranix.Modeler.WebUI.Forms.PageGeneration;
using Zenranix.Modeler.WebUI.Forms.PageTemplates;
using Zenranix.Modeler.WebUI.Forms.Widgets.AttributeWidgets.TextBoxes;
using Zenranix.Modeler.WebUI.Forms.Widgets.Buttons.ActionButtons;
using Zenranix.Modeler.WebUI.Forms.Widgets.Buttons.CancelButtons;
using Zenranix.Modeler.WebUI.Forms.Widgets.Buttons.SaveButtons;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.DataSources;
using Zenranix.Modeler.WebUI.Export.Security;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.DataViews;
using Zenranix.Modeler.WebUI.Forms.Widgets.FileManagers;
using Zenranix.Modeler.WebUI.Visitors;
using Zenranix.Modeler.WebUI.Forms.Widgets.FormCalls;

namespace Zenranix.Modeler.Tests
{
    /// <summary>
    /// Pages, on an app opened through the IDE's own code (TestApps).
    /// </summary>
    public partial class PagesTests
    {
        [Fact]
        public void AnEditPageIsStoredAndReadBackAndItsCheckReportsATextBoxOfAMissingAttribute()
        {
            using var app = TestApps.Create("Shop", "Sales");
            // A local function, so the same lookup also works on the reopened project, which is a
            // different IProject instance.
            IModule Sales(IProject project) => project.GetModules(ModuleTypeFilter.Source).Single();
            var module = Sales(app.Project);
            var domainModel = (DomainModel)module.DomainModel;
            var customer = domainModel.AddEntity("Customer");
            // The attributes are added as Name, then Email; the read-back assertion expects the
            // text boxes in that same order.
            UndoManager.Do(customer, "add attributes", () => { customer.AddAttribute("Name", new StringAttributeType()); customer.AddAttribute("Email", new StringAttributeType()); });

            // A layout with its main placeholder, and a page on it as the page creator makes one
            // (no template), filled by the edit page generator: a data view, its inputs and a save button.
            var layout = new Layout(module, "Default");
            UndoManager.Do(layout, "placeholder", () => layout.Widget = new Placeholder(layout) { Name = Page.MAIN_PLACEHOLDER_NAME });
            module.AddDocument(layout, true, info: new SilentProgressInfo());
            // The empty Option means no template; the callback fills the new page inside one
            // undoable step before it is added to the module.
            var page = app.Container.Resolve<IPageInstantiator>().InstantiatePage(module, "Customer_NewEdit", layout, new Option<PageTemplateItem>(), "en_US",
                p => UndoManager.Do(p, "generate", () =>
                {
                    var dataView = new DataView(p);
                    p.MainWidget = dataView;
                    EditPageGenerator.DecoratePage(p, customer, "en_US", true);
                    // The data view shows the customer the page is given.
                    ((DataViewSource)dataView.DataSource).SetFormParameter(p.AddParameterFor(customer.Identifier));
                    // A save and a cancel button, whose storage names their obsolete classes share too.
                    dataView.AddFooterWidget(new SaveButton(dataView));
                    dataView.AddFooterWidget(new CancelButton(dataView));
                }));
            module.AddDocument(page, true, info: new SilentProgressInfo());
            // The domain model is saved on its own through IStorageUI, so the entity and its
            // attributes are stored before the file is reopened.
            app.Container.Resolve<IStorageUI>().SaveUnit(app.Project, module.DomainModel, new SilentProgressInfo());

            var filePath = app.Project.FilePath;
            // Clearing the open project makes TestApps.Open read everything back from filePath
            // rather than use the objects in memory.
            app.ProjectManager.Project = null;
            var reopened = TestApps.Open(app.Container, filePath);
            var readBack = Sales(reopened).GetDocuments<Page>(false).Single(p => p.Name == "Customer_NewEdit");
            var dataView = Assert.IsType<DataView>(readBack.MainWidget);
            Assert.Equal("Default", readBack.LayoutCall.Layout.Name);
            var textBoxes = dataView.Widgets.OfType<TextBox>().ToList();
            Assert.Equal(new[] { "Name", "Email" }, textBoxes.Select(t => t.AttributePath.AttributeId.Name));
            // The first footer ActionButton must carry the save-changes action; the exact-type
            // checks below then require one SaveButton and one CancelButton after reading back.
            Assert.IsType<SaveChangesClientAction>(dataView.FooterWidgets.OfType<ActionButton>().First().Action);
            Assert.Single(dataView.FooterWidgets.OfType<SaveButton>());
            Assert.Single(dataView.FooterWidgets.OfType<CancelButton>());

            // The e-mail box bound to an attribute the entity doesn't have: the check reports it there.
            var email = textBoxes.Last();
            // Customer has no Phone attribute, so this path points at nothing; like the other
            // edits it is made inside UndoManager.Do.
            UndoManager.Do(email, "rebind", () => email.AttributePath = new AttributePath(new AttributeIdentifier(customer.Identifier, "Phone")));
            var problems = new Problems(null);
            readBack.Check(problems);
            // (An error at both boxes, such as an empty widget name, is not the one.)
            System.Collections.Generic.List<string> ErrorsAt(TextBox box) => problems.GetAllProblems()
                .Where(p => p.Severity == ProblemSeverity.Error && p.Locations.OfType<DocumentLocation>().Any(l => l.Object == box))
                .Select(p => p.Message.ToString()).ToList();
            // Except drops every error that the Name box also has, so the test passes only if the
            // rebound box has at least one error of its own.
            Assert.NotEmpty(ErrorsAt(email).Except(ErrorsAt(textBoxes.First())));
        }

        [Fact]
        public void APageCheckReportsADataViewWhoseDataSourceMicroflowNoLongerExists()
        {
            using var app = TestApps.Create("Shop", "Sales");
            var module = app.Project.GetModules(ModuleTypeFilter.Source).Single();
            var page = new Page(module, "Customer_View");
            module.AddDocument(page, true, info: new SilentProgressInfo());
            // The data view's microflow was deleted; its source still names it.
            UndoManager.Do(page, "data view", () =>
            {
                var dataView = new DataView(page);
                page.MainWidget = dataView;
                // No GetCustomer microflow is ever added, so the source refers to a microflow that
                // does not exist, and the check names it with its module as 'Sales.GetCustomer'.
                dataView.DataSource = new MicroflowSource(dataView, new MicroflowIdentifier(module.Identifier, "GetCustomer"));
            });
            var problems = new Problems(null);
            page.Check(problems);
            // The message text is compared exactly, so any change in its wording breaks the test.
            Assert.Contains(problems.GetAllProblems(), p => p.Severity == ProblemSeverity.Error && p.Message.ToString() == "The microflow 'Sales.GetCustomer' does not exist.");
        }

        [Fact]
        public void TheSecurityCheckAsksAnUploadingFileManagerForWriteAccessAndADownloadingOneForReadAccess()
        {
            using var app = TestApps.Create("Shop", "Sales");
            var module = app.Project.GetModules(ModuleTypeFilter.Source).Single();
            // A file document entity whose access rule lets the module role Clerk read each member and write none.
            var invoice = ((DomainModel)module.DomainModel).AddEntity("Invoice");
            var clerk = new ModuleRole(module.ModuleSecurity, "Clerk", "");
            // The module role is added through the updater before the access rule and the user
            // role refer to its identifier.
            app.Container.Resolve<IUpdaterFactory>().Create(app.Project).UpdateDocument(module.ModuleSecurity, "add module role", () => module.ModuleSecurity.AddModuleRole(clerk));
            UndoManager.Do(invoice, "access", () =>
            {
                // Making Invoice a specialization of the system file document gives it the
                // Contents attribute that the upload error names.
                invoice.SetGeneralization(SystemModule.FileDocumentId);
                var rule = new AccessRule(invoice) { DefaultMemberAccessRights = MemberAccessRights.ReadOnly };
                rule.AddModuleRoleId(clerk.Identifier);
                invoice.AddAccessRule(rule);
                // Runs last, once the rule has its role and its default read-only rights and has
                // been added to the entity.
                rule.UpdateMemberAccesses();
            });
            // Single assumes that the new app has exactly one user role and throws otherwise.
            var userRole = (UserRole)app.Project.Security.UserRoles.Single();
            UndoManager.Do(invoice, "user role", () => userRole.AddModuleRole(clerk));
            var page = new Page(module, "Invoice_File");
            module.AddDocument(page, true, info: new SilentProgressInfo());
            FileManager fileManager = null;
            UndoManager.Do(page, "data view", () =>
            {
                var dataView = new DataView(page);
                page.MainWidget = dataView;
                dataView.DataSource = new DataViewSource(dataView, new RootEntityPath(invoice.Identifier), page.AddParameterFor(invoice.Identifier));
                dataView.Widgets.Add(fileManager = new FileManager(dataView, true));
            });

            // The role's security check of the page's data view, as the project check reaches it through the page's layout.
            System.Collections.Generic.List<string> Errors(FileManagerType type)
            {
                // Each call sets the type and then collects into a new Problems, so the upload and
                // download results never mix.
                UndoManager.Do(fileManager, "type", () => fileManager.Type = type);
                var problems = new Problems(null);
                // The visitor starts at the page's main widget with a trace that already holds the
                // page, and with no cancellation.
                new SecurityCheckVisitor(userRole, problems, System.Threading.CancellationToken.None).Visit(page.MainWidget, new ObjectVisitor.Trace().With(page));
                return problems.GetAllProblems().Select(p => p.Message.ToString()).ToList();
            }
            // A substring match, so other text in the message does not matter.
            Assert.Contains(Errors(FileManagerType.Upload), e => e.Contains("No write access to attribute 'Contents'"));
            // Downloading needs only read access, which Clerk has for each member, so no problem
            // of any kind may be reported.
            Assert.Empty(Errors(FileManagerType.Download));
        }
    }
}
