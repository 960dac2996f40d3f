/*
 * Tests the data importer's message commands and helpers. Send builds the JSON request the web
 * page posts, lets the deserialized command choose its executor, runs it with positional arguments
 * and decodes the reply. The validation tests use a template whose module already holds an entity
 * named Order. The remaining tests cover the executor for every command code, URL opening, the
 * runtime module version check and the document name rule.
 */
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Text.Json.Serialization;
using Moq;
using Xunit;
using Zenranix.DataImporter.Implementations.CommandExecutors;
using Zenranix.DataImporter.Implementations.Constants;
using Zenranix.DataImporter.Implementations.DTO;
using Zenranix.DataImporter.Implementations.PostMessageProcessor;
using Zenranix.DataImporter.Implementations.Utils;
using Zenranix.DataImporter.Implementations.Validations;
using Zenranix.StudioPro.ExtensionsAPI.Model;
using Zenranix.StudioPro.ExtensionsAPI.Model.DomainModels;
using Zenranix.StudioPro.ExtensionsAPI.Model.ExcelDataImporter;
using Zenranix.StudioPro.ExtensionsAPI.Model.Projects;

namespace Zenranix.DataImporter.Implementations.Tests;

public class DataImporterTests
{
    /// <summary>
    /// The enum converter lets the command code be given as the enum member's name.
    /// </summary>
    private static readonly JsonSerializerOptions Options = new() { Converters = { new JsonStringEnumConverter() } };

    /// <summary>
    /// A template in a module whose domain model already holds the entity "Order".
    /// </summary>
    private static ITemplate TemplateInModuleWithOrder()
    {
        var order = new Mock<IEntity>();
        order.Setup(e => e.Name).Returns("Order");
        var domainModel = new Mock<IDomainModel>();
        domainModel.Setup(d => d.GetEntities()).Returns(new List<IEntity> { order.Object });
        var module = new Mock<IModule>();
        module.Setup(m => m.DomainModel).Returns(domainModel.Object);
        var template = new Mock<ITemplate>();
        template.Setup(t => t.Container).Returns(module.Object);
        return template.Object;
    }

    /// <summary>
    /// Sends a command the way the web page does and returns the reply.
    /// </summary>
    private static PostMessageCommandResponse Send(string code, object message, params object[] args)
    {
        // The message is JSON text nested inside JSON. A string is passed unchanged, so malformed
        // text reaches the executor as it is, while any other object is serialized first.
        var data = new JsonObject
        {
            ["command"] = new JsonObject { ["code"] = code, ["message"] = message as string ?? JsonSerializer.Serialize(message) }
        };
        // The command builds its executor from the code and message. Execute receives the
        // arguments in order, here the target template and then null.
        var command = JsonSerializer.Deserialize<PostMessageCommandRequest>(data, Options).Command;
        return JsonSerializer.Deserialize<PostMessageCommandResponse>(command.Executor.Execute(args));
    }

    /// <summary>
    /// Builds one CSV entity mapping. Each attribute name doubles as its column's original name,
    /// and every column is typed String.
    /// </summary>
    private static TemplateDto Definition(string entityName, params string[] attributeNames) => new()
    {
        FileType = Enums.FileTypeSupported.CSV,
        EntityMetaData =
        {
            new EntityMappingDto
            {
                EntityName = entityName,
                ColumnMetadata = attributeNames.Select(name => new ColumnMetadataDto { OriginalName = name, AttributeName = name, DataType = "String" }).ToList()
            }
        }
    };

    [Fact]
    public void EntityDefinitionIsValidatedAndABadOneRefused()
    {
        var template = TemplateInModuleWithOrder();

        // Customer is not in the module, so the definition is accepted.
        var accepted = Send("EntityValidate", Definition("Customer", "Name", "Age"), template, null);
        Assert.True(accepted.IsSuccess);

        // "order" clashes with the existing "Order" despite the different case. The reply returns
        // the definition with IsDuplicate set on that entity.
        var refused = Send("EntityValidate", Definition("order", "Number"), template, null);
        Assert.False(refused.IsSuccess);
        Assert.Equal(MxExceptionConstants.EX_MESSAGE_002, refused.Message);
        Assert.True(JsonSerializer.Deserialize<TemplateDto>(refused.Data).EntityMetaData[0].IsDuplicate);
    }

    /// <summary>
    /// Cases: an entity name starting with a digit, no columns, an attribute name with a space, and
    /// two attribute names that differ only in case. Each gives its own message.
    /// </summary>
    [Theory]
    [InlineData("1Customer", new[] { "Name" }, MxExceptionConstants.EX_MESSAGE_007)]
    [InlineData("Customer", new string[0], MxExceptionConstants.EX_MESSAGE_026)]
    [InlineData("Customer", new[] { "First name" }, MxExceptionConstants.EX_MESSAGE_024)]
    [InlineData("Customer", new[] { "Name", "NAME" }, MxExceptionConstants.EX_MESSAGE_025)]
    public void DefinitionsBreakingANameRuleAreRefused(string entityName, string[] attributeNames, string expectedMessage)
    {
        var response = Send("EntityValidate", Definition(entityName, attributeNames), TemplateInModuleWithOrder(), null);

        Assert.False(response.IsSuccess);
        Assert.Equal(expectedMessage, response.Message);
    }

    [Fact]
    public void UnreadableDefinitionsAndWrongTargetsGiveAFailedReply()
    {
        // A definition with no entity mapping gives one message, and a target that is not a
        // template gives another.
        Assert.Equal(MxExceptionConstants.EX_MESSAGE_009, Send("EntityValidate", new TemplateDto(), TemplateInModuleWithOrder(), null).Message);
        Assert.Equal(MxExceptionConstants.EX_MESSAGE_012, Send("EntityValidate", Definition("Customer", "Name"), new object(), null).Message);
        // Text that is not JSON gives a failed reply rather than an exception.
        Assert.False(Send("EntityValidate", "{not json", TemplateInModuleWithOrder(), null).IsSuccess);
    }

    [Fact]
    public void EveryCommandCodeNamesAnExecutorBuiltFromTheMessage()
    {
        // Enum.GetValues covers every member, so a new code without an executor fails here.
        foreach (CommandCode code in Enum.GetValues(typeof(CommandCode)))
        {
            Assert.NotNull(new PostMessageCommand { Code = code, Message = "{}" }.Executor);
        }
    }

    /// <summary>
    /// A file scheme, a javascript scheme, a relative path and an empty string are all refused with
    /// the same message.
    /// </summary>
    [Theory]
    [InlineData("file:///etc/passwd")]
    [InlineData("javascript:alert(1)")]
    [InlineData("docs/page.html")]
    [InlineData("")]
    public void OnlyWebAddressesAreOpened(string url)
    {
        // The task's Result is read synchronously.
        var response = JsonSerializer.Deserialize<PostMessageCommandResponse>(OpenUrl.OpenUrlInSystemDefaultBrowser(url).Result);

        Assert.False(response.IsSuccess);
        Assert.Equal(MxExceptionConstants.EX_MESSAGE_033, response.Message);
    }

    [Fact]
    public void RuntimeModuleVersionsCompareByNumberAndNeedThreeParts()
    {
        // 1.3.9 is below, 1.4.0 is equal and 1.10.0 is above, so the parts compare as numbers (10
        // > 4) rather than as text.
        Assert.True(CommonUtils.CheckRuntimeModuleCompatibility("1.3.9") < 0);
        Assert.Equal(0, CommonUtils.CheckRuntimeModuleCompatibility("1.4.0"));
        Assert.True(CommonUtils.CheckRuntimeModuleCompatibility("1.10.0") > 0);
        // A version with only two parts throws rather than being padded.
        Assert.Throws<ArgumentException>(() => CommonUtils.ParseVersion("1.4"));
    }

    /// <summary>
    /// An underscore start is allowed and a digit start is not. The space and the non-ASCII ä are
    /// refused, so only ASCII letters count. A lone space is also invalid.
    /// </summary>
    [Theory]
    [InlineData("_a1", true)]
    [InlineData("Customer2", true)]
    [InlineData("2Customer", false)]
    [InlineData("Cust omer", false)]
    [InlineData("Kunde_ä", false)]
    [InlineData(" ", false)]
    public void NamesStartWithALetterOrUnderscoreAndHoldOnlyWordCharacters(string name, bool valid)
    {
        Assert.Equal(valid, DocumentNameValidation.ContainsOnlyLettersDigitsAndUnderscores(name));
    }
}
