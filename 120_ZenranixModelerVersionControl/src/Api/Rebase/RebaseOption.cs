using System.ComponentModel;

namespace Zenranix.Modeler.VersionControl.Api.Rebase
{
    /// <summary>
    /// Each Description holds the command-line flag passed to the rebase command; None adds no
    /// flag.
    /// </summary>
    public enum RebaseOption
    {
        [Description("")]
        None,

        [Description("--continue")]
        Continue,

        [Description("--abort")]
        Abort,

        [Description("--skip")]
        Skip,

        // a new rebase, with no flag, as the rebase action starts one
        [Description("")]
        Step,

        [Description("--merge")]
        Merge,

        [Description("--interactive")]
        Interactive,
    }
}
