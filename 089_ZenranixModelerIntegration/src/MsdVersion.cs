/*
 * Holds the package format number stored in version.json; the loader chooses its parser from
 * Version and accepts only 3 or 4.
 */
using Zenranix.Common;

namespace Zenranix.Modeler.Integration {
    using Zenranix.Modeler.Common;
    using Zenranix.Modeler.Storage;
    using Newtonsoft.Json;

    /// <summary>
    /// The representation of the version in the metadata file.
    /// </summary>
    [ModelClass("AppServices", "MsdVersion")]
    [JsonObject(MemberSerialization.OptIn)]
    public class MsdVersion : DocumentObject<Msd> {
        /// <summary>
        /// Version stays 0 when the object is built without a number or deserialized without the
        /// field, and the loader treats 0 as unsupported.
        /// </summary>
        [ModelProperty("Version")]
        [JsonProperty]
        public int Version {
            get; set;
        }


        #region Constructors

        [UsedImplicitlyAttribute]
        public MsdVersion() : this(null) {
        }

        public MsdVersion(Msd msd) : base(msd) {
        }

        public MsdVersion(Msd msd, int version): this(msd) {
            Version = version;
        }

        #endregion
    }
}
