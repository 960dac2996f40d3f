using Zenranix.Common;
using Zenranix.Modeler.Utility;

namespace Zenranix.CommandLine.Shared.Options;

/// <summary>
/// Parses the comand line arguments.
/// </summary>
/// <typeparam name="T"><c>default(Options)</c> containing the Name of the actual argument;</typeparam>
public interface IOptionsParser<T>
{
    /// <summary>
    ///  Parses the specified args.
    /// </summary>
    /// <param name="args"><c>IList&lt;string&gt;</c> containing all unmatched items.</param>
    /// <returns><c>Option&lt;T&gt;</c> with the specified options;</returns>
    Option<T> Parse(IList<string> args);

    /// <summary>
    /// Outputs the helptext for all options.
    /// </summary>
    void OutputDescription();
}
