using System.ComponentModel;

namespace Zenranix.Modeler.Storage.Mpr
{
	/// <summary>
	/// SqLite Database <see href="https://sqlite.org/pragma.html">Pragma statements</see>.
	/// </summary>
	/// <remarks><see href="https://dba.stackexchange.com/questions/33995/identifying-messy-sqlite-databases">see this</see>.</remarks>
	public enum PragmaStatements
	{
		[Description("freelist_count")]
		FreeListCount,
		[Description("page_size")]
		PageSize
	}
}
