using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using Zenranix.Modeler.Utility;
using Microsoft.OData.Edm;
using Microsoft.OData.Edm.Csdl;
using Microsoft.OData.Edm.Validation;

namespace Zenranix.Modeler.Integration
{
    /// <summary>
    /// Reads protocol version 4 metadata, resolving referenced documents recursively before the
    /// main document.
    /// </summary>
    public static class ODataMetadataReaderV4
    {
        /// <summary>
        /// Unknown attributes and elements are skipped, so vendor extensions do not fail the parse.
        /// </summary>
        private static readonly CsdlReaderSettings settings = new CsdlReaderSettings
        {
            IgnoreUnexpectedAttributesAndElements = true
        };

        /// <summary>
        /// Reads Edmx metadata content.
        /// </summary>
        /// <param name="content">The content.</param>
        /// <param name="references">The references.</param>
        /// <returns>The EDMX model.</returns>
        public static EdmxModelV4 Read(string content, IList<MetadataReference> references)
        {
            return new EdmxModelV4(ReadWithReferences(content, references));
        }

        /// <summary>
        /// Reads the content with all referenced contents.
        /// </summary>
        /// <param name="content">The content.</param>
        /// <param name="references">The references.</param>
        static IEdmModel ReadWithReferences(string content, IList<MetadataReference> references)
        {
            if (!references.Any())
            {
                return Read(content, Enumerable.Empty<IEdmModel>());
            }

            // Each reference is parsed together with its own references first, depth first,
            // because CsdlReader needs referenced models to resolve types. Cyclic references would
            // not end.
            var referencedModels = references.Select(r => ReadWithReferences(r.Metadata, r.MetadataReferences));
            return Read(content, referencedModels);
        }

        /// <summary>
        /// Reads the specified content with the specified <see cref="IEdmModel" />s. Those are models referenced by the model in XML content.
        /// </summary>
        /// <param name="content">The content.</param>
        /// <param name="referencedModels">The referenced models.</param>
        static IEdmModel Read(string content, IEnumerable<IEdmModel> referencedModels)
        {
            using (var textReader = new StringReader(content))
            using (var xmlReader = XmlReader.Create(textReader))
            {
                if (!CsdlReader.TryParse(xmlReader, referencedModels, settings, out var model, out var errors))
                {
                    // All parse errors are joined with newlines into one exception.
                    throw new ParseException(errors.Select(err => err.ErrorMessage).NewlineSeparated());
                }

                return model;
            }
        }
    }

    [System.Serializable]
    public class ParseException : System.Exception
    {
        public ParseException(string message) : base(message) { }
    }
}
