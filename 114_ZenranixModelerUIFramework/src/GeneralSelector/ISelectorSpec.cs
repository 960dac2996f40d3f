using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.UIFramework.GeneralSelector
{
    /// <summary>
    /// Global static switch. It is shared by all callers and is not synchronized.
    /// </summary>
    public static class ProjectUpdateSwitch
    {
        /// <summary>
        /// Defaults to false, as static bools do.
        /// </summary>
        public static bool DoNotUpdate;
    }
}

namespace Zenranix.Modeler.UIFramework
{
    /// <summary>
    /// The spec equivalent of the <see cref="ISelector"/>.
    /// </summary>
    public interface ISelectorSpec
    {
        /// <summary>
        /// Untyped selection. currentSelection is the object to start from and may be the existing
        /// value.
        /// </summary>
        SelectorResult<object> SelectObjectUntyped(object currentSelection);
    }
}
