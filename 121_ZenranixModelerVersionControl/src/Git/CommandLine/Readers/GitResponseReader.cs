/*
 * Base for readers that collect a git command's output line by line and then parse it into a typed
 * result. Handle receives the lines and appends them under a lock. Afterwards, Read stores the
 * working directory and calls the subclass's GetResult, turning any exception into an error Result
 * so that none escapes.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Zenranix.Common;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.VersionControl.Git.CommandLine.Readers
{
    internal abstract class GitResponseReader<T> : IResponseReader<T>, IResponseReader
    {
        private readonly StringBuilder input = new StringBuilder();
        
        public virtual string GetOutputLayoutExtraArguments()
        {
            return string.Empty;
        }
        
        protected string? WorkingDirectory { get; private set; }

        protected string GetResponse() => input.ToString().Replace("\r", string.Empty);

        protected IEnumerable<string> GetResponseLines(bool skipEmptyLines = false)
        {
            // Each piece gets its "\n" back, the last one included, so "a\nb\n" gives "a\n", "b\n"
            // and "\n"; skipEmptyLines drops that final "\n".
            return GetResponse().Split('\n').Select(s=>s+"\n").Where(s => !skipEmptyLines || !string.IsNullOrWhiteSpace(s));
            }

        public Result<T, GitCommandLineClientError> Read(string workingDirectory, int exitCode)
        {
            WorkingDirectory = workingDirectory;
            try
            {
                return NewResult.Ok<T>(GetResult(exitCode));
            }
            catch (GitReaderException e)
            {
                // A GitReaderException built with a client error, such as the merge fast-forward
                // error, keeps that error; any other exception is wrapped in a new one.
                return NewResult.Error<GitCommandLineClientError>(e.Error ?? new GitCommandLineClientError(e));
            }
            catch (System.Exception e)
            {
                return NewResult.Error<GitCommandLineClientError>(new GitCommandLineClientError(e));
            }
        }

        protected abstract T GetResult(int exitCode);
        
        private object syncObj = new object();

        protected virtual bool ShouldAppendLine(string line)
        {
            return true;
        }

        public void Handle(string line, bool addNewLine = true)
        {
            // This filter runs before the null check, so an override can receive null.
            if(!ShouldAppendLine(line))
            {
                return;
            }

            if (line == null)
            {
                return;
            }

            lock (syncObj)
            {
                // A line that would bring the buffer to its maximum capacity is dropped instead of
                // appended.
                if (input.Length + line.Length >= input.MaxCapacity)
                {
                    return;
                }

                if (addNewLine)
                {
                    input.AppendLine(line);
                }
                else
                {
                    input.Append(line);
                }
            }
        }
    }
}
