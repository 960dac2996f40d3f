namespace Zenranix.Modeler.Projects.ProjectExplorers;

public interface IFromAppStore : IHasContext
{
    bool FromAppStore { get; set; }

    /// <summary>
    /// These identifiers are strings; only the old package id below is an int.
    /// </summary>
    string AppStoreGuid { get; set; }

    string AppStoreVersionGuid { get; set; }

    string AppStoreVersion { get; set; }

    /// <summary>
    /// Old id. Will not be matched with the new id.
    /// </summary>
    int OldAppStorePackageId { get; set; }

    /// <summary>
    /// The new id. Is matched against the appStorePackageId of the module from the SDK
    /// </summary>
    string AppStorePackageId { get; set; }
}
