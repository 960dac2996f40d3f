/*
 * Holds XML schema text as model objects and groups them into a map keyed by location. An entry
 * can be built from a parsed XmlSchema, with empty strings used for a missing target namespace or
 * source URI, or from plain strings. MxXmlSchemaMap keeps a list of entries that have no
 * container. Adding a location that is already present overwrites that entry's namespace and
 * contents instead of appending a second entry.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Schema;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using Zenranix.Common;

namespace Zenranix.Modeler.Integration.XmlSchemas {
	[ModelClass("XmlSchemas", "XmlSchemaContents")]
	public class MxXmlSchemaEntry : DocumentObject<IDocumentObject> {
		/// <summary>
		/// A null schema gives an entry whose three properties are all empty strings.
		/// </summary>
		public MxXmlSchemaEntry(IDocumentObject container, XmlSchema schema) : base(container) {
			TargetNamespace = "";
			Location = "";
			Contents = "";
			if (schema != null) {
				if (schema.TargetNamespace != null)
					TargetNamespace = schema.TargetNamespace;
				if (schema.SourceUri != null)
					Location = schema.SourceUri;
				Contents = XmlSchemaUtil.GetContents(schema);
			}
		}

		public MxXmlSchemaEntry(IDocumentObject container, string targetNamespace, string location, string contents)
			: base(container) {
			TargetNamespace = targetNamespace;
			Location = location;
			Contents = contents;
		}

		[UsedImplicitly] // UsedImplicitly because it's used by the xml serialization
		private MxXmlSchemaEntry(IDocumentObject container) : this(container, string.Empty, string.Empty, string.Empty) { }

		[ModelProperty("TargetNamespace", RetentionType.RetainAlways)]
		public string TargetNamespace { get; set; }

		[ModelProperty("Location", RetentionType.RetainOnCopy)]
		public string Location { get; set; }

		[ModelProperty("Contents", RetentionType.RetainOnCopy)]
		public string Contents { get; set; }
	}


	public class MxXmlSchemaMap {
		public const string ROOT_KEY = "";

		private readonly List<MxXmlSchemaEntry> entries;

		public MxXmlSchemaMap() {
			entries = new List<MxXmlSchemaEntry>();
		}

		/// <summary>
		/// Returns the live list, so callers can add or remove entries directly, without the
		/// per-location replacement done by Add.
		/// </summary>
		public IList<MxXmlSchemaEntry> Entries
		{
			get { return entries; }
		}


		/// <summary>
		/// Works as an upsert keyed by exact, case-sensitive location. For example, adding "a.xsd"
		/// twice leaves one entry that holds the second call's namespace and contents; its location
		/// is unchanged.
		/// </summary>
		public void Add(string targetNamespace, string location, string contents) {
			var entry = GetEntry(location);
			if (entry != null) {
				entry.TargetNamespace = targetNamespace;
				entry.Contents = contents;
			}
			else {
				// Entries created by the map have a null container.
				var e = new MxXmlSchemaEntry(null, targetNamespace, location, contents);
				entries.Add(e);
			}
		}

		public bool ContainsLocation(string location) {
			return entries.Any(e => e.Location == location);
		}

		private MxXmlSchemaEntry GetEntry(string location) {
			return entries.FirstOrDefault(e => e.Location == location);
		}

		/// <summary>
		/// Returns an empty string, not null, when no entry has this location, so a missing
		/// location looks the same as empty contents; ContainsLocation tells the two apart.
		/// </summary>
		public string GetContents(string location) {
			var entry = GetEntry(location);
			if (entry == null) {
				return string.Empty;
			}
			return entry.Contents;
		}
	}

}
