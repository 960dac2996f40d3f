using System.Collections.Generic;
namespace Zenranix.Modeler.UIFramework
{
    /// <summary>
    /// GUI agnostic interface describing the content of a form.
    /// This is maybe a TableSpec or a GroupBoxSpec depending on the form style.
    ///
    /// The UIFramework implementation of this interface should have a "Elements" per method
    /// and implement the Add method so it can be converted to a specific IUIFrameworkControl
    /// when necessary.
    /// </summary>
    public interface IGroup
    {
        /// <summary>
        /// Ordered elements of the group, in the order they are laid out.
        /// </summary>
        IList<FormElement> Elements { get; }
    }
}
