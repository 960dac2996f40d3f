using System;
using System.Collections.Generic;

namespace Zenranix.Modeler.WebUI.Forms.Documents.Bases
{
    /// <summary>
    /// What the views of one open page remember about its elements while it is shown, and that
    /// is no part of the model: the active tab page, the shown list view template, a caption
    /// being edited. Values are kept per element and key; Changed tells the editor to pass them on.
    /// </summary>
    public sealed class ViewState
    {
        private readonly Dictionary<(object Element, string Key), object> values = new Dictionary<(object Element, string Key), object>();

        /// <summary>
        /// Raised after a value is stored.
        /// </summary>
        public event Action Changed;

        /// <summary>
        /// The value stored for the element under the key, null when none is.
        /// </summary>
        public object Get(object element, string key)
        {
            return values.TryGetValue((element, key), out var value) ? value : null;
        }

        public void Store(object element, string key, object value)
        {
            values[(element, key)] = value;
            Changed?.Invoke();
        }
    }
}
