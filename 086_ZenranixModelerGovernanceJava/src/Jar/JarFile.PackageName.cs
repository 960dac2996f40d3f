namespace Zenranix.Modeler.Governance.Java.Jar;

public partial class JarFile
{
    /// <summary>
    /// The file name without extension and without the trailing "-&lt;version&gt;" that
    /// fileVersionRegex recognises, so "lib-2.10.1.jar" is package "lib".
    /// </summary>
    public string PackageName
    {
        get
        {
            var match = fileVersionRegex.Match(Name);
            return match.Success ? Name.Substring(0, match.Index) : NameWithoutExtension;
        }
    }
}
