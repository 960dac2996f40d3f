/*
 * Turns a loaded package into an Msd according to its format version. Version 0 yields metadata
 * and WSDL only, version 1 also reads the domain model, and any other version is logged and gives
 * null. A required file missing from FileContents makes the dictionary indexer throw
 * KeyNotFoundException.
 */
using Ionic.Zip;
using Zenranix.Modeler.Integration;

namespace Zenranix.Modeler.Integration.AppServices
{
    public class MsdParser
    {
        public Msd Parse(IMsdFile msdFile)
        {
            int version = msdFile.Version;
            switch (version)
            {
                case 0:
                    return ParseVersion0(msdFile);
                case 1:
                    return ParseVersion1(msdFile);
                default:
                    Log.Info("The loaded msd is version {0} which is not supported by the current modeler.", msdFile.Version);
                    return null;
            }
        }

        /// <summary>
        /// Version 0, which MsdFile reports when version.json is absent, has no domain model file,
        /// so DomainModel stays null.
        /// </summary>
        private Msd ParseVersion0(IMsdFile msdFile)
        {
            Msd msd = new Msd();
            string metadataString = msdFile.FileContents["metadata.json"];
            msd.Metadata = MsdMetadata.FromJsonString(metadataString);
            msd.WsdlString = msdFile.FileContents["wsdl.wsdl"];
            return msd;
        }

        private Msd ParseVersion1(IMsdFile msdFile)
        {
            Msd msd = new Msd();
            string metadataString = msdFile.FileContents["metadata.json"];
            string domainModelString = msdFile.FileContents["domainmodel.json"];
            msd.WsdlString = msdFile.FileContents["wsdl.wsdl"];
            msd.Metadata = MsdMetadata.FromJsonString(metadataString);
            msd.DomainModel = MsdDomainModel.FromJsonString(domainModelString);
            return msd;
        }
    }
}
