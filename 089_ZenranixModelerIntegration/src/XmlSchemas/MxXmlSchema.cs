/*
 * Model document holding one XML schema's imported XSD files as stored location and text pairs,
 * and exposing their parsed form. SetSchemaMap replaces the stored files and drops the cached
 * parse. GetSchema and GetRootElements parse lazily from the stored texts and reuse the result
 * until the next SetSchemaMap. Check reports a missing import as an error and warns about value
 * elements whose maxOccurs exceeds 100.
 */
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using System.ComponentModel;
using Zenranix.Common;

namespace Zenranix.Modeler.Integration.XmlSchemas
{
    /// <summary>
    /// XML schema representing the mapping between Zenranix entities and XML documents
    /// </summary>
	[ModelClass("XmlSchemas", "XmlSchema")]
	public class MxXmlSchema : NamedDocument
	{
		private string filePath;
		private readonly List<MxXmlSchemaContents> schemaContentss;
		private Schema _schema;
		/// <summary>
		/// Cache built from _schema by GetRootElements; ClearCache resets both together.
		/// </summary>
		private List<Element> rootElements;

		public MxXmlSchema(IFolder container, string name) : base(container, name)
		{
			filePath = "";
			schemaContentss = new List<MxXmlSchemaContents>();
		}

		[UsedImplicitly]
		private MxXmlSchema(IFolder container) : this(container, "")
		{
		}

		[ModelProperty("FilePath", RetentionType.DbColumn)]
		public string FilePath
		{
			get { return filePath; }
			internal set { filePath = value; }
		}

		[ModelProperty("SchemaContentss", RetentionType.DbColumn)]
		internal List<MxXmlSchemaContents> DbSchemaContentss
		{
			get { return schemaContentss; }
		}

		public XmlSchemaMap GetSchemaMap()
		{
			var schemaMap = new XmlSchemaMap();
			foreach (var schemaContent in schemaContentss)
			{
				schemaMap.Add(schemaContent.Location, schemaContent.Contents);
			}
			return schemaMap;
		}

		public void SetSchemaMap(XmlSchemaMap schemaMap)
		{
			// Clearing first makes this a full replacement; a null map leaves no files, which
			// Check then reports as an error.
			schemaContentss.Clear();
			if (schemaMap != null)
			{
				foreach (var kvp in schemaMap)
				{
					schemaContentss.Add(new MxXmlSchemaContents(this, kvp.Key, kvp.Value));
				}
			}
			// Without this, GetSchema and GetRootElements would keep returning the parse of the
			// previous files.
			ClearCache();
		}
		
		private void ClearCache()
		{
			_schema = null;
			rootElements = null;
		}

		public Schema GetSchema()
		{
			if (_schema != null)
			{
				return _schema;
			}
			XmlSchemaMap map = GetSchemaMap();
			_schema = new SchemaImporter().ImportSchemata(map);
			return _schema;
		}

		public ReadOnlyList<Element> GetRootElements()
		{
			if (rootElements != null)
			{
				return rootElements.ReadOnly();
			}

			rootElements = new List<Element>();

			Schema schema = GetSchema();
			foreach (SchemaElement schemaElement in schema.Elements)
			{
				// Each top-level schema element becomes a root Element; the list is built once and
				// handed out read-only.
				var rootElement = new Element(schemaElement, true);
				rootElements.Add(rootElement);
			}
			
			return rootElements.ReadOnly();
		}

		public Element FindRootElementByName(string rootElementName)
		{
			// Matches on the qualified name's string form and returns null when no root element
			// has that name.
			return GetRootElements().FirstOrDefault(e => e.QualifiedName.ToString() == rootElementName);
		}

		public override void Check(Problems problems)
		{
			base.Check(problems);

			if (schemaContentss.Count == 0)
			{
				problems.AddError("Please import an XSD file.").At(this);
			}
			else
			{
				CheckMaxOccurs(problems, GetSchema());
			}
		}

		private void CheckMaxOccurs(Problems problems, Schema schema)
		{
			var schemaElements = schema.CollectSchemaElements();
			foreach (var schemaElement in schemaElements)
			{
				// Only value elements are checked: maxOccurs="101" warns and 100 does not. Null
				// entries from CollectSchemaElements are skipped.
				if (schemaElement != null && schemaElement.ElementType == ElementType.Value && schemaElement.MaxOccurs > 100)
				{
					problems.AddWarning("Element '{0}' has a maximum occurrence that is greater than 100. This could severely impact the performance of the Zenranix XML mapper. Please use 'maxOccurs=\"unbounded\"' instead.", schemaElement.XmlQualifiedName).At(this);
				}
			}
		}

		public override string GetHelpPageName()
		{
			return "XML+Schemas";
		}

		[Browsable(false)]
		public XmlSchemaIdentifier XmlSchemaIdentifier
		{
			// Built from the module identifier plus the document name, so renaming the document
			// changes its identifier.
			get { return new XmlSchemaIdentifier(GetModule().Identifier, Name);}
		}

		[Browsable(false)]
		public override Identifier Identifier
		{
			get { return XmlSchemaIdentifier; }
		}
	}
}
