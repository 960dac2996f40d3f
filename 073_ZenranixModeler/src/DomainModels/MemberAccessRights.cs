/*
 * Access levels for an entity member, with Description attributes giving each one's display text,
 * such as "-" for None.
 */
using System.ComponentModel;
using Zenranix.Modeler.Controls.Tree;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.DomainModels
{
    public enum MemberAccessRights
    {
        [Description("-")]
        None = 0,

        [Description("Read")]
        ReadOnly = 1,

        [Description("Read, Write")]
        ReadWrite = 2,

    }
}
