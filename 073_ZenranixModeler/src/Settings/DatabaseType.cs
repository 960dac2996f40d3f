/*
 * Database engines a configuration can target. Description gives the label shown for each, and the
 * Db2 label marks it as no longer supported.
 */
using System.ComponentModel;

namespace Zenranix.Modeler.Settings
{
    public enum DatabaseType
    {
        [Description("Built-in database")]
        Hsqldb,
        [Description("IBM DB2 (No longer supported!)")]
        Db2,
        [Description("Microsoft SQL Server")]
        SqlServer,
        [Description("MySQL / MariaDB")]
        MySql,
        [Description("Oracle Database")]
        Oracle,
        [Description("PostgreSQL")]
        PostgreSql,
        [Description("SAP HANA")]
        SapHana,
    }
}
