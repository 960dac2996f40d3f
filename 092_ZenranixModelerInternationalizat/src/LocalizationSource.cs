/*
 * Finds and loads the localization assembly from the application base directory and caches it in a
 * static field after the first successful load. A missing file or a load failure surfaces as
 * InvalidOperationException, with the load error kept as the inner exception.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;

namespace Zenranix.Modeler.Internationalization;

public static class LocalizationSource
{
    private static Assembly? retrievedAssembly;

    public static Assembly GetSourceAssembly()
    {
        if (retrievedAssembly != null)
            return retrievedAssembly;

        var localizationSourceName = "Zenranix.Modeler.Localization.dll";

        var appDirectory = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
        // SingleOrDefault gives null when the file is absent, which then becomes the exception.
        var localizationAssemblyFile = appDirectory.GetFiles(localizationSourceName).SingleOrDefault() ?? throw new InvalidOperationException($"Could not locate assembly {localizationSourceName}");

        //Try to load the assembly from the binaries folder
        try
        {
            retrievedAssembly = System.Reflection.Assembly.LoadFrom(localizationAssemblyFile.FullName);
            return retrievedAssembly;
        }
        catch (Exception e)
        {
            throw new InvalidOperationException($"An exception occurred while loading assembly '{localizationAssemblyFile.Name}'.", e);
        }
    }
}
