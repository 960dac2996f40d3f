/*
 * Defines a flag set for where an element is shown, and a group holding form elements and
 * children.
 */
using System;
using System.Collections.Generic;

namespace Zenranix.Modeler.Utility.Forms
{
    [Flags]
    public enum Target
    {
        None = 0,
        Form = 1,
        PropertyGrid = 2,
        /// <summary>
        /// Both has the value 3, so a bitwise AND with it matches Form or PropertyGrid.
        /// </summary>
        Both = Form | PropertyGrid
    }
    public interface IGroup : IHasChildren
    {
        IList<FormElement> Elements { get; }
    }
}
