/*
 * Represents one loaded protected module package: its path and last-modified time, an API module
 * that is always present, and an implementation module wrapped in a Result that holds either the
 * module or a localized load error. The public constructors choose between success and failure,
 * and a failed load keeps the API module but has no package files. Check turns a failed load into
 * a project error, together with a task that opens the folder holding the package.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Common.Tasks;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Operations;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Processes;
using DIContainer = Zenranix.Modeler.Utility.DIContainer;

namespace Zenranix.Modeler.ProtectedModules;

public class ProtectedModule : IProtectedModule
{
    private readonly List<string> packageFiles;

    public IEnumerable<string> PackageFiles => packageFiles;
    public string ProtectedModulePath { get; }
    public string PackageFileName => Path.GetFileName(ProtectedModulePath);
    /// <summary>
    /// Reads from the API module; setting updates both modules so they stay in the same project,
    /// but skips the implementation when it failed to load.
    /// </summary>
    public IProject Container
    {
        get => ApiModule.Container;
        set
        {
            ApiModule.Container = value;
            if (ImplementationModule.Successful)
            {
                ImplementationModule.Value.Container = value;
            }
        }
    }

    public Result<Module> ImplementationModule { get; }
    public Module ApiModule { get; }
    public DateTime PackageLastModifiedUtc { get; }

    public Option<(string moduleName, string moduleVersion)> Extension { get; }

    public ProtectedModule(string path, DateTime lastModifiedUtc, Module implementationModule, Module apiModule, IEnumerable<string> packageFiles, string extensionName = null)
        : this(path, lastModifiedUtc, Result.Success(implementationModule), apiModule, packageFiles, extensionName)
    {
    }

    public ProtectedModule(string path, DateTime lastModifiedUtc, LocalizableString errorMessage, Module apiModule, string extensionName = null)
        : this(path, lastModifiedUtc, Result.Failure<Module>(errorMessage), apiModule, Array.Empty<string>(), extensionName)
    {
    }

    private ProtectedModule(string path, DateTime lastModifiedUtc, Result<Module> implementationModule, Module apiModule, IEnumerable<string> packageFiles, string extensionName)
    {
        ProtectedModulePath = path;
        ImplementationModule = implementationModule;
        ApiModule = apiModule;
        // ToList copies the sequence, so later changes to the caller's collection don't reach
        // PackageFiles.
        this.packageFiles = packageFiles.ToList();
        PackageLastModifiedUtc = lastModifiedUtc;
        // Extension stays None for a null or empty name; otherwise the second element joins the
        // package file name and the extension name, for example "Charts.mxmodule" and "Pie" give
        // ("Pie", "Charts.mxmodule/Pie").
        if (!string.IsNullOrEmpty(extensionName))
        {
            Extension = (extensionName, this.PackageFileName + "/" + extensionName);
        }
    }

    public void Check(IProblems problems)
    {
        if (ImplementationModule.Failed)
        {
            // The error shows a relative path, such as modules\Charts.mxmodule, and is attached to
            // the API module because the implementation module is unavailable.
            var path = @"modules\" + PackageFileName;
            problems.AddError(ProblemDescriptions.CE1893__PROTECTED_MODULE_COULD_NOT_BE_LOADED(path, ImplementationModule.ErrorMessage))
                .AddTasks(OpenProtectedModulesFolder)
                .AtModule(ApiModule);
        }
    }

    private void OpenProtectedModulesFolder(ITaskRegistry taskRegistry, IUpdaterFactory _)
    {
        // The label names Explorer on the Win32NT platform and Finder on any other.
        LocalizableString explorerName = Localizations.I18n("Show modules folder in {0}.", Environment.OSVersion.Platform == PlatformID.Win32NT ? "Explorer" : "Finder");
        taskRegistry.RegisterBasicAction(explorerName, () =>
        {
            // Failures while opening the folder are caught and shown as an error dialog, so the
            // task action doesn't throw.
            try
            {
                DIContainer.ServiceLocator.ObsoleteResolve<IProcessRunner>()
                    .OpenFolderInFileManager(Path.GetDirectoryName(this.ProtectedModulePath));
            }
            catch (Exception e)
            {
                DialogsServiceLocator.ObsoleteInstance.Error(Localizations.I18n("Unable to show the '{0}' directory.", "modules"), e);
            }
        });
    }
}
