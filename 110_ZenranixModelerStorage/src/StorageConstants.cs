/*
 * Names shared by the storage code: the unit table and its columns, the metadata table and its
 * columns, keys in serialized objects, and file and folder names.
 */
namespace Zenranix.Modeler.Storage
{
	public static class StorageConstants
	{
		public const string UNIT_TABLE_NAME = "Unit";
		public const string UNIT_ID_COLUMN_NAME = "UnitID";
		public const string CONTAINER_ID_COLUMN_NAME = "ContainerID";
		public const string CONTAINMENT_NAME_COLUMN_NAME = "ContainmentName";
		public const string TREE_CONFLICT_COLUMN_NAME = "TreeConflict";
		public const string CONTENTS_HASH_COLUMN_NAME = "ContentsHash";
		public const string CONTENTS_CONFLICTS_COLUMN_NAME = "ContentsConflicts";
		public const string CONTENTS_COLUMN_NAME = "Contents";

		/// <summary>
		/// Metadata table and column names start with an underscore, unlike the unit table names.
		/// </summary>
		public const string METADATA_TABLE_NAME = "_MetaData";
		public const string SCHEMA_HASH_COLUMN_NAME = "_SchemaHash";
		public const string BUILD_VERSION_COLUMN_NAME = "_BuildVersion";
		public const string PRODUCT_VERSION_COLUMN_NAME = "_ProductVersion";
		public const string FORMAT_VERSION_COLUMN_NAME = "_FormatVersion";
		public const string DISABLE_AUTO_MPR_V2_UPGRADE_COLUMN_NAME = "_DisableAutoMprV2Upgrade";

		/// <summary>
		/// The dollar prefix sets these keys apart from ordinary property names in a serialized
		/// object.
		/// </summary>
		public const string ID_PROPERTY_NAME = "$ID";
		public const string TYPE_PROPERTY_NAME = "$Type";

		public const string MPR_FILE_EXTENSION = ".mpr";
		/// <summary>
		/// The folder in which each unit's contents are kept as a file with the .mxunit extension.
		/// </summary>
		public const string UNIT_CONTENTS_DIRECTORY = "mprcontents";
		public const string MPR_NAME_FILE_NAME = "mprname";
		public const string UNIT_CONTENTS_FILE_EXTENSION = ".mxunit";

		public const string MPR_JOURNAL_FILE_NAME = "mprjournal";
		/// <summary>
		/// Built from the journal file name with a trailing underscore, giving "mprjournal_".
		/// </summary>
		public const string MPR_JOURNAL_FILE_NAME_PLACEHOLDER = MPR_JOURNAL_FILE_NAME + "_";
	}
}
