/*
 * Turns a zipped service description, given as raw bytes or as Base64 text, into an Msd. LoadBytes
 * opens the archive in memory. FileContentsLoad reads each entry as UTF-8 text keyed by entry name
 * and takes the format number from version.json. Parse then hands the files to the parser for that
 * number, which deserializes the parts, builds the WSDL description through the injected builder
 * and finally links every object to its parent.
 */
namespace Zenranix.Modeler.Integration {
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Text;
    using Common;
    using Newtonsoft.Json;
    using Ionic.Zip;
    using Zenranix.Common;
    using Zenranix.Modeler.Storage;
    using Zenranix.Modeler.Utility;

    /// <summary>
    /// Loads MSD 
    /// </summary>
    [Service]
    public class MsdLoader : IMsdLoader {
        #region Fields
        private readonly IMsdBuilder msdBuilder;
        #endregion

        #region Constructors

        public MsdLoader([NotNull] IMsdBuilder msdBuilder) {
            // The builder is required because both parsers call it, so a null is rejected here
            // rather than on the first load.
            this.msdBuilder = msdBuilder ?? throw new ArgumentNullException("msdBuilder");
        }

        #endregion

        #region Methods

        /// <summary>
        /// With base64 set, the bytes are first read as text in the system default encoding and
        /// then Base64-decoded. Only a ZipException turns into a logged null; bad Base64 or a
        /// missing entry throws to the caller.
        /// </summary>
        public Msd LoadBytes(IDocumentObject container, byte[] bytes, bool base64 = false) {
            try {
                if (base64) {
                    bytes = Convert.FromBase64String(Encoding.Default.GetString(bytes));
                }

                using (var ms = new MemoryStream()) {
                    ms.Write(bytes, 0, bytes.Length);
                    // Writing leaves the position at the end, so the stream is rewound before the
                    // archive is read from it.
                    ms.Seek(0, SeekOrigin.Begin);
                    var zipFile = ZipFile.Read(ms);
                    // Parsing runs inside the using block because the entries are extracted from
                    // this stream, which must stay open until then.
                    return FileContentsLoad(container, zipFile);
                }

            } catch (ZipException) {
                // This is likely not a zip file, so let's just return null.
                Log.Error("The selected file does not seem to be a valid Zenranix Service Description (.msd) file.");
                return null;
            }

        }

        private Msd FileContentsLoad(IDocumentObject container, ZipFile zipFile) {
            // Extract files to memory
            var fileContents = new Dictionary<string, string>();
            foreach (var entry in zipFile.Entries) {
                var fileName = entry.FileName;
                using (var ms = new MemoryStream()) {
                    entry.Extract(ms);
                    ms.Seek(0, SeekOrigin.Begin);

                    using (var sr = new StreamReader(ms, Encoding.UTF8)) {
                        // Names are later looked up exactly and case-sensitively; if two entries
                        // share a name, the later one wins.
                        fileContents[fileName] = sr.ReadToEnd();
                    }
                }
            }

            // A package without version.json keeps version 0, which Parse rejects with null.
            int version = 0;
            if (fileContents.TryGetValue("version.json", out string versionContent)) {
                version = SerializationHelper.Deserialize<MsdVersion>(versionContent).Version;
            }

            return Parse(container, version, fileContents);
        }

        private Msd Parse(IDocumentObject container, int version, IDictionary<string, string> files) {
            // For example, version 4 goes to ParseVersion4, while version 5 or 0 is logged and
            // yields null.
            switch (version) {
                case 3:
                    return ParseVersion3(container, files);
                case 4:
                    return ParseVersion4(container, files);
                default:
                    Log.InfoFormat("The loaded msd is version {0} which is not supported by the current version of Zenranix Studio Pro.", version);
                    return null;
            }
        }

        private Msd ParseVersion3(IDocumentObject container, IDictionary<string, string> files) {
            var msd = new Msd(container, 3);
            // Each of the four files is required; a missing one throws KeyNotFoundException here.
            string metadata = files["metadata.json"];
            string domainmodel = files["domainmodel.json"];
            string enumerations = files["enumerations.json"];
            msd.Metadata = SerializationHelper.Deserialize<MsdMetadata>(metadata);
            // Only version 3 rewrites bare type names, for example "Image" to "System.Image", and
            // this step needs Metadata to be set already.
            ConvertTypeSpecification(msd);
            msd.DomainModel = SerializationHelper.Deserialize<MsdDomainModel>(domainmodel);
            msd.Enumerations = SerializationHelper.Deserialize<MsdEnumerationContainer>(enumerations);
            msd.WsdlString = files["wsdl.wsdl"];
            msd.WsdlDescription = msdBuilder.BuildWsdlDescription(msd, msd.WsdlString);
            // Runs last so that every part assigned above is reached by the walk.
            SetContainers(msd);
            return msd;
        }

        private Msd ParseVersion4(IDocumentObject container, IDictionary<string, string> files) {
            var msd = new Msd(container, 4);
            string metadata = files["metadata.json"];
            string domainmodel = files["domainmodel.json"];
            string enumerations = files["enumerations.json"];
            msd.Metadata = SerializationHelper.Deserialize<MsdMetadata>(metadata);
            msd.DomainModel = SerializationHelper.Deserialize<MsdDomainModel>(domainmodel);
            msd.Enumerations = SerializationHelper.Deserialize<MsdEnumerationContainer>(enumerations);
            msd.WsdlString = files["wsdl.wsdl"];
            msd.WsdlDescription = msdBuilder.BuildWsdlDescription(msd, msd.WsdlString);
            SetContainers(msd);
            return msd;
        }

        /// <summary>
        /// Walks depth-first. Each immediate storage child gets its public Container property, if
        /// it has one, set to the object above it, and is then walked in turn; children without
        /// that property are still descended.
        /// </summary>
        internal static void SetContainers([NotNull] IStorageObject root) {
            foreach (var child in new Zenranix.Modeler.Storage.TypeWalks.TypeWalk(typeof(IStorageObject).IsAssignableFrom).GetImmediateChildren(root)) {
                child.GetType().GetProperty("Container")?.SetValue(child, root);

                SetContainers(child);
            }
        }

        private static void ConvertTypeSpecification(Msd msd) {
            // Microflows and each Parameters list must be non-null, or this throws.
            foreach (MsdMicroflow microflow in msd.Metadata.Microflows) {
                foreach (MsdMicroflowParameter parameter in microflow.Parameters) {
                    parameter.TypeSpecification = ConvertTypeSpecification(parameter.TypeSpecification);
                }
                microflow.ReturnTypeSpecification = ConvertTypeSpecification(microflow.ReturnTypeSpecification);
            }
        }

        private static string ConvertTypeSpecification(string typeSpecification) {
            // Matching is ordinal and exact, so "image" or null passes through unchanged.
            if (string.CompareOrdinal(typeSpecification, "FileDocument") == 0) {
                return "System.FileDocument";
            }

            if (string.CompareOrdinal(typeSpecification, "Image") == 0) {
                return "System.Image";
            }

            return typeSpecification;
        }
        #endregion
    }
}
