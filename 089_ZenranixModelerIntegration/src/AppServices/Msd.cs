/*
 * Holds the three parts of one service description and renders them as the named text files of a
 * package. GetFileContents re-serializes the metadata and the domain model on each call. Its file
 * names match the keys MsdParser reads back.
 */
using System.Collections.Generic;

namespace Zenranix.Modeler.Integration.AppServices
{
    public class Msd
    {
        public MsdMetadata Metadata { get; set; }
        public MsdDomainModel DomainModel { get; set; }
        public string WsdlString { get; set; }

        public string MetadataAsJsonString
        {
            get { return SerializationHelper.Serialize(Metadata); }
        }

        public string DomainModelAsJsonString
        {
            get { return SerializationHelper.Serialize(DomainModel); }
        }

        public Dictionary<string, string> GetFileContents()
        {
            return new Dictionary<string, string>
                {
                    { "metadata.json", MetadataAsJsonString },
                    { "domainmodel.json", DomainModelAsJsonString },
                    { "wsdl.wsdl", WsdlString }
                };
        }
    }
}
