/*
 * Writes a diagnostic snapshot of the git setup to the log at info level. Dump starts a text
 * buffer, fills it through GatherDumpData when a command-line client was created, and logs the
 * whole buffer once at the end. Each section goes through DumpPart or DumpFileContent, which write
 * a header and then the output, the error message or the exception message, so one failing section
 * does not stop the rest.
 */
using System;
using System.IO;
using System.Text;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Logging;
using Zenranix.Modeler.VersionControl.Api;

namespace Zenranix.Modeler.VersionControl.Git.Services.Repository
{
    [Zenranix.Modeler.Utility.Service]
    public class VersionControlDumpService : IVersionControlDumpService
    {
        private readonly IProjectManager projectManager;
        private readonly IFileSystem fileSystem;
        private readonly IGitCommandLineClient client;
        private readonly ILogger logger;

        public VersionControlDumpService(ILogManager logManager, IGitCommandLineClientFactory gitCommandLineClientFactory, IProjectManager projectManager, IFileSystem fileSystem)
        {
            logger = logManager.GetCurrentClassLogger();
            // The client is created once here; when creation fails the field stays null and Dump
            // reports that instead of gathering data.
            gitCommandLineClientFactory.TryCreate().IsOk(out client);

            this.projectManager = projectManager;
            this.fileSystem = fileSystem;
        }

        public void Dump()
        {
            var builder = new StringBuilder("\nVersion Control Dump Data\n");
            if (client == null)
            {
                builder.AppendLine("Unable to create git client.");
            }
            else
            {
                try
                {
                    GatherDumpData(builder);
                }
                catch (Exception ex)
                {
                    // Exceptions escaping GatherDumpData itself are recorded with their type and
                    // message, and whatever was gathered before still gets logged.
                    builder.AppendLine($"Unable perform full data dump, due to: [{ex.GetType()}].\n{ex.Message}");
                }
            }

            // Logs gathered data
            logger.Info(builder.ToString());
        }

        private void GatherDumpData(StringBuilder builder)
        {
            var project = projectManager.Project;

            // Version and config are dumped even with no project open; config then receives a null
            // directory.
            DumpPart(client.GetVersion, "Git Version", builder);
            DumpPart(() => client.DumpConfig(project?.ProjectDir), "Git Config Info", builder);
            if (project == null)
            {
                builder.AppendLine("No project opened, unable to perform full data dump.");
                return;
            }

            // The plain history is asked for 25 entries with the given ref name and no graph, the
            // graph view for 100 entries with no ref.
            var gitHistoryDumpDepth = 25;
            var gitGraphDepth = 100;

            DumpPart(() => client.DumpHistory(project.ProjectDir, gitHistoryDumpDepth, false, "refs/notes/mx_metadata"), $"Git History ({gitHistoryDumpDepth})", builder);
            DumpPart(() => client.DumpHistory(project.ProjectDir, gitGraphDepth, true, null), $"Git History Graph ({gitGraphDepth})", builder);
            DumpPart(() => client.DumpStatus(project.ProjectDir), "Git Status", builder);
            DumpFileContent(Path.Combine(project.ProjectDir, ".gitignore"), "Git Ignore", builder);
            DumpFileContent(Path.Combine(project.ProjectDir, ".git", "info", "attributes"), "Git Local Attributes", builder);
            DumpFileContent(Path.Combine(project.ProjectDir, ".git", ".gitattributes"), "Git Attributes (.gitattributes)", builder);
        }

        private void DumpFileContent(string filePath, string header, StringBuilder builder)
        {
            try
            {
                builder.AppendLine(header);

                // A missing file is reported by its full path rather than treated as an error.
                if (fileSystem.FileExists(filePath))
                {
                    builder.AppendLine(fileSystem.ReadAllText(filePath));
                }
                else
                {
                    builder.AppendLine($"{filePath} file doesn't exist.");
                }
            }
            catch (Exception ex)
            {
                builder.AppendLine($"Unexpected exception: {ex.Message}");
            }

        }

        private void DumpPart(Func<Zenranix.Modeler.Utility.Result<string, GitCommandLineClientError>> dumpFunc, string header, StringBuilder builder)
        {
            try
            {
                // The header is written before the function runs, so a thrown exception still
                // leaves the section labelled in the output.
                builder.AppendLine(header);
                var result = dumpFunc();
                if (result.IsOk)
                {
                    builder.AppendLine(result.OkValue);
                }
                else
                {
                    builder.AppendLine(result.ErrorValue.ErrorMessage);
                }
            }
            catch (Exception ex)
            {
                builder.AppendLine($"Unexpected exception: {ex.Message}");
            }
        }
    }
}
