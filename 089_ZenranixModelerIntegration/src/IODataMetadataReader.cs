using System;
using System.Collections.Generic;
using Zenranix.Common;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Projects;

namespace Zenranix.Modeler.Integration
{
    /// <summary>
    /// Reads OData metadata documents.
    /// </summary>
    public interface IODataMetadataReader
    {
        /// <summary>
        /// Parses metadata already fetched, along with its references and, when known, its hash.
        /// </summary>
        ODataMetadata Read(string content, IList<MetadataReference> metadataReferences, string metadataHash = null);
        /// <summary>
        /// Fetches and parses metadata, asking for credentials when needed; empty when nothing was
        /// read.
        /// </summary>
        Option<ODataMetadata> Read(Uri uri, IAskForCredentials askForCredentials);
        /// <summary>
        /// Resolves references listed without structure into metadata references.
        /// </summary>
        IEnumerable<MetadataReference> ReadReferences(string content, IList<string> unstructuredReferences);
    }
}
