namespace Zenranix.Modeler.VersionControl;

/// <summary>
/// A simple storage class for the folder path of an existing local repository checkout for the current project.
/// It can be modified after the project has been loaded since the checkout folder is not stored in the project.
/// </summary>
public interface IProjectLocalCheckoutState
{
    /// <summary>
    /// Changed only through SetExistingCheckoutFolder, because the property has no setter.
    /// </summary>
    string ExistingCheckoutFolder { get; }

    void SetExistingCheckoutFolder(string checkoutFolder);
}
