/*
 * Checks the contract parser by appending each YAML snippet to a fixed header and reading back the
 * events the parser returns. Events is the one entry point for every channel test, so the header
 * must stay a valid contract start for all of them. The tests cover how publish and subscribe
 * operations of one unprefixed message name combine, how oneOf lists and $ref references resolve,
 * and what missing channels or a dangling reference do. They also cover how a property's type,
 * format and enum values choose an attribute type model.
 */
using Xunit;
using Zenranix.BusinessEvents.ZenranixBuildExtension.ContractParsing;
using Zenranix.BusinessEvents.ZenranixBuildExtension.ContractParsing.AttributeTypeModels;

namespace Zenranix.BusinessEvents.Tests;

/// <summary>053's contract parser: how channels, messages and properties become events and attribute types.</summary>
public class ParserTests
{
    /// <summary>
    /// Snippets are appended straight after this text, so each one must start at column zero with a
    /// top-level key such as channels or components.
    /// </summary>
    private const string Head = "asyncapi: 2.2.0\ninfo:\n  title: S\n  version: '1'\n  x-zenranix-generated: true\n";

    private static List<EventDefinitionModel> Events(string yaml) => new Parser().GetDefinitionModelFromAsyncApiContract(Head + yaml).Events;

    [Fact]
    public void SubscribeAndPublishOfOneUnprefixedNameMergeIntoTheSubscribeEvent()
    {
        // Channels are listed as b, c, a, and all three messages share the unprefixed name Order.
        var events = Events(@"channels:
  b:
    publish:
      message: { name: b.Order, payload: { type: object, properties: {} } }
  c:
    publish:
      message: { name: c.Order, payload: { type: object, properties: {} } }
  a:
    subscribe:
      message: { name: a.Order, payload: { type: object, properties: {} } }
");
        // Expected result: b's publish folds into a's subscribe event, which keeps a's name and
        // channel and can both publish and subscribe. c's publish of the same name stays a
        // separate publish-only event. The merged event is listed first.
        Assert.Equal(new[] { ("a.Order", "a", true, true), ("c.Order", "c", true, false) },
            events.Select(e => (e.EventName, e.Channel, e.CanPublish, e.CanSubscribe)));
    }

    [Fact]
    public void OneOfMessagesEachBecomeAnEventAndReferencesResolveAgainstTheContract()
    {
        // First's name loses its dotted prefix x.y and becomes First, while Second has no prefix
        // and stays as it is. First's payload is itself a $ref into schemas, so resolution follows
        // two levels: message, then schema.
        var events = Events(@"channels:
  a:
    subscribe:
      message:
        oneOf:
          - $ref: '#/components/messages/First'
          - $ref: '#/components/messages/Second'
components:
  messages:
    First: { name: x.y.First, payload: { $ref: '#/components/schemas/P' } }
    Second: { name: Second, payload: { type: object, properties: { X: { type: boolean } } } }
  schemas:
    P: { type: object, properties: { N: { type: number } } }
");
        Assert.Equal(new[] { "First", "Second" }, events.Select(e => e.EventNameWithoutPrefix));
        // A schema property of type number becomes a decimal model, and boolean becomes a boolean
        // model.
        Assert.IsType<DecimalTypeModel>(events[0].AttributeList.Single().Type);
        Assert.IsType<BooleanTypeModel>(events[1].AttributeList.Single().Type);
    }

    [Fact]
    public void MissingChannelsGiveNoEventsAndADanglingReferenceNamesItsPath()
    {
        // With only the header, there is no channels key, and the parser returns an empty list
        // rather than throwing.
        Assert.Empty(Events(""));

        // The contract has no components section at all, so the error quotes the whole reference
        // and names messages as the first segment not found.
        var error = Assert.Throws<InvalidOperationException>(() => Events("channels:\n  a:\n    publish:\n      message: { $ref: '#/components/messages/Gone' }\n"));
        Assert.Equal("Path in ref not found [#/components/messages/Gone] 'messages' doesn't exist", error.Message);
    }

    [Fact]
    public void PropertyTypesMapToAttributeTypeModels()
    {
        // The format and enum values are checked before the type falls back to its default model.
        AttributeTypeModel Map(string type, string format = null, List<string> values = null) =>
            AttributeParsing.CreateAttributeTypeModel(new PropertyModel(type, null) { Format = format, Enum = values });

        Assert.IsType<DateTimeTypeModel>(Map("string", "date-time"));
        Assert.IsType<BinaryTypeModel>(Map("string", "binary"));
        // A one-value enum gives an enumeration, but an empty list gives a plain string, so an
        // empty enum counts as no enum.
        Assert.IsType<EnumerationTypeModel>(Map("string", null, ["A"]));
        Assert.IsType<StringTypeModel>(Map("string", null, []));
        Assert.IsType<IntegerTypeModel>(Map("integer", "int32"));
        Assert.IsType<LongTypeModel>(Map("integer", "int64"));
        // An integer without a format gets the same model as int32.
        Assert.IsType<IntegerTypeModel>(Map("integer"));
        var unsupported = Map("array");
        // An unsupported type still gets a model, using the raw type name as its display name and
        // the support flag set to false.
        Assert.Equal(("array", false), (unsupported.DisplayName, unsupported.IsSupportedForBusinessEvents));
    }
}
