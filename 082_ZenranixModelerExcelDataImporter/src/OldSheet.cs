/*
 * A persisted model object registered as the Sheet class and held by a Template. It stores a list
 * of column-attribute mappings, a Reference, header and data start rows, and an entity identifier.
 * Unlike Template, it uses plain auto-properties rather than UndoAware wrappers.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Storage;
using System.Collections.Generic;

namespace Zenranix.Modeler.ExcelDataImporter.Model
{
	[ModelClass( "ExcelDataImporter", "Sheet", SdkName="ExcelDataImporter$Sheet" )]
	public sealed class OldSheet : DocumentObject<Template>
	{
		/// <summary>
		/// This starts as an empty list, so a fresh instance never returns null unless null is
		/// assigned.
		/// </summary>
		[ModelProperty( "ColumnAttributeMappings", RetentionType.Persistent, SdkName="columnAttributeMappings" )]
		public IList<ColumnAttributeMapping> OldColumnAttributeMappings { get; set; } = new List<ColumnAttributeMapping>();

		public OldSheet( Template container )
			: base( container )
		{
		}

		[ModelProperty( "Reference", RetentionType.Persistent, SdkName="reference" )]
		public Reference OldReference { get; set; }

		/// <summary>
		/// Neither row setting is range-checked, and nothing ties it to OldDataRowStartsAt.
		/// </summary>
		[ModelProperty( "HeaderRowStartsAt", RetentionType.Persistent, SdkName = "headerRowStartsAt" )]
		public int OldHeaderRowStartsAt { get; set; }

		[ModelProperty("DataRowStartsAt", RetentionType.Persistent, SdkName = "dataRowStartsAt")]
		public int OldDataRowStartsAt { get; set; }

		[ModelProperty("Entity", RetentionType.Persistent, SdkName = "entity")]
		public EntityIdentifier OldEntityId { get; set; }
	}
}
