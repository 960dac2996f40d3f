/*
 * Tests the contract reader, starting from the shared contract file of ContractImportTests and
 * using string replacement to make each failing input. Every failure is expected as an
 * AsyncApiReaderException with a fixed message or prefix. The replacements depend on exact text in
 * that file: if its indentation or reference names change, Replace does nothing and the test fails
 * for another reason.
 */
using Xunit;
using Zenranix.BusinessEvents.SyviNor.AsyncApiContract;

namespace Zenranix.BusinessEvents.Tests;

/// <summary>054's reader: which contracts it turns away, and how its failures reach the caller.</summary>
public class ReaderTests
{
    /// <summary>
    /// The file is read again on every access, so each test gets its own unchanged copy.
    /// </summary>
    private static string Contract => File.ReadAllText(ContractImportTests.ContractPath);

    [Fact]
    public void ContractNotGeneratedByTheProductIsRefused()
    {
        // Only the marker line is removed, together with its two-space indent and newline, so the
        // refusal can be due only to that key missing.
        var error = Assert.Throws<Reader.AsyncApiReaderException>(() =>
            ContractImportTests.NewReader().ParseContractAndValidate(Contract.Replace("  x-zenranix-generated: true\n", "")));
        Assert.Equal("This AsyncApi document is not exported from a Zenranix app and therefore not supported.", error.Message);
    }

    [Fact]
    public void BrokenYamlAndDanglingReferencesBecomeReaderErrors()
    {
        var yaml = Assert.Throws<Reader.AsyncApiReaderException>(() => ContractImportTests.NewReader().ParseContractAndValidate("info: [unclosed"));
        // The message is the prefix, then a newline, then the YAML parser's own detail.
        Assert.StartsWith("Invalid YAML" + Environment.NewLine, yaml.Message);

        // The file import reads from disk, so the altered contract goes to a temporary file, and
        // finally deletes it even when an assertion fails.
        var path = Path.GetTempFileName();
        try
        {
            File.WriteAllText(path, Contract.Replace("messages/OrderShipped'", "messages/Gone'"));
            var dangling = Assert.Throws<Reader.AsyncApiReaderException>(() => ContractImportTests.NewReader().TryImportContractFromFileAndValidate(path, out _));
            // The file error prefix has a space before the newline, and the parser's
            // dangling-reference message follows it.
            Assert.StartsWith("Invalid .yml file " + Environment.NewLine + "Path in ref not found", dangling.Message);
        }
        finally
        {
            File.Delete(path);
        }
    }

    [Fact]
    public void NoFileChosenImportsNothing()
    {
        // An empty path returns false without throwing and leaves both parts of the result null.
        Assert.False(ContractImportTests.NewReader().TryImportContractFromFileAndValidate("", out var result));
        Assert.Equal((null, null), result);
    }
}
