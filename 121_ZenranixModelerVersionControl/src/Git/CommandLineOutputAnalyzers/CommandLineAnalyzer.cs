/*
 * Base for analyzers that keep a copy of a command's output. AppendLine skips blank lines and
 * appends the others under a lock, dropping any line that would push the buffer past its maximum
 * capacity. Output returns the text collected so far.
 */
using System.Text;

namespace Zenranix.Modeler.VersionControl.Git.CommandLineOutputAnalyzers
{
    public abstract class CommandLineAnalyzer
    {
        private readonly StringBuilder output = new StringBuilder();
        private readonly object syncObj = new object();
        public string Output => output.ToString();

        protected void AppendLine(string line)
        {
            if (string.IsNullOrWhiteSpace(line))
            {
                return;
            }
            
            lock (syncObj)
            {
                if (output.Length + line.Length < output.MaxCapacity)
                {
                    output.AppendLine(line);
                }                         
            }
        }
    }
}
