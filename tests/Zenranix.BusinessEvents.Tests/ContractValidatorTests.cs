/*
 * A contract generated by Export from a two-event DefinitionModel must pass the validator and read
 * back with the same names, channels and directions. After that, the sample contract is edited one
 * line at a time and must draw errors, while its unedited text draws none.
 */
using Xunit;
using Zenranix.BusinessEvents.SyviNor.AsyncApiContract;
using Zenranix.BusinessEvents.ZenranixBuildExtension.ContractParsing;
using Zenranix.BusinessEvents.ZenranixBuildExtension.OperationAbstraction;

namespace Zenranix.BusinessEvents.Tests;

/// <summary>054's contract validator: the AsyncAPI 2.2.0 schema it ships, checked against contracts.</summary>
public class ContractValidatorTests
{
    /// <summary>
    /// Built once with a null first argument, as in ContractImportTests.NewReader, and shared by
    /// every test.
    /// </summary>
    private static readonly ContractValidator Validator = new(null, new Parser());

    private static AsyncApiModel Read(string yaml) => new Parser().ParseAsyncApiModelFromYaml(yaml);

    [Fact]
    public void ExportedContractPassesValidationAndReadsBackTheSameEvents()
    {
        var definition = new DefinitionModel
        {
            ServiceName = "Order Service",
            Events =
            [
                new("shop.OrderPlaced", "OrderPlaced", [new("OrderId", new PropertyModel("integer", "id") { Format = "int64" })], "orders.placed", "s", "d", OperationAction.Subscribe),
                new("shop.OrderShipped", "OrderShipped", [new("Status", new PropertyModel("string", null) { Enum = ["Open", "Done"] })], "orders.shipped", null, null, OperationAction.Publish),
            ]
        };
        var export = new Export(null);
        var model = export.GenerateAsyncApiModel(definition);

        Assert.Empty(Validator.ValidateContract(model));

        // ParseContractAndValidate throws on violations, so reaching the comparison means the
        // serialized YAML also passed validation a second time. The expected tuples show Subscribe
        // mapping to CanSubscribe true and Publish to CanPublish true.
        var readBack = ContractImportTests.NewReader().ParseContractAndValidate(export.SerializeAsyncApiModelToYaml(model));
        Assert.Equal(new[] { ("shop.OrderPlaced", "orders.placed", true, false, "OrderId"), ("shop.OrderShipped", "orders.shipped", false, true, "Status") },
            readBack.Events.Select(e => (e.EventName, e.Channel, e.CanSubscribe, e.CanPublish, e.AttributeList.Single().Name)));
    }

    /// <summary>
    /// Each replacement keeps the original indentation, so the added or changed key lands in the
    /// same YAML mapping as the line it replaces.
    /// </summary>
    [Theory]
    [InlineData("          format: int64", "          format: int64\n          maxLength: -1")] // a payload schema breaking the JSON Schema meta-schema
    [InlineData("          type: string\n          format: date-time", "          type: text")] // a type JSON Schema does not have
    [InlineData("      name: shop.OrderShipped", "      name: shop.OrderShipped\n      oneOf: [ { $ref: '#/components/messages/OrderPlaced' } ]")] // a message listing oneOf beside its own fields
    public void ContractOutsideTheSchemaGivesErrors(string line, string replacement)
    {
        var contract = File.ReadAllText(ContractImportTests.ContractPath);
        // Guards against a Replace that finds nothing, so a changed sample file fails here instead
        // of at the NotEmpty check.
        Assert.Contains(line, contract);

        Assert.NotEmpty(Validator.ValidateContract(Read(contract.Replace(line, replacement))));
        // The unedited contract must stay error-free, so the errors above come from the edit
        // alone.
        Assert.Empty(Validator.ValidateContract(Read(contract)));
    }
}
