using System;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using Zenranix.Modeler.Utility.Forms;
using Zenranix.Modeler.Utility.UIFramework.Specs.ControlSpecs;
using Zenranix.Modeler.Utility.UIFramework.Specs.ControlSpecs.EditControllers;
using Zenranix.Modeler.Utility.UIFramework.Forms;
using System.Drawing.Drawing2D;
using Zenranix.Common;


namespace Zenranix.Modeler.Utility.SelectorForms {
  /// <summary>
  /// Selection list that shows previews of the selectable objects. Raises the <see cref="SelectionChanged"/> event when the selection changes.
  /// Use the <see cref="AddSelectorControl{T}"/> method to add a selection list control to a form.
  /// </summary>
  public partial class PreviewSelectorControl : UserControl {
    /// <summary>
    /// Maps image-list positions to item indices: imageList.Images[k] holds the preview of
    /// items[retrievedItems[k]]. Previews are drawn lazily, in the order the list view requests
    /// them.
    /// </summary>
    private readonly List<int> retrievedItems;
    private IList<IPreviewProvider> items;

    /// <summary>
    /// Constructor
    /// </summary>
    public PreviewSelectorControl() {
      InitializeComponent();
      retrievedItems = new List<int>();

      listView.SelectedIndexChanged += (sender, args) => SelectionChanged();
      listView.ItemActivate += (sender, args) => ItemActivated();
    }

    ///<summary>
    /// Size of the preview bitmaps
    ///</summary>
    /// <remarks>Defaults is 32x32 pixels, which is tiny on most screens.</remarks>
    [PublicAPI]
    public Size PreviewSize {
      get { return imageList.ImageSize; }
      set { imageList.ImageSize = value; }
    }

    /// <summary>
    /// Raised if the one or more objects are selected (other than item activation).
    /// </summary>
    public event Action SelectionChanged = () => { };

    /// <summary>
    /// Raised if an item is activated (for example activated by double-clicking).
    /// </summary>
    public event Action ItemActivated = () => { };

    /// <summary>
    /// The selected object (null if no object is selected). Settable.
    /// </summary>
    public object Selection {
      get {
        // Null when no item or several items are selected.
        return listView.SelectedIndices.Count != 1 ? null : items[listView.SelectedIndices[0]];
      }
      set {
        // A value not found in items leaves the current selection unchanged.
        var index = EnumerableUtil.IndexOf<object>(items, value);
        if (index >= 0) {
          listView.SelectedIndices.Clear();
          listView.SelectedIndices.Add(index);
        }
      } 
    }

    /// <summary>
    /// Set the available items in the selection list
    /// </summary>
    [PublicAPI]
    public void SetItems(IEnumerable<IPreviewProvider> _items) {
      items = _items.ToList();
      retrievedItems.Clear();
      imageList.Images.Clear();
      // In virtual mode the list view pulls rows through RetrieveVirtualItem for every index below
      // this size.
      listView.VirtualListSize = items.Count;
    }

    private void listView_RetrieveVirtualItem(object sender, RetrieveVirtualItemEventArgs e) {
      // Linear lookup in the cache, so each item's preview is drawn only once.
      var itemIndex = retrievedItems.IndexOf(e.ItemIndex);
      var item = items[e.ItemIndex];

      if (itemIndex == -1) {
        var size = PreviewSize;
        // The bitmap matches PreviewSize so the image list does not rescale it. The white fill
        // gives the preview an opaque background.
        var image = new Bitmap(size.Width, PreviewSize.Height);
        var g = Graphics.FromImage(image);
        g.FillRectangle(Brushes.White, new Rectangle(new Point(0, 0), PreviewSize));
        g.SmoothingMode = SmoothingMode.HighQuality;
        item.Draw(g);
        imageList.Images.Add(image);
        // The new image's position equals the cache size before the add, which keeps
        // retrievedItems and imageList aligned.
        itemIndex = retrievedItems.Count;
        retrievedItems.Add(e.ItemIndex);
      }

      e.Item = new ListViewItem(item.Name, itemIndex);
    }

    /// <summary>
    /// Add a control that allows the user to select one of a set of items that provide previews.
    /// </summary>
    public static CustomControlSpec<PreviewSelectorControl> AddSelectorControl<T>(IGroup grp, IUIFrameworkForm form, IEnumerable<T> items, T initialSelection, Action<T> selectionChanged) where T : class, IPreviewProvider {
      return grp.AddUserControl<PreviewSelectorControl>(
        () => CreateControl(form, items, initialSelection, selectionChanged), 
        p => {},
        p => {},
        null).Resizable(true);
    }

    private static PreviewSelectorControl CreateControl<T>(IUIFrameworkForm form, IEnumerable<T> items, T initialSelection, Action<T> selectionChanged) where T : class, IPreviewProvider {
      var control = new PreviewSelectorControl();
      // Previews of 128x128 pixels in a control 320 pixels high.
      control.PreviewSize = new Size(128, 128);
      control.Height = 320;
      // Replaces the no-op handler. The form is rebuilt after the callback so its contents reflect
      // the new selection.
      control.SelectionChanged = () => {
        selectionChanged((T)control.Selection);
        form.RebuildContents();
      };

      // Items must be set before Selection, because the setter searches items.
      control.SetItems(items);
      control.Selection = initialSelection;

      return control;
    }
  }
}
