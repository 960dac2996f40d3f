/*
 * Lets a dropped .mpr file, or a folder holding one, be opened as a project. CanHandleDrop accepts
 * a file with the mpr extension or a directory with at least one *.mpr file at its top level.
 * HandleDrop resolves a directory to its single project file and refuses with an info message when
 * there are several. It reports success only if the opener returns Success.
 */
using System.IO;
using System.Linq;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.ProjectHandling.Openers;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Core.View;

[Service]
internal class MprDropHandler : IFileDropHandler
{
    private readonly IFileSystem fileSystem;
    private readonly IProjectOpenerUI projectOpenerUI;
    private readonly IProjectManager projectManager;
    private readonly IDialogs dialogs;

    private readonly string fileExtension = "mpr";

    public MprDropHandler(IFileSystem fileSystem, IProjectOpenerUI projectOpenerUI, IProjectManager projectManager, IDialogs dialogs)
    {
        this.fileSystem = fileSystem;
        this.projectOpenerUI = projectOpenerUI;
        this.projectManager = projectManager;
        this.dialogs = dialogs;
    }

    public bool CanHandleDrop(string path)
    {
        if (IsDirectory(path))
        {
            // Only the top directory is searched; project files in subfolders do not count.
            return fileSystem.GetFilesInDirectory(path, "*." + fileExtension, SearchOption.TopDirectoryOnly).Any();
        }

        return IsMprFile(path);
    }

    private bool IsDirectory(string path)
    {
        return fileSystem.GetAttributes(path).HasFlag(FileAttributes.Directory);
    }

    private bool IsMprFile(string path)
    {
        return FilePathHelper.HasExtension(path, fileExtension);
    }

    public bool HandleDrop(string filePath)
    {
        var projectDirectory = filePath;

        if (IsDirectory(filePath))
        {
            var mprPath = fileSystem.GetFilesInDirectory(filePath, "*" + fileExtension, SearchOption.TopDirectoryOnly);
            // With exactly one match the directory path is replaced by that file's path; with no
            // match the directory path itself is passed to the opener.
            if (mprPath.Length == 1)
            {
                projectDirectory = mprPath[0];
            }
            if (mprPath.Length > 1)
            {
                dialogs.Info(Localizations.I18n("The directory '{0}' contains multiple Zenranix project files (*.mpr). " +
                                                "Please drag and drop a specific Zenranix project file into Studio Pro to open it.",
                    filePath));
                return false;
            }
        }

        var openResult =projectOpenerUI.OpenFileProject(projectDirectory);

        // Any status other than Success counts as not handled, so the drop service skips its
        // follow-up action.
        return openResult.Status==OpenProjectStatus.Success;
    }
}
