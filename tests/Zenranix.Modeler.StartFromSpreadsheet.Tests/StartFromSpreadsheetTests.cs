/*
 * Drives the spreadsheet import against FakeApp. SpreadsheetJsonParser turns the page's JSON into
 * worksheets, column types and associations. DomainModelGenerator then builds entities,
 * attributes, enumerations and associations in one committed transaction, and
 * SpreadsheetJsonCreator writes the response with the ids created. Further tests cover the
 * parser's optional sections, name clashes, SimpleType's type mapping, EntityArranger's grid
 * layout and finding a module to import into. Page generation, navigation and logging are Moq
 * mocks with no behaviour, so overview pages are parsed but not checked.
 */
using System.Text.Json.Nodes;
using Moq;
using Xunit;
using Zenranix.Modeler.StartFromSpreadsheet.Model;
using Zenranix.StudioPro.ExtensionsAPI.Model;
using Zenranix.StudioPro.ExtensionsAPI.Model.DomainModels;
using Zenranix.StudioPro.ExtensionsAPI.Model.Enumerations;
using Zenranix.StudioPro.ExtensionsAPI.Services;

namespace Zenranix.Modeler.StartFromSpreadsheet.Tests;

public class StartFromSpreadsheetTests
{
    /// <summary>
    /// Column types follow the header order of each worksheet's first row: Customer's third column
    /// is an enumeration, and its second value has a null name. Order's Customer column refers to
    /// Customer's Name, giving the one enabled association; the other association is disabled.
    /// </summary>
    private const string Spreadsheet = """
        {
          "workBookData": {
            "Customer": [ { "Name": "Ann", "Age": 40, "Status": "Gold" } ],
            "Order": [ { "Number": 1, "Customer": "Ann" } ]
          },
          "workBookColumnTypes": {
            "Customer": [ { "type": "String" }, { "type": "Integer" },
                          { "type": "Enumeration", "enumerationValues": [ { "caption": "Gold", "name": "Gold" }, { "caption": "Silver", "name": null } ] } ],
            "Order": [ { "type": "Integer" }, { "type": "String" } ]
          },
          "generateOverviewPages": true,
          "associations": [
            { "name": "Order_Customer", "enabled": true,
              "parent": { "workSheetName": "Order", "header": "Customer", "type": "String" },
              "child": { "workSheetName": "Customer", "header": "Name", "type": "String" } },
            { "name": "Unused", "enabled": false,
              "parent": { "workSheetName": "Customer" }, "child": { "workSheetName": "Order" } }
          ]
        }
        """;

    private static DomainModelGenerator Generator(FakeApp app) =>
        new(app.Model.Object, app.Module.Object, Mock.Of<ILogService>(), Mock.Of<IPageGenerationService>(), Mock.Of<INavigationManagerService>());

    [Fact]
    public void SpreadsheetBecomesArrangedEntitiesAttributesAndAssociations()
    {
        var app = new FakeApp();
        var data = new SpreadsheetJsonParser(Spreadsheet).Parse();
        var generator = Generator(app);

        // Everything is created in the module of the FakeApp, through the model's Create calls.
        generator.GenerateDomainModel(data);

        Assert.True(data.GenerateOverviewPages);
        // Entities come in worksheet order and attributes in column order.
        Assert.Equal(new[] { "Customer", "Order" }, app.Entities.Select(e => e.Name));
        var customer = app.Entities[0];
        Assert.Equal(new[] { "Name", "Age", "Status" }, customer.GetAttributes().Select(a => a.Name));
        Assert.IsAssignableFrom<IStringAttributeType>(customer.GetAttributes()[0].Type);
        Assert.IsAssignableFrom<IIntegerAttributeType>(customer.GetAttributes()[1].Type);
        Assert.IsAssignableFrom<IEnumerationAttributeType>(customer.GetAttributes()[2].Type);
        // The Enumeration column becomes one enumeration document, named after its header Status
        // and added to the module.
        var enumeration = Assert.IsAssignableFrom<IEnumeration>(Assert.Single(app.Documents));
        Assert.Equal("Status", enumeration.Name);

        // Only the enabled association is made, from the worksheet holding the reference.
        var association = Assert.Single(app.Associations);
        // The parent is Order, the worksheet holding the Customer reference column, and the child
        // is Customer.
        Assert.Same(app.Entities[1], association.Parent);
        Assert.Same(customer, association.Child);
        Assert.Equal("Order_Customer", association.Association.Name);

        // Arranged side by side from the starting point, one step apart.
        Assert.Equal((20, 20), (customer.Location.X, customer.Location.Y));
        Assert.Equal((220, 20), (app.Entities[1].Location.X, app.Entities[1].Location.Y));
        // All creation happens in a single transaction that is committed once.
        Assert.Equal(1, app.Commits);

        // The response hands the web page the ids of what was created.
        using var stream = new MemoryStream();
        // The generator exposes the ids it created after the run; they are keyed by entity name
        // and by association name.
        var metadata = new SpreadsheetMetadata { ModuleName = "MyFirstModule", EntityIds = generator.CreatedEntityIds, AssociationIds = generator.CreatedAssociationIds };
        new SpreadsheetJsonCreator(data, metadata, Mock.Of<ILogService>()).CreateGenerateDomainModelResponseJson(stream);
        var response = JsonNode.Parse(stream.ToArray())!;
        // Ids are written as GUIDs keyed by worksheet name, with attribute ids under their column
        // name; FakeApp's ids are GUID text, so they compare after a round trip.
        Assert.Equal(customer.Id, response["entityIds"]!["Customer"]!["id"]!.GetValue<Guid>().ToString());
        Assert.Equal(customer.GetAttributes()[1].Id, response["entityIds"]!["Customer"]!["attributeIds"]!["Age"]!.GetValue<Guid>().ToString());
        Assert.Equal(association.Association.Id, response["associationIds"]!["Order_Customer"]!.GetValue<Guid>().ToString());
        // The worksheet rows are echoed back unchanged in the response.
        Assert.Equal("Ann", response["workBookData"]!["Customer"]![0]!["Name"]!.GetValue<string>());
    }

    [Fact]
    public void TakenNamesGetASuffixAndAssociationsFollowTheRenamedWorksheet()
    {
        var app = new FakeApp();
        // An existing Customer at the starting point takes both the name and the first position.
        var existing = app.NewEntity();
        existing.Name = "Customer";
        existing.Location = new Location(20, 20);
        app.Entities.Add(existing);
        var data = new SpreadsheetJsonParser(Spreadsheet).Parse();

        Generator(app).GenerateDomainModel(data);

        // The new worksheet entity gets the suffix _1, and the parsed data is renamed too. So the
        // association that named Customer now names Customer_1 and links to the new entity, not to
        // the existing one.
        Assert.Equal(new[] { "Customer", "Customer_1", "Order" }, app.Entities.Select(e => e.Name));
        Assert.Equal("Customer_1", data.Entities[0].Name);
        Assert.Equal("Customer_1", data.Associations[0].Child.WorkSheetName);
        Assert.Same(app.Entities[1], Assert.Single(app.Associations).Child);
        // The new entity moves off the occupied starting point.
        Assert.Equal((220, 20), (app.Entities[1].Location.X, app.Entities[1].Location.Y));
    }

    [Fact]
    public void ParserReadsOptionalSectionsAndEnumerationValues()
    {
        var data = new SpreadsheetJsonParser("""
            { "workBookData": { "Item": [ { "Kind": "A" } ] },
              "workBookColumnTypes": { "Item": [ { "type": "Enumeration", "enumerationValues": [ { "name": "A" } ] } ] } }
            """).Parse();

        // Neither associations nor generateOverviewPages is present, so they default to empty and
        // false.
        Assert.Empty(data.Associations);
        Assert.False(data.GenerateOverviewPages);
        var type = Assert.IsType<EnumerationType>(Assert.Single(data.Entities[0].Attributes).Type);
        var value = Assert.Single(type.Values);
        // A missing caption reads as an empty string, not null.
        Assert.Equal(("", "A"), (value.Caption, value.Name));
    }

    [Fact]
    public void UnknownSimpleTypeNamesBecomeBooleanAndUniqueNamesCountOn()
    {
        var app = new FakeApp();
        // Order and Order_1 are taken, so the finder starts at _2 and counts on with each name it
        // hands out.
        var finder = new UniqueNamesFinder(new List<string> { "Order", "Order_1" });

        // A type name the mapping does not know, such as Currency, falls back to a boolean
        // attribute type; "Date and Time" maps to date-time.
        Assert.IsAssignableFrom<IBooleanAttributeType>(new SimpleType("Currency").ToZenranixType(app.Model.Object, app.Module.Object, finder));
        Assert.IsAssignableFrom<IDateTimeAttributeType>(new SimpleType("Date and Time").ToZenranixType(app.Model.Object, app.Module.Object, finder));
        Assert.Equal("Order_2", finder.GetUniqueName("Order"));
        Assert.Equal("Order_3", finder.GetUniqueName("Order"));
    }

    [Fact]
    public void ArrangerWrapsAfterFiveColumnsAndClearsTallEntities()
    {
        var app = new FakeApp();
        var arranger = new EntityArranger();
        var entities = new List<IEntity>();
        for (var i = 0; i < 7; i++)
        {
            var entity = app.NewEntity();
            entity.Name = $"E{i}";
            // The first entity is tall: five attributes make it 125 high.
            for (var a = 0; a < (i == 0 ? 5 : 1); a++)
            {
                entity.AddAttribute(app.Model.Object.Create<IAttribute>());
            }
            entities.Add(entity);
            // Each entity is placed right after being added, against every entity so far, itself
            // included.
            arranger.RepositionEntity(entity, entities);
        }

        var locations = entities.Select(e => (e.Location.X, e.Location.Y)).ToList();
        // Columns are 200 apart starting at x 20: 20, 220, 420, 620 and 820, five to a row.
        Assert.Equal(new[] { (20, 20), (220, 20), (420, 20), (620, 20), (820, 20) }, locations.Take(5));
        // The sixth wraps to the next row (125 lower) but touches the tall first entity, so it
        // moves one column right; the seventh follows it.
        Assert.Equal((220, 145), locations[5]);
        Assert.Equal((420, 145), locations[6]);
    }

    [Fact]
    public void AnAppWhoseModulesAllComeFromTheAppStoreHasNoModuleForTheImport()
    {
        var app = new FakeApp();
        // The only module comes from the app store, so GetMyFirstModule finds no module to import
        // into and returns null.
        app.Module.Object.Name = "Charts";
        app.Module.Setup(m => m.FromAppStore).Returns(true);
        // A recursive setup expression, so Moq mocks Root on its own to reach GetModules.
        app.Model.Setup(m => m.Root.GetModules()).Returns(new[] { app.Module.Object });

        Assert.Null(Utils.GetMyFirstModule(app.Model.Object));
    }
}
