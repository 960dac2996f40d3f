using System.Diagnostics.CodeAnalysis;

namespace Zenranix.Modeler.Extensibility.ExtensionDescriptions
{
    /// <summary>
    /// Common shape of an extension description; each subclass decides the dev-extension and
    /// project-specific answers itself.
    /// </summary>
    public abstract class ExtensionDescription : IExtensionDescription
    {
        protected ExtensionDescription([AllowNull] string extensionIdentifier,
            string extensionName,
            string sourceName,
            string version,
            ExtensionLifecycle extensionLifecycle)
        {
            ExtensionName = extensionName;
            SourceName = sourceName;
            Version = version;
            ExtensionLifecycle = extensionLifecycle;
            // Assigned last and left settable, because the identifier may be null until it is
            // known and is filled in later.
            ExtensionIdentifier = extensionIdentifier;
        }

        /// <summary>
        /// Name, source, version and lifecycle are fixed at construction; only the identifier can
        /// change afterwards.
        /// </summary>
        public string ExtensionName { get; }
        public string SourceName { get; }
        public string Version { get; }
        public ExtensionLifecycle ExtensionLifecycle { get; }

        // The ID for this extension (not to be confused with the 'extension key', that's something else).
        // The string can be null when we don't know the ID yet, we have to set it later then.
        public string ExtensionIdentifier { get; set; }

        // Used to determine if this extension should be registered in the Logger > Configure dialog
        public abstract bool IsDevExtension();

        // Used to determine if this extension should be shown in the Extension Manager dialog
        // Extensions that can't be disabled are considered to be app-global and should not be shown, false == not shown
        public abstract bool IsProjectSpecific();
    }
}
