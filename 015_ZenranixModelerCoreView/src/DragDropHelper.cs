/*
 * Runs in-process drag and drop by keeping the dragged objects in memory and putting only a fresh
 * GUID, as Unicode text, into the drag data. StartDragDrop replaces the stored objects, makes a
 * new GUID, also hands the data to DragDropUtil, and then starts the drag. On drop, the Get
 * methods read the text back and return stored objects only if it parses to the current GUID. A
 * drop from an earlier drag or from outside the program therefore yields nothing, except on the
 * Windows Forms path, which falls back to DragDropUtil.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Runtime.InteropServices;
using Eto.Forms;
using Zenranix.Modeler.Controls.Tree;
using Zenranix.Modeler.Utility;

using WF = System.Windows.Forms;

namespace Zenranix.Modeler.Core.View
{
	[Service]
	public class DragDropHelper : IDragDropHelper
	{
		private readonly IList<object> draggedObjects = new List<object>();

		/// <summary>
		/// Regenerated on each drag start, so only drag data carrying this exact value unlocks
		/// draggedObjects.
		/// </summary>
		private Guid dragDropGuid;

		public IEnumerable<TElement> GetAll<TElement>(DataObject dataObject)
		{
			if (!IsGuidCorrect(dataObject))
				return Enumerable.Empty<TElement>();

			return draggedObjects.OfType<TElement>();
		}

		public TElement GetSingle<TElement>(DataObject dataObject)
		{
			if (!IsGuidCorrect(dataObject))
				return default(TElement);

			return draggedObjects.OfType<TElement>().SingleOrDefaultSafe();
		}

		public TElement GetSingle<TElement>(WF.IDataObject dataObject) where TElement : class
		{
			// On a mismatch this overload asks DragDropUtil for its stored modeler data instead of
			// returning null.
			if (!IsGuidCorrect(dataObject))
				return DragDropUtil.GetModelerData<TElement>(dataObject);

			return draggedObjects.OfType<TElement>().SingleOrDefaultSafe();
		}

		private bool IsGuidCorrect(IDataObject dataObject)
		{
			return IsGuidCorrect(dataObject.GetString(WF.DataFormats.UnicodeText));
		}

		private bool IsGuidCorrect(WF.IDataObject dataObject)
		{
			return IsGuidCorrect((string)dataObject.GetData(WF.DataFormats.UnicodeText));
		}

		private bool IsGuidCorrect(string guidString)
		{
			Guid receivedDragDropGuid;
			return Guid.TryParse(guidString, out receivedDragDropGuid) && dragDropGuid == receivedDragDropGuid;
		}

		public void StartDragDrop<TElement>(Control control, IEnumerable<TElement> data, DragEffects allowedEffects)
		{
			draggedObjects.Clear();
			foreach (var element in data)
				draggedObjects.Add(element);
			DoStartDragDrop(control, allowedEffects, data);
		}

		public void StartDragDrop<TElement>(Control control, TElement data, DragEffects allowedEffects)
		{
			draggedObjects.Clear();
			draggedObjects.Add(data);
			DoStartDragDrop(control, allowedEffects, data);
		}

		private void DoStartDragDrop(Control control, DragEffects allowedEffects, object data)
		{
			// Set before SetLastModelerData and the drag itself, so both carry the same GUID.
			dragDropGuid = Guid.NewGuid();

			DoLegacyDragDrop(dragDropGuid, data);

			var dragObject = new DataObject();
			dragObject.SetString(dragDropGuid.ToString(), WF.DataFormats.UnicodeText);
			try
			{
				control.DoDragDrop(dragObject, allowedEffects);
			}
			catch (COMException)
			{
				// Ignore "Requested clipboard operation did not succeed"
			}
		}

		private static void DoLegacyDragDrop<TElement>(Guid guid, TElement data)
		{
			DragDropUtil.SetLastModelerData(guid, data);
		}
	}
}
