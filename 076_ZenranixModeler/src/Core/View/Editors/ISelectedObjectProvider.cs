using System;

namespace Zenranix.Modeler.Core.View.Editors
{
    public interface ISelectedObjectProvider
    {
        /// <summary>
        /// Raised when the selected object in the properties panel has changed.
        /// </summary>
        event Action SelectedObjectChanged;

        /// <summary>
        /// Typed as object, so consumers must check its type before use.
        /// </summary>
        object SelectedObject { get; }
    }
}
