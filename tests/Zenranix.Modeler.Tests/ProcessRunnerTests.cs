/*
 * Runs a shell command through the program's process runner that prints "out" to stdout and "err"
 * to stderr, then exits with 3. Both streams are given one shared StringBuilder. The result must
 * carry exit code 3, and its StandardOutput must hold both words, since the shared builder
 * collects both streams.
 */
using System.Text;
using Xunit;
using Zenranix.Modeler.Utility.Processes;

namespace Zenranix.Modeler.Tests
{
    public class ProcessRunnerTests
    {
        [Fact]
        public void AProcessRunsToItsEndWithBothStreamsInTheBuilderTheyShare()
        {
            var container = Program.CreateContainer(new LoadableTypesProvider(typeof(Program).Assembly));
            var output = new StringBuilder();
            var processInfo = new ProcessInfo
            {
                FileName = "/bin/sh",
                Arguments = "-c \"echo out; echo err 1>&2; exit 3\"",
                StdoutBuilder = output,
                StderrBuilder = output,
            };

            var result = container.Resolve<IProcessRunner>().RunProcessSynchronously(processInfo);

            Assert.Equal(3, result.ExitCode);
            Assert.Contains("out", result.StandardOutput);
            Assert.Contains("err", result.StandardOutput);
        }
    }
}
