/*
 * Model document that keeps an imported XML schema as a list of stored entries plus a file path.
 * SchemaImporter turns the entries into a Schema on demand. That schema is cached, together with
 * the root elements derived from it, and replacing the entries or the schema clears both caches.
 * Check reports a schema with no entries, import errors, and value elements allowed more than 100
 * times.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Xml;
using System.Xml.Schema;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Integration
{
	/// <summary>
	/// Represents an XML Schema
	/// </summary>
	[ModelClass("XmlSchemas", "XmlSchema", SdkName = "XmlSchemas$XmlSchema")]
	public sealed class MxXmlSchema : MxSchema
	{
		public const string DEFAULT_FILE_PATH = "";

		private readonly UndoAwareList<MxXmlSchemaEntry> entries;

		private readonly UndoAware<string> _filePath;
		
		/// <summary>
		/// Lazily built from the entries; ClearCache resets both this and rootElements.
		/// </summary>
		private Schema? schema;
		
		private IList<IElement>? rootElements;

		[Browsable(false)]
		public XmlSchemaIdentifier Identifier => new XmlSchemaIdentifier(GetModule().Identifier, base.Name);

		public MxXmlSchemaMap GetSchemaMap()
		{
			MxXmlSchemaMap mxXmlSchemaMap = new MxXmlSchemaMap();
			// Builds a new map filled from the stored entries.
			ListUtil.AddRange(mxXmlSchemaMap.Entries, DbSchemaEntries);
			return mxXmlSchemaMap;
		}

		public void SetSchemaMap(MxXmlSchemaMap mxXmlSchemaMap)
		{
			DbSchemaEntries.Clear();
			ListUtil.AddRange(DbSchemaEntries, mxXmlSchemaMap.Entries);
			// Clearing the cache makes the next GetSchema re-import the replaced entries.
			ClearCache();
		}
		
		public void SetSchema(Schema? newSchema)
		{
			// The cache must be cleared before assigning, otherwise ClearCache would null the new
			// schema. Root elements are recomputed on the next read.
			ClearCache();
			this.schema = newSchema;
		}

		private void ClearCache()
		{
			this.schema = null;
			this.rootElements = null;
		}

		/// <summary>
		/// Returns the cached schema, or imports the stored entries. The import can throw
		/// XmlSchemaException, which RootElements and Check catch. A null result is not cached, so
		/// the next call imports again.
		/// </summary>
		public Schema? GetSchema()
		{
			if (this.schema != null)
			{
				return this.schema;
			}
			MxXmlSchemaMap schemaMap = GetSchemaMap();
			SchemaImporter schemaHandler = new SchemaImporter();
			this.schema = schemaHandler.ImportSchemas(schemaMap);
			return this.schema;
		}

		public IList<IElement> RootElements
		{
			get
			{
				// A failed import caches an empty list, so the import is not retried until the
				// cache is cleared.
				if (this.rootElements == null)
				{
					Schema? schema;
					try
					{
						schema = this.GetSchema();
					}
					catch (XmlSchemaException)
					{
						this.rootElements = new List<IElement>();
						return this.rootElements;
					}
					this.rootElements = GetUncachedRootElements(schema);
				}
				return this.rootElements.ReadOnly();
			}
		}

		public IList<IElement> GetUncachedRootElements(Schema? newSchema)
		{
			List<IElement> list = new List<IElement>();
			// newSchema must be non-null. Each top-level schema element becomes one XmlElement, in
			// schema order.
			foreach (ISchemaElement schemaElement in newSchema.SchemaElements)
			{
				XmlElement element = XmlElementFactory.Create(schemaElement);
				list.Add(element);
			}
			return list;
		}

		public override void Check(IProblems problems)
		{
			base.Check(problems);
			// With no entries there is nothing to import, so only this error is reported.
			if (!this.DbSchemaEntries.Any())
			{
				problems.AddError(ProblemDescriptions.CE0292__PLEASE_IMPORT_XSD_FILE).At(this);
				return;
			}
			Schema? schema = null;
			try
			{
				schema = this.GetSchema();
			}
			catch (XmlSchemaException ex)
			{
				problems.AddError(ProblemDescriptions.CE6547__XML_SCHEMA_ERROR(ex.Message)).At(this);
			}
			// Occurrence limits are checked only when the import succeeded.
			if (schema != null)
			{
				CheckMaxOccurs(problems, schema);
			}
		}

		private void CheckMaxOccurs(IProblems problems, Schema? newSchema)
		{
			IEnumerable<ISchemaElement> collection = newSchema.CollectSchemaElements();
			foreach (ISchemaElement item in collection)
			{
				// Example: a value element with maxOccurs 101 gets a warning, and one with 100
				// does not. Null items are skipped.
				if (item != null && item.ElementType == ElementType.Value && item.MaxOccurs > 100)
				{
					problems.AddWarning(ProblemDescriptions.CW0060__ELEMENT_MAXIMUM_OCCURRENCE_GREATER_THAN_100(item.XmlQualifiedName)).At(this);
				}
			}
		}
		
		public MxXmlSchema(Zenranix.Modeler.Projects.IFolder container, string name)
			: base(container, name)
		{
			this.entries = new UndoAwareList<MxXmlSchemaEntry>(this);
			this._filePath = new UndoAware<string>(this, "", false);
		}

		/// <summary>
		/// Marked as used implicitly; creates a schema with an empty name.
		/// </summary>
		[UsedImplicitly]
		private MxXmlSchema(Zenranix.Modeler.Projects.IFolder container)
			: this(container, "")
		{
		}

		/// <summary>
		/// This is the live undo-aware list. Editing it directly does not clear the caches, while
		/// SetSchemaMap does.
		/// </summary>
		[ModelProperty("SchemaContentss", RetentionType.Ast, SdkName = "entries")]
		public IList<MxXmlSchemaEntry> DbSchemaEntries => entries;

		[ModelProperty("FilePath", RetentionType.Ast, SdkName = "filePath")]
		public string FilePath
		{
			get
			{
				return _filePath.Value;
			}
			set
			{
				_filePath.Value = value;
			}
		}

		public override string GetHelpPageName()
		{
			return "xml-schemas";
		}
	}
}
