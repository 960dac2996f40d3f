/*
 * Lists the database kinds that can be chosen, each with a Description attribute that holds its
 * display text, such as the versions it covers.
 */
using System;
using System.ComponentModel;

namespace Zenranix.Modeler.Utility.Database
{
	public enum DatabaseType
	{
		[Description("Built-in database")]
		HSQLDB,
		[Description("Oracle 10.2 and later")]
		Oracle,
		[Description("PostgreSQL 8.2 and later")]
		PostgreSQL,
		[Description("Progress OpenEdge (ODBC)")]
		Progress,
		[Description("SQLite")]
		SQLite,
		[Description("SQL Server 2000")]
		SQLServer2000,
		[Description("SQL Server 2005 and later")]
		SQLServer2005
	}
}
