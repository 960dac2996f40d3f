/*
 * Both tests build a Reader with NewReader and feed it the OrderService.yaml contract found under
 * Contracts in the test's base directory. The first test asserts that the raw file text comes back
 * unchanged. It then checks the service info, both events with their channels and directions, and
 * the attribute types. The second test edits two lines of that text so validation fails, then
 * inspects the exception message line by line.
 */
using Xunit;
using Zenranix.BusinessEvents.SyviNor.AsyncApiContract;
using Zenranix.BusinessEvents.ZenranixBuildExtension.ContractParsing;
using Zenranix.BusinessEvents.ZenranixBuildExtension.ContractParsing.AttributeTypeModels;

namespace Zenranix.BusinessEvents.Tests;

/// <summary>An AsyncAPI file read into the event definitions, and a contract refused by validation.</summary>
public class ContractImportTests
{
    // The model generator is only used by the service-name check, which needs an app model.
    internal static Reader NewReader() => new(new ContractValidator(null, new Parser()), new Import(), new Parser());

    /// <summary>
    /// ContractValidatorTests reads the same file through this path, so both classes need it
    /// present under the test output's Contracts folder.
    /// </summary>
    internal static string ContractPath => Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Contracts", "OrderService.yaml");

    [Fact]
    public void ContractFileReadIntoEventDefinitionsWithChannelsMessagesAndAttributes()
    {
        Assert.True(NewReader().TryImportContractFromFileAndValidate(ContractPath, out var result));

        Assert.Equal(File.ReadAllText(ContractPath), result.contract);
        var definition = result.definitionModel;
        Assert.Equal(("Order Service", "Orders of the shop", "Order events"), (definition.ServiceName, definition.Description, definition.Summary));

        Assert.Equal(2, definition.Events.Count);
        var placed = definition.Events[0];
        // EventNameWithoutPrefix drops the "shop." part: "shop.OrderPlaced" gives "OrderPlaced".
        Assert.Equal(("shop.OrderPlaced", "OrderPlaced", "orders.placed", "An order was placed"), (placed.EventName, placed.EventNameWithoutPrefix, placed.Channel, placed.Summary));
        Assert.True(placed.CanSubscribe);
        Assert.False(placed.CanPublish);
        Assert.Equal(new[] { "OrderId", "PlacedAt", "Status" }, placed.AttributeList.Select(a => a.Name));
        Assert.IsType<LongTypeModel>(placed.AttributeList[0].Type);
        Assert.IsType<DateTimeTypeModel>(placed.AttributeList[1].Type);
        // Assert.IsType returns the value cast to EnumerationTypeModel, which is how EnumValues is
        // reached in the same expression.
        Assert.Equal(new[] { "Open", "Paid" }, Assert.IsType<EnumerationTypeModel>(placed.AttributeList[2].Type).EnumValues);

        var shipped = definition.Events[1];
        Assert.Equal(("shop.OrderShipped", "orders.shipped"), (shipped.EventName, shipped.Channel));
        Assert.True(shipped.CanPublish);
        Assert.False(shipped.CanSubscribe);
        var carrier = Assert.IsType<StringTypeModel>(Assert.Single(shipped.AttributeList).Type);
        Assert.Equal((200, "Who delivers"), (carrier.MaxLength, carrier.Description));
    }

    [Fact]
    public void ContractFailingValidationReportedAsReaderErrorWithEachViolation()
    {
        // Each Replace is a no-op when its text is missing. The second one only matches an info
        // version line indented by two spaces and ended by "\n", so a copy of the file with CRLF
        // endings would keep that line, and the message would have fewer lines than expected.
        var contract = File.ReadAllText(ContractPath).Replace("asyncapi: 2.2.0", "asyncapi: 2.0.0").Replace("  version: 1.0.0\n", "");

        var error = Assert.Throws<Reader.AsyncApiReaderException>(() => NewReader().ParseContractAndValidate(contract));

        var lines = error.Message.Split(new[] { Environment.NewLine }, StringSplitOptions.None);
        // The heading names the schema version checked against, 2.2.0, not the 2.0.0 now written
        // in the contract.
        Assert.Equal("Error(s) while validating AsyncApi 2.2.0 contract:", lines[0]);
        Assert.Equal("", lines[1]);
        Assert.Contains(lines, l => l.Contains("asyncapi"));
        Assert.Contains(lines, l => l.Contains("version"));
        Assert.Equal(5, lines.Length); // heading, blank line, two violations, and the last line's end
    }
}
