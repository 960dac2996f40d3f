/*
 * Matches each contract's groups of referenced namespaces to other contracts and builds a tree of
 * metadata references from them; DataContractParseResult just pairs a parsed schema with its
 * contract type. ContractWithNamespaces records, per contract, its declared namespaces, its
 * exposed namespaces (declared plus referenced) and its reference groups. BestMatch resolves one
 * group by preferring declaring contracts over exposing ones, throws MetadataReferenceException on
 * zero or several matches, and recurses while an ancestor stack cuts cycles.
 */
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Integration.DataContract.Parsers;
using Zenranix.Modeler.Integration.DataContract.Parsers.OData;
using Zenranix.Modeler.Integration.DataContract.Schema;

namespace Zenranix.Modeler.Integration.DataContract
{
    public class DataContractParseResult
    {
        public DataContractParseResult(ISchema schema, DataContractType dataContractType)
        {
            Schema = schema;
            DataContractType = dataContractType;
        }

        public ISchema Schema { get; }
        public DataContractType DataContractType { get; }
    }
}

namespace Zenranix.Modeler.Integration.DataContract.Parsers
{
    // inside the namespace, so that these OData types come before the like-named ones of Zenranix.Modeler.Integration
    using Zenranix.Modeler.Integration.DataContract.Parsers.OData;

    internal class ContractWithNamespaces
    {
        private readonly string contract;

        private readonly IReadOnlyList<IReadOnlyList<string>> referencedNamespaces;
        private readonly HashSet<string> declaredNamespaces;
        private readonly HashSet<string> exposedNamespaces;

        public bool HasNamespaceReferences => referencedNamespaces != null;

        public ContractWithNamespaces(string contract, IEdmxModel model)
        {
            // Every referenced namespace flattened into one sequence; null when the model has no
            // References.
            var references = model.References?.SelectMany(r => r);

            this.contract = contract;
            referencedNamespaces = model.References?.Select(rs => rs.ToList()).ToList();
            declaredNamespaces = new HashSet<string>(model.DeclaredNamespaces);
            // With no references the exposed set is the declared set itself, not a copy.
            exposedNamespaces = references == null
                ? declaredNamespaces
                : new HashSet<string>(model.DeclaredNamespaces.Concat(references));
        }

        public IEnumerable<IMetadataReference> RestructureReferences(
            IReadOnlyList<ContractWithNamespaces> unstructuredReferences)
        {
            if (referencedNamespaces == null)
            {
                return null;
            }

            // Lazy, so matching and its exceptions happen only when the caller enumerates. Each
            // group starts with an empty ancestor stack, and groups that cycle detection turns
            // into null are dropped.
            return referencedNamespaces.Select(r => BestMatch(r, unstructuredReferences, new Stack<ContractWithNamespaces>()))
                .Where(m => m != null);
        }

        private static IMetadataReference BestMatch(IReadOnlyList<string> namespaces,
            IReadOnlyList<ContractWithNamespaces> unstructuredReferences, Stack<ContractWithNamespaces> visited)
        {
            var matchingReferences = unstructuredReferences
                .Where(c => namespaces.All(ns => c.declaredNamespaces.Contains(ns))).ToList();

            if (matchingReferences.Count == 0)
            {
                // Example: for group [A, B], a contract declaring both A and B wins. If none does,
                // a contract declaring A and referencing B is taken instead. An empty group
                // matches every contract.
                matchingReferences = unstructuredReferences
                    .Where(c => namespaces.All(ns => c.exposedNamespaces.Contains(ns))).ToList();
            }

            if (matchingReferences.Count == 0)
            {
                throw new MetadataReferenceException("Could not find a referenced contract that exposes all of the following namespaces: " + string.Join(", ", namespaces) + ".");
            }

            if (matchingReferences.Count != 1)
            {
                throw new MetadataReferenceException("Could not uniquely identify a referenced contract. Found multiple matches for the following namespaces: " + string.Join(", ", namespaces) + ".");
            }

            var reference = matchingReferences.Single();
            // This contract is already an ancestor on the current path, so recursing again would
            // loop; null tells the caller to skip it.
            if (visited.Contains(reference))
            {
                return null;
            }

            visited.Push(reference);
            var references = reference.referencedNamespaces?
                .Select(ns => BestMatch(ns, unstructuredReferences, visited)).Where(m => m != null).ToList();
            // Popping keeps the stack limited to the current path, so sibling groups may still
            // resolve to the same contract.
            visited.Pop();
            return new MetadataReference(reference.contract, references ?? Enumerable.Empty<IMetadataReference>());
        }
    }
}
