/*
 * Holds the stored record of one resource of an old published OData service, under the stored type
 * name PublishedRestResourceImpl. It keeps the path, exposed name, summary, description, paging
 * settings, one mode object for each of update, insert, delete and read, query options and an
 * Updatable flag.
 */
using Zenranix.Modeler.Storage;

namespace Zenranix.Modeler.Integration
{
	[ModelClass("Rest", "PublishedRestResourceImpl", IndependentProperties = true)]
	public sealed class OldPublishedODataResource : PublishedResource<OldPublishedODataService>
	{
		public OldPublishedODataResource(OldPublishedODataService container) : base(container) { }

		[ModelProperty("Path", RetentionType.Model)]
		public string OldPath { get; set; }

		[ModelProperty("ExposedName", RetentionType.Model)]
		public string OldExposedName { get; set; }

		[ModelProperty("Summary", RetentionType.Model)]
		public string OldSummary { get; set; }

		[ModelProperty("Description", RetentionType.Model)]
		public string OldDescription { get; set; }

		[ModelProperty("UsePaging", RetentionType.Model)]
		public bool OldUsePaging { get; set; }

		/// <summary>
		/// The page size is stored next to UsePaging, and no link between the two is enforced here.
		/// </summary>
		[ModelProperty("PageSize", RetentionType.Model)]
		public int OldPageSize { get; set; }

		/// <summary>
		/// Update, insert and delete all use the abstract OldChangeMode type. Each can hold an
		/// OldChangeSource, an OldChangeNotSupported or an OldCallMicroflowToChange.
		/// </summary>
		[ModelProperty("UpdateMode", RetentionType.Model)]
		public OldChangeMode OldUpdateMode { get; set; }

		[ModelProperty("InsertMode", RetentionType.Model)]
		public OldChangeMode OldInsertMode { get; set; }

		[ModelProperty("DeleteMode", RetentionType.Model)]
		public OldChangeMode OldDeleteMode { get; set; }

		/// <summary>
		/// This can hold an OldReadSource or an OldCallMicroflowToRead.
		/// </summary>
		[ModelProperty("ReadMode", RetentionType.Model)]
		public OldReadMode OldReadMode { get; set; }

		[ModelProperty("QueryOptions", RetentionType.Model)]
		public OldQueryOptions OldQueryOptions { get; set; }

		[ModelProperty("Updatable", RetentionType.Model)]
		public bool OldUpdatable { get; set; }
	}
}
