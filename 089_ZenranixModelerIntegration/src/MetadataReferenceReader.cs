/*
 * Loads a metadata document from a local file or over the network, then recursively loads every
 * document it includes, returning the root text plus a tree of MetadataReference objects. The data
 * contract parser extracts include URIs, and each is resolved against the URI of the document that
 * names it. A stack of URIs on the current include chain detects cycles and caps nesting depth. If
 * a credentials prompt is supplied and the user cancels any request, the whole read yields no
 * value.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Integration.DataContract.Parsers;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Integration
{
    [Service]
    public class MetadataReferenceReader : IMetadataReferenceReader
    {
        /// <summary>
        /// Limits the length of one include chain, not the total number of documents.
        /// </summary>
        private const int MAX_INCLUDE_DEPTH = 100;

        private readonly INetwork network;
        private readonly IDataContractParser dataContractParser;
        private readonly IUnsafeFileSystem unsafeFileSystem;

        public MetadataReferenceReader([NotNull] INetwork network, IDataContractParser dataContractParser,
            IUnsafeFileSystem unsafeFileSystem)
        {
            this.dataContractParser = dataContractParser;
            this.unsafeFileSystem = unsafeFileSystem;
            this.network = network ?? throw new ArgumentNullException(nameof(network));
        }

        public (string content, IList<MetadataReference> references) Read(Uri uri)
        {
            // Without a prompt the cancellation exception is never raised, so a value is returned;
            // other failures propagate.
            return Read(uri, (Option<IAskForCredentials>)Option.None).Value;
        }

        public Option<(string content, IList<MetadataReference> references)> Read(Uri uri,
            IAskForCredentials askForCredentials)
        {
            return Read(uri, Option.From(askForCredentials));
        }

        Option<(string content, IList<MetadataReference> references)> Read(Uri uri, Option<IAskForCredentials> askForCredentials)
        {
            try
            {
                string content = RetrieveContent(uri, askForCredentials);

                // The stack holds the chain from the root to the document being read, and entries
                // are popped once their includes are done. A document reached by two separate
                // branches is read twice, while one that includes its own ancestor is skipped.
                Stack<Uri> visited = new();
                visited.Push(uri);

                var references = dataContractParser
                    .GetReferences(content)
                    .SelectMany(referencedUri =>
                        Read(referencedUri, null, uri, visited, askForCredentials).AsEnumerable())
                    .ToList();
                return Option.From<(string content, IList<MetadataReference> references)>((content, references.ToList<MetadataReference>()));
            }
            catch (UserPressedCancelException)
            {
                // A cancel anywhere in the include tree unwinds to here and discards everything
                // read so far.
                return Option.None;
            }
        }

        private Option<MetadataReference> Read(Uri uri, IDocumentObject container, Uri baseUri,
            Stack<Uri> visited, Option<IAskForCredentials> askForCredentials)
        {
            // Relative include URIs resolve against the absolute URI of the including document,
            // not against the root.
            Uri absoluteUri = uri.IsAbsoluteUri
                ? uri
                : new Uri(baseUri, uri);
            // Count is the number of documents on the chain. The root call starts it at 1, so
            // include level k sees k, and level 101 is the first to throw.
            if (visited.Count > MAX_INCLUDE_DEPTH)
            {
                throw new ArgumentException(
                    $"This metadata is not supported. There are more than {MAX_INCLUDE_DEPTH} transitive references");
            }

            // Being already on the chain means a cycle, so the include is dropped instead of
            // recursing forever.
            if (visited.Contains(absoluteUri))
            {
                return Option.None;
            }

            visited.Push(absoluteUri);

            string metadata = RetrieveContent(absoluteUri, askForCredentials);

            // Uri keeps the text as written in the including document, which may be relative.
            MetadataReference reference = new(container)
            {
                Uri = uri.ToString(),
                Metadata = metadata
            };

            foreach (var referencedUri in dataContractParser.GetReferences(metadata))
            {
                // Children are attached to this reference; a cyclic include adds nothing.
                Read(referencedUri, reference, absoluteUri, visited, askForCredentials).Do(reference.MetadataReferences.Add);
            }

            visited.Pop();

            return reference;
        }

        private string RetrieveContent(Uri uri, Option<IAskForCredentials> askForCredentials)
        {
            // file URIs are read from their local path, and every other scheme goes to the
            // network.
            return uri.IsFile
                ? unsafeFileSystem.ReadAllText(uri.LocalPath)
                : RetrieveContentFromNetwork(uri, askForCredentials);
        }

        private string RetrieveContentFromNetwork(Uri uri, Option<IAskForCredentials> askForCredentials)
        {
            try
            {
                if (askForCredentials.HasValue)
                {
                    var response = network.Request(uri, askForCredentials.Value);
                    if (response.HasValue)
                    {
                        return response.Value.Item2;
                    }

                    // A prompting request that returns no response is treated as the user
                    // cancelling.
                    throw new UserPressedCancelException();
                }

                return network.Request(uri).Item2;
            }
            catch (WebException exception)
            {
                if (Network.IsProxyAuthenticationRequired(exception))
                {
                    // Proxy-authentication failures are rethrown with a fixed message and the
                    // original as inner exception, while other web errors keep their stack through
                    // throw.
                    throw new WebException(Network.ProxyAuthenticationErrorMessage.OriginalValue, exception);
                }

                throw;
            }
        }

        private class UserPressedCancelException : Exception
        {
        }
    }
}
