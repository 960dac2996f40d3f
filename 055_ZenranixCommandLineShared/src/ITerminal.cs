/*
 * Abstracts console output so callers can write text, exceptions and blank lines to stdout or
 * stderr.
 */
namespace Zenranix.CommandLine.Shared;

public interface ITerminal
{
    void Write(string line, StdStream stream = StdStream.Output);
    void WriteLine(string line, StdStream stream = StdStream.Output);
    void WriteLine(Exception exception, StdStream stream = StdStream.Output);
    void WriteEmptyLine();
}

public enum StdStream
{
    /// <summary>
    /// Because it is zero, Output is the value of default(StdStream).
    /// </summary>
    Output = 0,

    Error
}
