/*
 * Turns a metadata URI, or stored text plus include references, into an ODataMetadata. Includes
 * are fetched through the reference reader and the contract is parsed. Platform-support reasons
 * accepted by any registered filter are then removed, and a hash over the content and includes is
 * attached.
 */
using System.Collections.Generic;
using System.Linq;
using Zenranix.Common;
using Zenranix.Modeler.Integration.DataContract.Parsers;
using Zenranix.Modeler.Integration.DataContract.Schema;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.CommandLine;

namespace Zenranix.Modeler.Integration
{
	[Service]
	public class ODataMetadataReader : IODataMetadataReader
	{
		private readonly IMetadataReferenceReader referenceReader;
		private readonly IDataContractParser parser;
		private readonly HashSet<Reason> allowedReasons;
		private readonly bool enableNonCountableEntities;

		public ODataMetadataReader(IMetadataReferenceReader referenceReader, IDataContractParser parser,
			IEnumerable<IPlatformSupportFilter> platformSupportFilters, IOptionProvider optionProvider)
		{
			this.referenceReader = referenceReader;
			this.parser = parser;
			// Builds the union of all filters' allowed reasons, with duplicates collapsing in the
			// set.
			var hashSet = new HashSet<Reason>();
			foreach (Reason item in from filter in platformSupportFilters
				from reason in filter.AllowedReasons()
				select reason)
			{
				hashSet.Add(item);
			}
			allowedReasons = hashSet;
			// Read once at construction, so later option changes are not seen.
			enableNonCountableEntities = optionProvider.Options.IsOptionSpecified<EnableNonCountableEntitiesOption>();
		}

		public Option<ODataMetadata> Read(System.Uri uri,
			IAskForCredentials askForCredentials)
		{
			return Read(uri, Option.From(askForCredentials));
		}

		private Option<ODataMetadata> Read(System.Uri uri, Option<IAskForCredentials> askForCredentials)
		{
			// With a prompt, the reference reader can return no value on cancel. Without one, its
			// result is wrapped, so only the prompting path can yield an empty option.
			Option<(string content, IList<MetadataReference> references)> referencedContent = askForCredentials
				.HasValue
				? referenceReader.Read(uri, askForCredentials.Value)
				: Option.Some(referenceReader.Read(uri));

			return referencedContent.Select(r =>
			{
				var (content, references) = r;
				return Read(content, references.ToList(),
					MetadataHasher.From(content, references));
			});
		}

		/// <summary>
		/// metadataHash defaults to null, so metadata built from text carries no hash unless one is
		/// passed.
		/// </summary>
		public ODataMetadata Read(string content,
			IList<MetadataReference> references, string metadataHash = null)
		{
			var contractParseResult = parser.Parse(
				new SchemaMetadataReference(content, references.ToList()),
				enableNonCountableEntities);
			ApplyFilters(contractParseResult.Schema);
			
			var result = new ODataMetadata(contractParseResult.Schema, contractParseResult.DataContractType)
			{
				Content = content,
				Hash = metadataHash
			};
			result.MetadataReferences.AddRange(references);
			return result;
		}

		private void ApplyFilters(ISchema schema)
		{
			// Keeps only reasons that no filter allows. For example, reasons {A, B} with A allowed
			// become {B}, and a fully allowed set becomes empty.
			PlatformSupport Filter(PlatformSupport input)
			{
				return PlatformSupport.Create(
					input.Reasons.Where(r => !allowedReasons.Contains(r))
				);
			}

			foreach (var entity in schema.Entities)
			{
				entity.PlatformSupport = Filter(entity.PlatformSupport);
				foreach (var attribute in entity.Attributes)
				{
					attribute.PlatformSupport = Filter(attribute.PlatformSupport);
				}
			}
			foreach (var association in schema.Associations)
			{
				association.PlatformSupport = Filter(association.PlatformSupport);
			}
		}
		
		public IEnumerable<MetadataReference> ReadReferences(string content, IList<string> unstructuredReferences)
		{
			// With no includes this returns an empty sequence without calling the parser.
			// Otherwise the parser restructures the include texts against the contract.
			return unstructuredReferences.Any()
				? parser.RestructureReferences(content, unstructuredReferences.ToList())
					.Select(reference => MetadataReference.Create(reference, null))
				: [];
		}
	}
}
