/*
 * Tree node over a data member for editing its inclusion and naming. It carries the checked state,
 * names, optional and nillable flags, and warning and error messages. Each editable setting has a
 * Result-returning CanSet or CanToggle check, and CanSetIsChecked takes the intended value, so the
 * check can depend on the target state.
 */
using System.Collections.Generic;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Controls.Tree;
using Zenranix.Modeler.Deployment;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Integration
{
    public interface IDataMemberNode : INode<object>
    {
        bool IsChecked { get; set; }
        string Name { get; }
        string ExposedName { get; set; }
        string TopLevelName { get; }
        IEnumerable<string> WarningMessages { get; }
        Result CanSetExposedName { get; }
        Result CanSetExposedItemName { get; }
        Result CanSetIsOptional { get; }
        Result CanSetIsNillable { get; }
        Result CanToggleChecked { get; }
        Result CanSetIsChecked(bool value);
        Identifier DataMemberId { get; }
        bool IsCheckable { get; }
        bool IsOptional { get; set; }
        bool IsNillable { get; set; }
        IEnumerable<string> ErrorMessages { get; }
    }
}
