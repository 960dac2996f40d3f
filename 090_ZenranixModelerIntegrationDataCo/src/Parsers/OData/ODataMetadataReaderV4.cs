/*
 * Parses CSDL metadata together with its referenced documents into one V4 model. Each document is
 * parsed on its own with no references passed to the parser. The parsed models are then linked
 * through EdmModelBase's non-public AddReferencedModel, called by reflection. The stack holds the
 * chain of models currently being read, so each model is linked to its own references and to every
 * model above it in that chain.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using Microsoft.OData.Edm;
using Microsoft.OData.Edm.Csdl;

namespace Zenranix.Modeler.Integration.DataContract.Parsers.OData
{
	// inside the namespace, so that these V4 types come before the like-named ones of Zenranix.Modeler.Integration
	using Zenranix.Modeler.Integration.DataContract.Parsers.OData.V4;

	internal static class ODataMetadataReaderV4
	{
		/// <summary>
		/// Unknown attributes and elements are skipped instead of failing the parse.
		/// </summary>
		private static readonly CsdlReaderSettings settings = new CsdlReaderSettings
		{
			IgnoreUnexpectedAttributesAndElements = true,
		};

		public static EdmxModelV4 Read(string content, System.Collections.Generic.IReadOnlyCollection<IMetadataReference> references)
		{
			return new EdmxModelV4(ReadWithReferences(content, references, new Stack<IEdmModel>()));
		}

		/// <summary>
		/// Example: A references B, which references C. C is linked to B and A, the two models on
		/// the stack. B is linked to C, then to A. A is linked to B. The lazy Select is consumed
		/// inside the loop, while the model is still pushed.
		/// </summary>
		private static IEdmModel ReadWithReferences(
			string content,
			System.Collections.Generic.IReadOnlyCollection<IMetadataReference> references,
			Stack<IEdmModel> referencedBy)
		{
			IEdmModel result = Read(content);
			if (references.Any())
			{
				referencedBy.Push(result);
				foreach (var referencedModel in references.Select(r => ReadWithReferences(r.Content, r.References, referencedBy)))
				{
					AddReferencedModel(result, referencedModel);
				}
				referencedBy.Pop();
			}
			foreach (var referencingModel in referencedBy)
			{
				AddReferencedModel(result, referencingModel);
			}

			return result;
		}

		private static void AddReferencedModel(IEdmModel result, IEdmModel referencedModel)
		{
			typeof(EdmModelBase).GetMethod("AddReferencedModel", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
				.Invoke(result, new object[] { referencedModel });
		}

		private static IEdmModel Read(string content)
		{
			using (var stringReader = new StringReader(content))
			using (var xmlReader = XmlReader.Create(stringReader))
			{
				if (!CsdlReader.TryParse(xmlReader, Enumerable.Empty<IEdmModel>(), settings, out var model, out var errors))
				{
					// All parser error messages are joined, one per line, into the exception.
					throw new ParseException(string.Join(System.Environment.NewLine, errors.Select(err => err.ErrorMessage).ToArray()));
				}
				return model;
			}
		}
	}
}
