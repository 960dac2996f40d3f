/*
 * Tracks one drag at a time. Starting a drag stores the dragged objects in a list with a fresh
 * Guid, and only that Guid's text travels in the platform data object, as Unicode text. On the
 * drop side, GetAll and GetSingle read the text back and return the stored objects only when it
 * parses to the current Guid, so data from another drag or plain dragged text yields nothing.
 * DragStarted and DragEnded bracket the operation. The ById methods drive the same state without
 * calling DoDragDrop.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using System.Runtime.InteropServices;
using Eto.Forms;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Controls.DragDrop
{
    [Service]
    public class DragDropHelper : IDragDropHelper
    {
        public const string UNICODE_TEXT_FORMAT = "UnicodeText";
        private readonly IGuiThreadExecutor guiThreadExecutor;
        /// <summary>
        /// Holds only the current drag's objects. Each SetDragDropData clears the list before
        /// filling it, so a new drag replaces the old one.
        /// </summary>
        private readonly IList<object> draggedObjects = new List<object>();

        /// <summary>
        /// Reset to Guid.Empty when a drag ends or fails to start. The object list is left filled,
        /// so this reset is what stops later reads from matching the old drag's id.
        /// </summary>
        private Guid dragDropGuid;

        public event EventHandler<DragStartedEventArgs> DragStarted;
        public event EventHandler DragEnded;

        public DragDropHelper(IGuiThreadExecutor guiThreadExecutor)
        {
            this.guiThreadExecutor = guiThreadExecutor;
        }

        #region Handling Eto Drag Objects

        public IEnumerable<TElement> GetAll<TElement>(DataObject dataObject)
        {
            if (!IsGuidCorrect(dataObject))
                return Enumerable.Empty<TElement>();

            return draggedObjects.OfType<TElement>();
        }

        public TElement GetSingle<TElement>(DataObject dataObject)
        {
            if (!IsGuidCorrect(dataObject))
                return default;

            // The list is filtered by type first, so objects of other types in the same drag do
            // not count toward the single match.
            return draggedObjects.OfType<TElement>().SingleOrDefaultSafe(_ => true);
        }

        public IEnumerable<TElement> GetAll<TElement>(ILegacyDragDropObject legacyDragDropObject) where TElement : class
        {
            if (!IsGuidCorrect(legacyDragDropObject))
                return Enumerable.Empty<TElement>();

            return draggedObjects.OfType<TElement>();
        }

        public TElement GetSingle<TElement>(ILegacyDragDropObject legacyDragDropObject) where TElement : class
        {
            // The class constraint lets this overload return null directly, where the DataObject
            // overload returns default.
            if (!IsGuidCorrect(legacyDragDropObject))
                return null;

            return draggedObjects.OfType<TElement>().SingleOrDefaultSafe(_ => true);
        }

        private bool IsGuidCorrect(IDataObject dataObject) => IsGuidCorrect(dataObject.GetString(UNICODE_TEXT_FORMAT));
        /// <summary>
        /// The legacy object's Unicode text entry is cast to string; a null entry passes the cast
        /// and then fails to parse.
        /// </summary>
        private bool IsGuidCorrect(ILegacyDragDropObject legacyDragDropObject) => IsGuidCorrect((string)legacyDragDropObject.GetData(UNICODE_TEXT_FORMAT));

        /// <summary>
        /// Text that is not a Guid, such as ordinary dragged text or a null entry, fails TryParse
        /// and so never matches.
        /// </summary>
        private bool IsGuidCorrect(string guidString) => Guid.TryParse(guidString, out var guid) && IsGuidCorrect(guid);

        private bool IsGuidCorrect(Guid guid) => dragDropGuid == guid;

        #endregion

        #region Starting/Ending Drag Drop Operations

        public void StartDragDrop<TElement>(Control control, IEnumerable<TElement> data, DragEffects allowedEffects)
        {
            var dragId = Guid.NewGuid();
            // Data and Guid are stored before the drag starts, so DragStarted handlers and any
            // drop target see the new objects.
            SetDragDropData(dragId, data);
            DoStartDragDrop(control, allowedEffects, dragId);
        }

        public void StartDragDrop<TElement>(Control control, TElement data, DragEffects allowedEffects)
        {
            var dragId = Guid.NewGuid();
            SetDragDropData(dragId, data.Singleton());
            DoStartDragDrop(control, allowedEffects, dragId);
        }

        private void DoStartDragDrop(Control control, DragEffects allowedEffects, Guid dragId)
        {
            var dataObject = new DataObject();
            // Only the Guid string goes into the data object; the objects themselves stay in this
            // helper's list.
            dataObject.SetString(dragId.ToString(), UNICODE_TEXT_FORMAT);

            try
            {
                // Subscribed before the drag begins so that its end is observed; OnDragEnd
                // unsubscribes itself.
                control.DragEnd += OnDragEnd;
                DragStarted?.Invoke(this, new DragStartedEventArgs(ImmutableArray.ToImmutableArray(draggedObjects)));
                // The drag itself is handed to the GUI thread executor rather than run directly on
                // the caller's thread.
                guiThreadExecutor.ExecuteAsync(() => control.DoDragDrop(dataObject, allowedEffects));
            }
            catch (Exception exception)
            {
                // On failure the handler is detached and the Guid cleared so no half-started drag
                // stays readable. After this cleanup a COMException is swallowed and anything else
                // is rethrown.
                control.DragEnd -= OnDragEnd;
                dragDropGuid = Guid.Empty;

                if (exception is not COMException)
                    throw;
            }
        }

        /// <summary>
        /// Detaches from the control that raised the event and raises DragEnded before clearing the
        /// Guid, so DragEnded handlers can still read the dragged objects.
        /// </summary>
        private void OnDragEnd(object sender, EventArgs e)
        {
            ((Control)sender).DragEnd -= OnDragEnd;
            DragEnded?.Invoke(this, EventArgs.Empty);
            dragDropGuid = Guid.Empty;
        }

        #endregion


        #region Remote/UI Thread drag drop operations

        /// <summary>
        /// This SetDragDropData overload is useful for multithreaded operations, because Drag and Drop operations
        /// must occur on the UI thread. For these multithreaded operations, you need to store the drag data separately in the 
        /// DragDropHelper (UI thread) and the RemoteDragDropHelper (background thread). This method ensures that the drag data is set correctly
        /// so that we can call GetAll and GetSingle to retrieve the data during the drag and dropping process.
        /// </summary>
        /// <typeparam name="TElement"></typeparam>
        /// <param name="dragId"> Id that you can keep track of</param>
        /// <param name="data">Consider checking your Ids to match up once you're calling the this method to set up these resources</param>
        public void SetDragDropData<TElement>(Guid dragId, IEnumerable<TElement> data)
        {
            dragDropGuid = dragId;
            draggedObjects.Clear();
            foreach (var element in data)
            {
                draggedObjects.Add(element);
            }
        }

        public void StartDragDropById<TElement>(Guid dragId, IEnumerable<TElement> data)
        {
            SetDragDropData(dragId, data);
            // Raises DragStarted as a real drag would, but starts no platform drag and subscribes
            // to no control, so only EndDragDropById ends it.
            DragStarted?.Invoke(this, new DragStartedEventArgs(ImmutableArray.ToImmutableArray(draggedObjects)));
        }

        public void EndDragDropById(Guid dragId)
        {
            // An id that no longer matches, because the drag was replaced or already ended, is
            // ignored and raises no DragEnded.
            if(!IsGuidCorrect(dragId))
                return;
            DragEnded?.Invoke(this, EventArgs.Empty);
            dragDropGuid = Guid.Empty;
        }

        #endregion
    }

    /// <summary>
    /// Carries the dragged objects as an immutable array copied when the drag starts, so later
    /// changes to the helper's list do not affect it.
    /// </summary>
    public class DragStartedEventArgs : EventArgs
    {
        public IReadOnlyList<object> Objects { get; }

        public DragStartedEventArgs(IReadOnlyList<object> objects)
        {
            Objects = objects;
        }
    }
}
