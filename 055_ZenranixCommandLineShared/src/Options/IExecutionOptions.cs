namespace Zenranix.CommandLine.Shared.Options;

/// <summary>
/// The options interface.
/// This interface is used for internal options which may be used internal or passed from Command line
/// </summary>
public interface IExecutionOptions
{
    /// <summary>
    /// Parses the specified args.
    /// </summary>
    /// <param name="extraArgs">
    /// <c>IList&lt;string&gt;</c> containing all unmatched items.
    /// </param>
    void Check(IList<string> extraArgs);
}
