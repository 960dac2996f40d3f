using System;
using System.Collections;
using System.Linq;
using System.Windows.Forms;

namespace Zenranix.Modeler.Utility
{
    /// <summary>
    /// Drag and drop of model objects between the modeler's own controls. The data object that is
    /// dragged carries only a GUID (as text, and in the modeler's own data format); the objects
    /// stay here and are handed out to a drop whose data names that GUID.
    /// </summary>
    public static class DragDropUtil
    {
        /// <summary>
        /// The data format a modeler drag carries besides the text, so that editors can tell it from
        /// text dragged in from elsewhere.
        /// </summary>
        public const string MODELER_DATA_FORMAT = "StudioProData";

        private static readonly object sync = new object();
        private static Guid lastGuid;
        private static object lastData;

        /// <summary>
        /// Remembers the objects of the drag that the GUID names.
        /// </summary>
        public static void SetLastModelerData(Guid guid, object data)
        {
            lock (sync)
            {
                lastGuid = guid;
                lastData = data;
            }
        }

        /// <summary>
        /// The objects of the last drag that started in the modeler.
        /// </summary>
        public static object GetLastModelerData()
        {
            lock (sync)
            {
                return lastData;
            }
        }

        /// <summary>
        /// Whether the GUID is that of the last drag that started in the modeler.
        /// </summary>
        public static bool IsModelerDragDrop(Guid guid)
        {
            lock (sync)
            {
                return guid == lastGuid;
            }
        }

        /// <summary>
        /// Starts a drag of the objects from the control: the data object carries a new GUID that
        /// names them.
        /// </summary>
        public static DragDropEffects DoDragDropModelerByGuid(Control control, object data, DragDropEffects allowedEffects)
        {
            var guid = Guid.NewGuid();
            SetLastModelerData(guid, data);
            var dataObject = new DataObject();
            dataObject.SetData(DataFormats.UnicodeText, guid.ToString());
            dataObject.SetData(MODELER_DATA_FORMAT, guid.ToString());
            return control.DoDragDrop(dataObject, allowedEffects);
        }

        /// <summary>
        /// The objects that a dropped data object names; null when it is no drag of the modeler's.
        /// </summary>
        public static object GetModelerData(IDataObject dataObject)
        {
            if (dataObject == null)
                return null;
            var text = (dataObject.GetData(MODELER_DATA_FORMAT) ?? dataObject.GetData(DataFormats.UnicodeText)) as string;
            return Guid.TryParse(text, out var guid) && IsModelerDragDrop(guid) ? GetLastModelerData() : null;
        }

        /// <summary>
        /// The objects that a dropped Eto data object names; null when it is no drag of the modeler's.
        /// </summary>
        public static object GetModelerData(Eto.Forms.DataObject dataObject)
        {
            var text = dataObject?.GetString(MODELER_DATA_FORMAT) ?? dataObject?.GetString(DataFormats.UnicodeText);
            return Guid.TryParse(text, out var guid) && IsModelerDragDrop(guid) ? GetLastModelerData() : null;
        }

        /// <summary>
        /// The dropped object of type T: the dragged object itself, or the only one of that type
        /// among several dragged objects; null otherwise.
        /// </summary>
        public static T GetModelerData<T>(IDataObject dataObject) where T : class
        {
            return ElementOf<T>(GetModelerData(dataObject));
        }

        /// <summary>
        /// As GetModelerData&lt;T&gt; of a WinForms data object, for a dropped Eto data object.
        /// </summary>
        public static T GetModelerData<T>(Eto.Forms.DataObject dataObject) where T : class
        {
            return ElementOf<T>(GetModelerData(dataObject));
        }

        private static T ElementOf<T>(object data) where T : class
        {
            if (data is T element)
                return element;
            if (data is IEnumerable elements && !(data is string))
            {
                var matching = elements.OfType<T>().Take(2).ToList();
                return matching.Count == 1 ? matching[0] : null;
            }
            return null;
        }
    }
}
