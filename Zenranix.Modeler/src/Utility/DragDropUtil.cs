using System;
using System.Collections;
using WF = System.Windows.Forms;

namespace Zenranix.Modeler.Utility
{
    /// <summary>
    /// The modeler's own drag and drop: the dragged objects stay in this process and only a GUID
    /// travels as the drag's text (Unicode text format); a drop whose text is the GUID of the last
    /// drag gets the objects back. Written from its callers (015 DragDropHelper and the domain
    /// model editor, 029 Tree, 013/122/123 web editors, 040, 073, 089).
    /// </summary>
    public static class DragDropUtil
    {
        private static Guid lastGuid;
        private static object lastData;

        /// <summary>
        /// Remembers the objects of the drag that carries the given GUID.
        /// </summary>
        public static void SetLastModelerData(Guid guid, object data)
        {
            lastGuid = guid;
            lastData = data;
        }

        /// <summary>
        /// The objects of the last drag started in the modeler.
        /// </summary>
        public static object GetLastModelerData() => lastData;

        /// <summary>
        /// True when the GUID is the one of the last drag started in the modeler.
        /// </summary>
        public static bool IsModelerDragDrop(Guid guid) => lastData != null && guid == lastGuid;

        /// <summary>
        /// The dragged objects when the data's text is the GUID of the last modeler drag; else null.
        /// </summary>
        public static object GetModelerData(WF.IDataObject dataObject) =>
            GetModelerData(dataObject?.GetData(WF.DataFormats.UnicodeText) as string);

        public static object GetModelerData(Eto.Forms.DataObject dataObject) =>
            GetModelerData(dataObject?.GetString(WF.DataFormats.UnicodeText));

        /// <summary>
        /// The dragged object of the given type: the data itself, or the one such object among the
        /// dragged objects.
        /// </summary>
        public static TElement GetModelerData<TElement>(WF.IDataObject dataObject) where TElement : class
        {
            var data = GetModelerData(dataObject);
            if (data is TElement element)
            {
                return element;
            }

            return data is IEnumerable elements ? System.Linq.Enumerable.OfType<TElement>(elements).SingleOrDefaultSafe() : null;
        }

        /// <summary>
        /// Starts a WinForms drag of the objects from the control, with a new GUID as its text.
        /// </summary>
        public static WF.DragDropEffects DoDragDropModelerByGuid(WF.Control control, object data, WF.DragDropEffects allowedEffects)
        {
            var guid = Guid.NewGuid();
            SetLastModelerData(guid, data);
            return control.DoDragDrop(guid.ToString(), allowedEffects);
        }

        private static object GetModelerData(string text) =>
            Guid.TryParse(text, out var guid) && IsModelerDragDrop(guid) ? lastData : null;
    }
}
