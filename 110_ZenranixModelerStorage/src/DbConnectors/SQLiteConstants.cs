namespace Zenranix.Modeler.Storage.DbConnectors
{
	/// <summary>
	/// Constants for sqlite error codes.
	/// </summary>
	public static class SQLiteConstants
	{
		/// <summary>
		/// The database file is locked.
		/// </summary>
		public const int SQLITE_BUSY = 5;
	}
}
