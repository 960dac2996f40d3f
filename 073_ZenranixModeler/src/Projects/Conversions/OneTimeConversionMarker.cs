using System.Diagnostics;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;

namespace Zenranix.Modeler.Projects.Conversions
{
    /// <summary>
    /// There is one marker per applied conversion. Its presence means "already applied", and its
    /// ID, not its Name, is what gets matched.
    /// </summary>
    [ModelClass("Projects", "OneTimeConversion", SdkName = "Projects$OneTimeConversionMarker")]
    [DebuggerDisplay("OneTimeConversion '{Name}' '{ID}'")]
    public sealed class OneTimeConversionMarker : DocumentObject<ProjectConversion>, INamedDocumentObject, IUndoManagerProvider
    {
        /// <summary>
        /// Only the private constructor uses this, before any name is assigned.
        /// </summary>
        public const string DEFAULT_NAME = "";

        /// <summary>
        /// Initializes a new instance of the <see cref="OneTimeConversionMarker"/> class.
        /// </summary>
        /// <param name="container">The container.</param>
        /// <param name="id">The id.</param>
        /// <param name="name">The name.</param>
        public OneTimeConversionMarker(ProjectConversion container, System.Guid id, string name)
            : this(container)
        {
            // ProjectConversion derives this ID from its own ID and the name, so the same name
            // always gives the same ID.
            this.ID = id;
            this.Name = name;
        }

        private OneTimeConversionMarker(ProjectConversion container)
            : base(container)
        {
            this.name = DEFAULT_NAME;
        }

        private string name;

        /// <summary>
        /// Gets or sets the name of the conversion.
        /// </summary>
        [NoTextSearch]
        [ModelProperty("Name", RetentionType.Save, SdkName = "name")]
        public string Name
        {
            get
            {
                return this.name;
            }
            set
            {
                this.name = value;
            }
        }
    }
}
