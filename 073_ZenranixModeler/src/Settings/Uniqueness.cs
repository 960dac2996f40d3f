/*
 * Lists two uniqueness options, each labelled through a Description attribute; Database's label
 * marks it recommended.
 */
using System.ComponentModel;

namespace Zenranix.Modeler.Settings
{
    enum Uniqueness
    {
        [Description("Runtime")]
        Runtime = 0,
        [Description("Database (recommended)")]
        Database = 1,
    }
}
