/*
 * Keeps a local copy of the feature list as JSON in a versioned file under the user's local
 * application data folder, read and written through the injected file system. Load returns the
 * stored features, or an empty list when the file is missing or cannot be read or parsed. Save
 * overwrites the whole file. Both catch every exception and only log a warning, so callers never
 * see a cache failure.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Zenranix.Modeler.DMServiceConnector;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Logging;
using Newtonsoft.Json;
using Zenranix.Common;

namespace Zenranix.Modeler.Main
{
    [Service]
    class FeatureCache : IFeatureCache
    {
        static readonly ILogger logger = LogManager.GetCurrentClassLogger();
        /// <summary>
        /// The consts used here are compile-time values, so declaring them below does not leave
        /// this static path incomplete.
        /// </summary>
        static readonly string featuresFilePath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), PRODUCT_NAME, SETTINGS_FILE_NAME);
        const string PRODUCT_NAME = "Zenranix";
        const string SETTINGS_FILE_NAME = "features.v1.json";

        readonly IFileSystem fileSystem;

        public FeatureCache([NotNull]IFileSystem fileSystem)
        {
            if (fileSystem == null)
                throw new ArgumentNullException("fileSystem");
            this.fileSystem = fileSystem;
        }

        public IList<Feature> Load()
        {
            try {
                if (fileSystem.FileExists(featuresFilePath)) {
                    // Any failure while reading or deserializing falls through to the empty list
                    // below.
                    return JsonConvert.DeserializeObject<FeaturesRoot>(fileSystem.ReadAllText(featuresFilePath)).Features;
                }
            }
            catch (Exception ex) {
                logger.WarnException(string.Format("An error occurred while reading Modeler features from cache located in {0}.", featuresFilePath), ex);
            }

            return new List<Feature>();
        }

        public void Save(IEnumerable<Feature> features)
        {
            try {
                var modelerFeatures = new FeaturesRoot { Features = features.ToList() };
                var serialized = JsonConvert.SerializeObject(modelerFeatures);
                fileSystem.WriteAllText(featuresFilePath, serialized);
            }
            catch (Exception ex) {
                logger.WarnException(string.Format("An error occurred while writing Modeler features to cache located in {0}.", featuresFilePath), ex);
            }
        }
    }
}
