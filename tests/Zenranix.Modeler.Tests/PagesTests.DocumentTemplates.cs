/*
 * Checks that a document template holding a data grid, bound to an entity with one column bound to
 * an attribute, survives reopening the project, and that checking the reopened template reports
 * exactly one error, located on the unbound column. Every model change goes through the updater as
 * a named document update, and all assertions run against the reopened project.
 */
using System.Drawing;
using System.Linq;
using Xunit;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DocumentTemplates.Documents;
using Zenranix.Modeler.DocumentTemplates.Documents.Widgets.Grids;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.DomainModels.Paths;
using Zenranix.Modeler.Operations;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility.Progress;

namespace Zenranix.Modeler.Tests
{
    public partial class PagesTests
    {
        [Fact]
        public void ADocumentTemplateWithADataGridIsStoredAndReadBackAndItsCheckReportsAColumnWithoutAttribute()
        {
            using var app = TestApps.Create("Shop", "Sales");
            var module = app.Project.GetModules(ModuleTypeFilter.Source).Single();
            var domainModel = (DomainModel)module.DomainModel;
            var updater = app.Container.Resolve<IUpdaterFactory>().Create(app.Project);
            // Starts as null and is set inside the update lambda, so it is only usable after
            // UpdateDocument has run that lambda.
            Entity customer = null;
            updater.UpdateDocument(domainModel, "add entity", () => (customer = domainModel.AddEntity("Customer")).AddAttribute("Name", new StringAttributeType()));

            // As the template editor's toolbox places a data grid (two columns), then the grid is
            // connected to the entity and its first column to an attribute; the second stays unbound.
            var template = new DocumentTemplate(module, "CustomerList");
            module.AddDocument(template, true, info: new SilentProgressInfo());
            updater.UpdateDocument(template, "add grid", () =>
            {
                var grid = (MxDataGrid)template.CreateWidgetInstance(typeof(MxDataGrid), null, false);
                template.InsertTopLevel(grid, Point.Empty);
                // The name is taken only after insertion, and the read-back check below expects it
                // to come out as "grid1".
                grid.Name = grid.GetUniqueName();
                grid.EntityPath = new RootEntityPath(customer.Identifier);
                grid.Columns[0].AttributePath = new AttributePath(new AttributeIdentifier(customer.Identifier, "Name"));
            });

            var filePath = app.Project.FilePath;
            // Detaches the in-memory project so the assertions below see only what TestApps.Open
            // reads back from filePath.
            app.ProjectManager.Project = null;
            var reopened = TestApps.Open(app.Container, filePath);
            var readBack = reopened.GetModules(ModuleTypeFilter.Source).Single().GetDocuments<DocumentTemplate>(false).Single(t => t.Name == "CustomerList");
            var readGrid = Assert.IsType<MxDataGrid>(readBack.GetAllWidgets().Single());
            Assert.Equal("grid1", readGrid.Name);
            Assert.Equal("Customer", readGrid.EntityPath.EndPointId.Name);
            Assert.Equal("Name", readGrid.Columns[0].AttributePath.AttributeId.Name);
            // A column that was never bound reads back with a null path rather than an empty one.
            Assert.Null(readGrid.Columns[1].AttributePath);

            var problems = new Problems(null);
            readBack.Check(problems);
            // Assert.Single fails unless exactly one error exists, so the bound first column and
            // the grid itself must raise none.
            var error = Assert.Single(problems.GetAllProblems(), p => p.Severity == ProblemSeverity.Error);
            Assert.Equal("CE0399", error.ErrorCode);
            // Ties the error to the second column's instance through its DocumentLocation.
            Assert.Same(readGrid.Columns[1], error.Locations.OfType<DocumentLocation>().Single().Object);
        }
    }
}
