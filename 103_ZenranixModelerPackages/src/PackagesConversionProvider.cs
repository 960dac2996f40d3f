/*
 * Offers the package module's one-time conversions to the host: a single Java dependency
 * conversion, built from the injected file system, migration handler and run-mode provider.
 */
using Zenranix.Modeler.Core.Gui;
using Zenranix.Modeler.Packages.Conversions;
using Zenranix.Modeler.Projects.Conversions;
using Zenranix.Modeler.Utility;
using System.Collections.Generic;

namespace Zenranix.Modeler.Packages;

[Service]
public class PackagesConversionProvider : IOneTimeConversionProvider
{
    private readonly IFileSystem fileSystem;
    private readonly IJavaDependencyMigrationHandler javaDependencyMigrationHandler;
    private readonly IApplicationRunModeProvider applicationRunModeProvider;
    public PackagesConversionProvider(
        IFileSystem fileSystem,
        IJavaDependencyMigrationHandler javaDependencyMigrationHandler,
        IApplicationRunModeProvider applicationRunModeProvider)
    {
        this.fileSystem = fileSystem;
        this.javaDependencyMigrationHandler = javaDependencyMigrationHandler;
        this.applicationRunModeProvider = applicationRunModeProvider;
    }

    public IEnumerable<IOneTimeConversion> Conversions
    {
        get
        {
            // A new conversion object is created each time the list is enumerated.
            yield return new JavaDependencyConversion(this.fileSystem, this.javaDependencyMigrationHandler, this.applicationRunModeProvider);
        }
    }

    /// <summary>
    /// A constant weight of 1 for every instance.
    /// </summary>
    public int Weight => 1;
}
