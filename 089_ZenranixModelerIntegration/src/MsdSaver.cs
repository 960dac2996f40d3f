using System.Collections.Generic;
using System.IO;
using System.Text;
using Ionic.Zip;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Utility;
using Newtonsoft.Json;

namespace Zenranix.Modeler.Integration {
    /// <summary>
    /// The MSD contains all the metadata for the odata service as well as the service definition.
    /// The MSD is in fact a combination of files.
    /// 
    /// <list type="bullet">
    /// <item>version.json</item>
    /// <item>metadata.json</item>
    /// <item>wsdl.wsdl</item>
    /// <item>domainmodel.json</item>
    /// <item>enumerations.json</item>
    /// </list>
    /// </summary>
    public static class MsdSaver {
        public static string SaveToBase64(this Msd msd) {
            return System.Convert.ToBase64String(SaveToBytes(msd));
        }

        /// <summary>
        /// Writes five text entries as UTF-8, which matches how the loader reads them.
        /// Dictionary.Add throws if a name is repeated.
        /// </summary>
        public static byte[] SaveToBytes(this Msd msd) {

            var files = new Dictionary<string, string>();

            // File VERSION.JSON
            files.Add("version.json", GetVersionAsJsonString(msd));

            // File METADATA.JSON
            files.Add("metadata.json", GetMetadataAsJsonString(msd));

            // File DOMAINMODEL.JSON
            files.Add("domainmodel.json", GetDomainModelAsJsonString(msd));

            // File ENUMERATIONS.JSON
            files.Add("enumerations.json", GetEnumerationsAsJsonString(msd));

            // File WSDL.WSDL
            files.Add("wsdl.wsdl", msd.WsdlString);

            using (var memoryStream = new MemoryStream()) {
                using (var archive = new ZipFile()) {
                    foreach (var file in files) {
                        archive.AddEntry(file.Key, file.Value, Encoding.UTF8);
                    }

                    // The archive must be saved and disposed before ToArray, so the zip is
                    // complete in memory first.
                    archive.Save(memoryStream);
                }

                return memoryStream.ToArray();
            }
        }

        /// <summary>
        /// An empty path does nothing. Only IOException is logged; any other exception reaches the
        /// caller.
        /// </summary>
        public static void SaveToFile(this Msd msd, string packageFilePath) {
            if (string.IsNullOrEmpty(packageFilePath)) {
                return;
            }

            try {
                byte[] outputBytes = SaveToBytes(msd);

                // The old file is deleted only once the new bytes are built, so a failure while
                // building them leaves it in place.
                if (File.Exists(packageFilePath)) {
                    File.Delete(packageFilePath);
                }

                File.WriteAllBytes(packageFilePath, outputBytes);
            } catch (IOException) {
                Log.ErrorFormat("Cannot write to the file {0}. Please make sure it is not opened in another program.", packageFilePath);
            }
        }

        public static string GetVersionAsJsonString(this Msd msd) {
            // Serializes the Version member of the Msd, which the loader reads back as an
            // MsdVersion object.
            return SerializationHelper.Serialize(msd.Version);
        }

        public static string GetMetadataAsJsonString(this Msd msd) {
            return SerializationHelper.Serialize(msd.Metadata);
        }

        public static string GetDomainModelAsJsonString(this Msd msd) {
            return SerializationHelper.Serialize(msd.DomainModel);
        }

        public static string GetEnumerationsAsJsonString(this Msd msd) {
            return SerializationHelper.Serialize(msd.Enumerations);
        }
    }
}
