namespace Zenranix.Modeler.WebUI.Atlas.DesignProperties
{
    /// <summary>
    /// The manifest of a theme before 3.0.0 as JSON; only its version is read (other members are
    /// ignored), to tell whether the theme has the flex layout.
    /// </summary>
    internal class ManifestJson
    {
        public string Version { get; set; }
    }
}
