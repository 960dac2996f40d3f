using Zenranix.DatabaseConnector.Library.Enums;

namespace Zenranix.DatabaseConnector.BuildExtension.Constants
{
	/// <summary>
	/// Query kinds as the int IDatabaseQuery.QueryType holds them, the same numbers as the
	/// library's QueryTypes that the editor stores.
	/// </summary>
	public static class QueryType
	{
		public const int Callable = (int)QueryTypes.Callable;
	}
}
