/*
 * Recognises failures caused by the open project's file having gone missing and turns them into an
 * informational dialog that names the expected location. HandleException returns true only when it
 * has shown that dialog, which leaves every other exception to the remaining handling.
 */
using System;
using System.IO;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Core.View.ExceptionHandling;

[Service]
internal class ProjectFileNotFoundExceptionHandler : ICustomExceptionHandler
{
    private readonly IDialogs dialogs;
    private readonly IProjectManager projectManager;

    public ProjectFileNotFoundExceptionHandler(IDialogs dialogs, IProjectManager projectManager)
    {
        this.dialogs = dialogs;
        this.projectManager = projectManager;
    }

    public bool HandleException(Exception exception)
    {
        var project = projectManager.Project;
        // Without an open project there is no path to compare, so the exception is left unhandled
        // here.
        if (project == null)
        {
            return false;
        }
        var ex = GetInnerExceptionOfType<FileNotFoundException>(exception);
        var projectFilePath = project.FilePath;
        // The check is an exact string match against the project's FilePath; a
        // FileNotFoundException for any other file is not handled.
        if (ex is not null && ex.FileName == projectFilePath)
        {
            LocalizableString message = Localizations.I18n("The project file could not be found. Did you move or rename it? If so, please rename or move it back and retry the operation you started.\n" +
                                                           "\n" +
                                                           "Expected location: {0}\n" +
                                                           "\n" +
                                                           "Note: Moving and renaming the project file should happen while the project is not open in Zenranix Studio Pro.", projectFilePath);
            dialogs.Info(message);
            return true;
        }
        return false;
    }

    private static T? GetInnerExceptionOfType<T>(Exception ex) where T : Exception
    {
        // Walks from the outer exception through InnerException and stops at the first T. For
        // example, an InvalidOperationException wrapping a FileNotFoundException yields the inner
        // one, and a chain with no T yields null.
        Exception? currentException = ex;
        while (currentException is not null)
        {
            if (currentException is T)
            {
                break;
            }
            currentException = currentException.InnerException;
        }
        return currentException as T;
    }
}
