/*
 * A borderless, resizable popup that lists auto-completion candidates taken from an
 * AutoCompleteInfo, paints them itself on a canvas and raises ItemSelected when the highlighted
 * candidate is activated. Setting Info loads the filtered list, selects the first entry and widens
 * the form to the widest measured row. Keys handled in ProcessCmdKey and mouse clicks or wheel
 * turns either change the selected index or move a scroll bar, then repaint. The two scroll bar
 * values are the shared view state: the vertical value is the first visible row index and the
 * horizontal value is a pixel offset, and painting reads both. Dragging the bottom-right grip
 * resizes the form by hand.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Text;
using System.Linq;
using System.Windows.Forms;
using Zenranix.Modeler.Theming;
using Zenranix.Common.Util;
using Zenranix.Modeler.Controls.TextEditors;


namespace Zenranix.Modeler.Utility.TextEditor {
	public class AutoCompletionList : Form {
		private static readonly Font normalFont = new Font("Segoe UI", 9f);
		/// <summary>
		/// Bold is used for the parts of a caption that the Match marks as matching; measuring and
		/// drawing both use these two fonts, so widths agree.
		/// </summary>
		private static readonly Font boldFont = new Font(normalFont, FontStyle.Bold);

		private AutoCompleteInfo info;
		/// <summary>
		/// Each pair holds a candidate and its Match; a null Match means the caption is drawn and
		/// measured in the normal font only.
		/// </summary>
		private List<(AutoCompleteViewModel, Match)> autoCompletionViewModels = new List<(AutoCompleteViewModel, Match)>();
		/// <summary>
		/// -1 means no row is selected.
		/// </summary>
		private int selectedIndex = -1;
		private readonly int itemHeight = DpiUtil.DpiAware(18);
		private readonly int imageSize = DpiUtil.DpiAware(16);
		private readonly int padding = DpiUtil.DpiAware(2);
		/// <summary>
		/// Serves both as the scroll bar thickness and as the side of the square resize grip.
		/// </summary>
		private readonly int gripSize = DpiUtil.DpiAware(17);
		private static readonly Color highLightColor = Color.FromArgb(230, 244, 252);
		/// <summary>
		/// Pixel width of the widest row from CalculateItemWidths; it sets the horizontal scroll
		/// range and every row's drawn width.
		/// </summary>
		private int maxItemWidth;
		/// <summary>
		/// Drag state, meaningful only while resizing is true; mouse-up resets it.
		/// </summary>
		private Size originalSize = Size.Empty;
		private Point resizeStart = Point.Empty;
		private bool resizing = false;
		private System.ComponentModel.IContainer components;
		private Canvas itemCanvas;
		private HScrollBar hScrollBar;
		private TableLayoutPanel layoutPanel;
		private VScrollBar vScrollBar;
		private Panel borderPanel;

		public event Action<AutoCompleteViewModel> ItemSelected;

		public AutoCompletionList() {
			InitializeComponent();
			// Replaces the designer's fixed 17-pixel scroll bar thickness with the DPI-scaled grip
			// size.
			hScrollBar.Size = new Size(Width - gripSize, gripSize);
			vScrollBar.Size = new Size(gripSize, Height - gripSize);
			itemCanvas.MouseWheel += itemCanvas_MouseWheel;
		}

		/// <summary>
		/// The setter rebuilds the list at once, so info must not be null.
		/// </summary>
		internal AutoCompleteInfo Info { 
			get => info; 
			set {
				info = value;
				InitItems();
			}
		}

		/// <summary>
		/// The getter turns an index that no longer fits the list into -1; the setter accepts -1 up
		/// to Count - 1, scrolls the row into view and repaints.
		/// </summary>
		private int SelectedIndex {
			get {
				if(selectedIndex >= autoCompletionViewModels.Count) {
					selectedIndex = -1;
				}
				return selectedIndex;
			}
			set {
				if(value < -1 || value >= autoCompletionViewModels.Count) {
					throw new ArgumentOutOfRangeException(nameof(value));
				}
				selectedIndex = value;
				EnsureSelectionIsVisible();
				itemCanvas.Invalidate();
			}
		}

		private AutoCompleteViewModel SelectedItem {
			get =>
				SelectedIndex == -1 ? null : autoCompletionViewModels[SelectedIndex].Item1;
			set {
				// Looks up the first pair whose view model equals the given one under ==.
				SelectedIndex = autoCompletionViewModels.IndexOf(t => t.Item1 == value);
				itemCanvas.Invalidate();
			}
		}

		#region Events
		/// <summary>
		/// A row is selected only when the list is not empty. The width adds the vertical scroll
		/// bar and 5 pixels to the widest row.
		/// </summary>
		private void InitItems() {
			autoCompletionViewModels = info.FilteredViewModels;

			if(autoCompletionViewModels.Count > 0) {
				SelectedIndex = 0;
			}
			maxItemWidth = CalculateItemWidths();
			Width = maxItemWidth + vScrollBar.Width + 5;
		}

		private int CalculateItemWidths() {
			var max = 0;
			using(var graphics = itemCanvas.CreateGraphics()) {
				foreach(var (viewModel, match) in autoCompletionViewModels) {
					var captionWidth = MeasureCaptionTextWidth(viewModel.Caption, match, graphics);
					var typeInfoWidth = MeasureTypeInfoWidth(viewModel.TypeInfo, graphics);
					// At 100% scaling, a 16-pixel image, a 100-pixel caption and 50 pixels of type
					// info give 16 + 100 + 50 + 8 + 20 = 194.
					var width = Convert.ToInt32(imageSize + captionWidth + typeInfoWidth + 4 * padding + 20);
					max = Math.Max(max, width);
				}
			}
			return max;
		}

		/// <summary>
		/// Sums the bold widths of the matching parts and the normal widths of the others,
		/// mirroring how DrawCaptionText places them.
		/// </summary>
		private static int MeasureCaptionTextWidth(string caption, Match match, IDeviceContext graphics) {
			if(match == null) {
				return MeasureTextWidth(caption, normalFont, graphics);
			}
			var matchingParts = match.MatchingParts(caption);
			var nonMatchingParts = match.NonMatchingParts(caption);

			return new[] {
				matchingParts.Sum(b => MeasureTextWidth(b, boldFont, graphics)),
				nonMatchingParts.Sum(n => MeasureTextWidth(n, normalFont, graphics)),
			}.Sum();
		}

		/// <summary>
		/// The split keeps "[optional]" as a separate part, as DrawTypeInfoText does, and an empty
		/// split yields 0.
		/// </summary>
		private static int MeasureTypeInfoWidth(string typeInfo, IDeviceContext graphics) {
			return StringUtil
				.SplitKeepDelimiter(typeInfo, "[optional]")
				.Select(part => MeasureTextWidth(part, normalFont, graphics))
				.DefaultIfEmpty(0)
				.Sum();
		}

		/// <summary>
		/// An unbounded size and NoPadding give the plain glyph width, so parts measured one by one
		/// can be laid side by side.
		/// </summary>
		private static int MeasureTextWidth(string text, Font specificFont, IDeviceContext graphics) {
			var maxWidth = new Size(int.MaxValue, int.MaxValue);
			return TextRenderer.MeasureText(graphics, text, specificFont, maxWidth, TextFormatFlags.NoPadding).Width;
		}

		/// <summary>
		/// The scroll bars are updated first so that Maximum and LargeChange match the current list
		/// before Value is moved. With 5 visible rows, index 12 and value 3, 12 &gt;= 8, so the
		/// value becomes 12 + 1 - 5 = 8.
		/// </summary>
		private void EnsureSelectionIsVisible() {
			UpdateScrollBars();
			if(SelectedIndex == -1) {
				return;
			}
			if(SelectedIndex < vScrollBar.Value) {
				vScrollBar.Value = SelectedIndex;
			}
			if(SelectedIndex >= vScrollBar.Value + GetNumVisibleItems()) {
				vScrollBar.Value = SelectedIndex + 1 - GetNumVisibleItems();
			}
		}

		/// <summary>
		/// With Maximum one less than the content size and LargeChange equal to the view size, the
		/// reachable range is 0 to content minus view. For example, 20 items with 5 visible clamp
		/// the vertical value to 0..15.
		/// </summary>
		private void UpdateScrollBars() {
			hScrollBar.Maximum = maxItemWidth - 1;
			hScrollBar.LargeChange = itemCanvas.Width;
			hScrollBar.Enabled = (maxItemWidth > itemCanvas.Width);
			hScrollBar.Value = Math.Min(Math.Max(0, maxItemWidth - itemCanvas.Width), hScrollBar.Value);

			vScrollBar.Maximum = Math.Max(0, autoCompletionViewModels.Count - 1);
			vScrollBar.LargeChange = GetNumVisibleItems();
			vScrollBar.Enabled = (autoCompletionViewModels.Count > GetNumVisibleItems());
			vScrollBar.Value = Math.Min(Math.Max(0, autoCompletionViewModels.Count - GetNumVisibleItems()), vScrollBar.Value);
		}

		/// <summary>
		/// Y = 40 with 18-pixel rows gives row 2, and a scroll value of 3 makes it index 5. Points
		/// below the last row give null.
		/// </summary>
		private AutoCompleteViewModel GetItemAt(Point location) {
			var indx = location.Y / itemHeight;
			var itemIndex = vScrollBar.Value + indx;

			return itemIndex < autoCompletionViewModels.Count 
				? autoCompletionViewModels[itemIndex].Item1 
				: null;
		}

		/// <summary>
		/// Partial rows are not counted: a 100-pixel canvas with 18-pixel rows gives 5.
		/// </summary>
		private int GetNumVisibleItems() => itemCanvas.Height / itemHeight;

		/// <summary>
		/// Wraps from the first row, or from no selection, to the last row; MoveDown wraps from the
		/// last row back to 0.
		/// </summary>
		internal void MoveUp() {
			if(SelectedIndex > 0) {
				SelectedIndex--;
			} else {
				SelectedIndex = autoCompletionViewModels.Count - 1;
			}
		}

		internal void MoveDown() {
			if(SelectedIndex < autoCompletionViewModels.Count - 1) {
				SelectedIndex++;
			} else {
				SelectedIndex = 0;
			}
		}

		private void MoveLeft() {
			if(hScrollBar.Enabled) {
				hScrollBar.Value = Math.Max(0, hScrollBar.Value - hScrollBar.SmallChange);
				itemCanvas.Invalidate();
			}
		}

		private void MoveRight() {
			if(hScrollBar.Enabled) {
				hScrollBar.Value = Math.Min(hScrollBar.Maximum - hScrollBar.LargeChange, hScrollBar.Value + hScrollBar.SmallChange);
				itemCanvas.Invalidate();
			}
		}

		private void ScrollVertical(int deltaRows) {
			// This clamps only to Maximum; the UpdateScrollBars call in the next paint pulls the
			// value back to Count minus the visible rows.
			vScrollBar.Value = Math.Max(0, Math.Min(vScrollBar.Maximum, vScrollBar.Value + deltaRows));
			itemCanvas.Invalidate();
		}


		/// <summary>
		/// Moves by one screenful of rows, stopping at the first row or the last.
		/// </summary>
		internal void PageUp() {
			SelectedIndex = Math.Max(0, SelectedIndex - GetNumVisibleItems());
		}

		internal void PageDown() {
			SelectedIndex = Math.Min(autoCompletionViewModels.Count - 1, SelectedIndex + GetNumVisibleItems());
		}

		internal void MoveToFirst() {
			SelectedIndex = 0;
		}

		internal void MoveToLast() {
			SelectedIndex = autoCompletionViewModels.Count - 1;
		}

		/// <summary>
		/// Raises ItemSelected only when a row is selected; the form itself stays visible.
		/// </summary>
		internal void ActivateItem() {
			if(SelectedItem != null) {
				ItemSelected?.Invoke(SelectedItem);
			}
		}

		/// <summary>
		/// Listed keys are consumed by returning true, so they do not reach other controls. Escape
		/// hides the form rather than closing it.
		/// </summary>
		protected override bool ProcessCmdKey(ref Message msg, Keys keyData) {
			var handled = true;
			switch(keyData) {
				case Keys.Escape:
					Hide();
					break;
				case Keys.Return:
					ActivateItem();
					break;
				case Keys.Up:
					MoveUp();
					break;
				case Keys.Down:
					MoveDown();
					break;
				case Keys.Left:
					MoveLeft();
					break;
				case Keys.Right:
					MoveRight();
					break;
				case Keys.PageUp:
					PageUp();
					break;
				case Keys.PageDown:
					PageDown();
					break;
				case Keys.Home:
					MoveToFirst();
					break;
				case Keys.End:
					MoveToLast();
					break;
				default:
					handled = base.ProcessCmdKey(ref msg, keyData);
					break;
			}

			return handled;
		}
		#endregion

		#region Form Event Handlers
		private void itemCanvas_MouseClick(object sender, MouseEventArgs e) {
			SelectedItem = GetItemAt(e.Location);
		}

		private void itemCanvas_MouseDoubleClick(object sender, MouseEventArgs e) {
			SelectedItem = GetItemAt(e.Location);
			ActivateItem();
		}

		private void itemCanvas_MouseWheel(object sender, MouseEventArgs e) {
			// A standard wheel notch of 120 gives 3 rows; turning toward the user gives a negative
			// delta and therefore scrolls down.
			ScrollVertical(-e.Delta / 40);
		}

		private void hScrollBar_Scroll(object sender, ScrollEventArgs e) {
			itemCanvas.Invalidate();
		}

		private void vScrollBar_Scroll(object sender, ScrollEventArgs e) {
			itemCanvas.Invalidate();
		}

		/// <summary>
		/// Rows start at the first visible index and are shifted left by the horizontal offset. The
		/// loop stops once y passes the canvas height, so one partial row can appear at the bottom.
		/// </summary>
		private void itemCanvas_Paint(object sender, PaintEventArgs e) {
			UpdateScrollBars();
			var rowIndex = vScrollBar.Value;
			var yLocation = 0;
			for(; rowIndex < autoCompletionViewModels.Count; rowIndex++) {
				var bounds = new Rectangle(-hScrollBar.Value, yLocation, maxItemWidth, itemHeight);
				DrawItem(autoCompletionViewModels[rowIndex].Item1, autoCompletionViewModels[rowIndex].Item2, e.Graphics, bounds);
				yLocation += itemHeight;
				if(yLocation > itemCanvas.Height) {
					break;
				}
			}
		}

		private void DrawItem(AutoCompleteViewModel viewModel, Match match, Graphics g, Rectangle bounds) {
			g.TextRenderingHint = TextRenderingHint.AntiAlias;
			var isSelectedItem = autoCompletionViewModels.IndexOf(t => t.Item1 == viewModel) == SelectedIndex;

			g.FillRectangle(new SolidBrush(SystemColors.Window), bounds);

			if(isSelectedItem) {
				// The highlight runs from the row's left edge to the larger of the scroll range
				// and the bar width, so it spans the view even for narrow rows.
				var selectionWidth = Math.Max(hScrollBar.Maximum, hScrollBar.Width) - bounds.X;
				var selectionBounds = new Rectangle(bounds.X, bounds.Y, selectionWidth, bounds.Height);
				g.FillRectangle(new SolidBrush(highLightColor), selectionBounds);
				ControlPaint.DrawFocusRectangle(g, selectionBounds, SystemColors.HighlightText, highLightColor);
			}

			if(viewModel.Image != null) {
				// Centers the image vertically: an 18-pixel row with a 16-pixel image places it 1
				// pixel down.
				var imageLoc = new Point(bounds.X + padding, bounds.Y + bounds.Height / 2 - imageSize / 2);
				var imageRectSize = new Size(imageSize, imageSize);
				g.DrawImage(viewModel.Image, new Rectangle(imageLoc, imageRectSize));
			}

			var textSize = TextRenderer.MeasureText(g, "X", normalFont).Height;
			var captionLocation = new Point(bounds.X + padding + imageSize + padding, Convert.ToInt32(bounds.Y + bounds.Height / 2 - textSize / 2));
			DrawCaptionText(viewModel.Caption, match, captionLocation, g);

			// Type info is right-aligned against the larger of the row width and the visible
			// width, so it sits at the right edge when rows are narrower than the form.
			var realWidth = Math.Max(maxItemWidth, hScrollBar.Width);
			var typeInfoLocation = new Point(bounds.X + realWidth - 2 * padding, captionLocation.Y);
			DrawTypeInfoText(viewModel.TypeInfo, typeInfoLocation, g);
		}

		private static void DrawCaptionText(string text, Match match, Point location, Graphics graphics) {
			var drawLocation = location;
			// ToParts also tells whether the first part matches; after that the parts alternate
			// between bold and normal.
			var (parts, isMatching) = match == null ? (new[] { text }, false) : match.ToParts(text);

			foreach(var part in parts) {
				var font = isMatching ? boldFont : normalFont;
				graphics.TextRenderingHint = TextRenderingHint.AntiAlias;
				TextRenderer.DrawText(graphics, part, font, drawLocation, Color.Black);
				drawLocation.X += MeasureTextWidth(part, font, graphics);
				isMatching = !isMatching;
			}
		}

		/// <summary>
		/// Draws right to left: the parts are reversed and x is moved back by each part's width
		/// before that part is drawn, so the last part ends at the given point.
		/// </summary>
		private static void DrawTypeInfoText(string text, Point rightAlignLocation, Graphics graphics) {
			var drawLocation = rightAlignLocation;
			var parts = Enumerable.Reverse(StringUtil.SplitKeepDelimiter(text, "[optional]"));
			graphics.TextRenderingHint = TextRenderingHint.AntiAlias;
			foreach(var part in parts) {
				var color = (part == "[optional]") ? Color.FromArgb(72, 176, 247) : Color.FromArgb(13, 52, 71);
				drawLocation.X -= MeasureTextWidth(part, normalFont, graphics);
				TextRenderer.DrawText(graphics, part, normalFont, drawLocation, color,
					TextFormatFlags.Default
				);

			}
		}

		private void OnLayoutPanelPaint(object sender, PaintEventArgs e) {
			ControlPaint.DrawSizeGrip(e.Graphics, BackColor, Width - gripSize - 1, Height - gripSize - 1, gripSize, gripSize);
		}

		/// <summary>
		/// Keeps the selected row visible after a size change and repaints both the grip and the
		/// rows.
		/// </summary>
		private void OnLayoutPanelResize(object sender, EventArgs e) {
			EnsureSelectionIsVisible();
			Invalidate();
			itemCanvas.Invalidate();
		}

		/// <summary>
		/// A drag starts only when the press lands in the grip corner; the starting size and point
		/// are saved for the move handler.
		/// </summary>
		private void OnLayoutPanelMouseDown(object sender, MouseEventArgs e) {
			if(IsInResizeArea(e.Location)) {
				resizing = true;
				originalSize = Size;
				resizeStart = e.Location;
			}
		}

		private void OnLayoutPanelMouseMove(object sender, MouseEventArgs e) {
			if(resizing) {
				var delta = (Size) e.Location - (Size) resizeStart;
				// The new size is the saved size plus the pointer's offset from the drag start;
				// MinimumSize keeps it at least 100 by 100.
				Size = originalSize + delta;
			} else {
				Cursor = IsInResizeArea(e.Location) ? Cursors.SizeNWSE : Cursors.Default;
			}
		}

		private void OnLayoutPanelMouseUp(object sender, MouseEventArgs e) {
			resizing = false;
			originalSize = Size.Empty;
			resizeStart = Point.Empty;
		}

		private void OnLayoutPanelMouseLeave(object sender, EventArgs e) {
			Cursor = Cursors.Default;
		}

		private bool IsInResizeArea(Point location) =>
			location.X >= (Width - gripSize) && location.Y >= (Height - gripSize);
		#endregion

		protected override void Dispose(bool disposing) {
			if(disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Builds a 2×2 table: the canvas fills the first cell, the vertical bar sits in the right
		/// column and the horizontal bar in the bottom row, all inside a single-border panel on a
		/// borderless form that is left out of the taskbar.
		/// </summary>
		private void InitializeComponent() {
			itemCanvas = new Canvas();
			hScrollBar = new HScrollBar();
			layoutPanel = new TableLayoutPanel();
			vScrollBar = new VScrollBar();
			borderPanel = new Panel();
			layoutPanel.SuspendLayout();
			borderPanel.SuspendLayout();
			this.SuspendLayout();

			itemCanvas.BackColor = SystemColors.Window;
			itemCanvas.Dock = DockStyle.Fill;
			itemCanvas.Location = new Point(0, 0);
			itemCanvas.Margin = new Padding(0);
			itemCanvas.Name = "itemCanvas";
			itemCanvas.Size = new Size(237, 237);
			itemCanvas.TabIndex = 0;
			itemCanvas.Paint += itemCanvas_Paint;
			itemCanvas.MouseClick += itemCanvas_MouseClick;
			itemCanvas.MouseDoubleClick += itemCanvas_MouseDoubleClick;
			hScrollBar.Dock = DockStyle.Bottom;
			hScrollBar.Location = new Point(0, 237);
			hScrollBar.Name = "hScrollBar";
			hScrollBar.Size = new Size(237, 17);
			hScrollBar.SmallChange = 10;
			hScrollBar.TabIndex = 1;
			hScrollBar.Scroll += new ScrollEventHandler(hScrollBar_Scroll);
			layoutPanel.ColumnCount = 2;
			layoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
			layoutPanel.ColumnStyles.Add(new ColumnStyle());
			layoutPanel.Controls.Add(vScrollBar, 1, 0);
			layoutPanel.Controls.Add(itemCanvas, 0, 0);
			layoutPanel.Controls.Add(hScrollBar, 0, 1);
			layoutPanel.Dock = DockStyle.Fill;
			layoutPanel.Location = new Point(0, 0);
			layoutPanel.Margin = new Padding(0);
			layoutPanel.Name = "layoutPanel";
			layoutPanel.RowCount = 2;
			layoutPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
			layoutPanel.RowStyles.Add(new RowStyle());
			layoutPanel.Size = new Size(254, 254);
			layoutPanel.TabIndex = 2;
			layoutPanel.Paint += new PaintEventHandler(OnLayoutPanelPaint);
			layoutPanel.MouseDown += new MouseEventHandler(OnLayoutPanelMouseDown);
			layoutPanel.MouseLeave += new EventHandler(OnLayoutPanelMouseLeave);
			layoutPanel.MouseMove += new MouseEventHandler(OnLayoutPanelMouseMove);
			layoutPanel.MouseUp += new MouseEventHandler(OnLayoutPanelMouseUp);
			layoutPanel.Resize += new EventHandler(OnLayoutPanelResize);
			vScrollBar.Dock = DockStyle.Right;
			vScrollBar.Location = new Point(237, 0);
			vScrollBar.Name = "vScrollBar";
			vScrollBar.Size = new Size(17, 237);
			vScrollBar.TabIndex = 2;
			vScrollBar.Scroll += new ScrollEventHandler(vScrollBar_Scroll);
			borderPanel.BorderStyle = BorderStyle.FixedSingle;
			borderPanel.Controls.Add(layoutPanel);
			borderPanel.Dock = DockStyle.Fill;
			borderPanel.Location = new Point(0, 0);
			borderPanel.Margin = new Padding(0);
			borderPanel.Name = "borderPanel";
			borderPanel.Size = new Size(256, 256);
			borderPanel.TabIndex = 3;
			AutoScaleDimensions = new SizeF(6F, 13F);
			AutoScaleMode = AutoScaleMode.Font;
			ClientSize = new Size(256, 256);
			Controls.Add(borderPanel);
			FormBorderStyle = FormBorderStyle.None;
			MinimumSize = new Size(100, 100);
			Name = "AutoCompletionList";
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.Manual;
			Text = "AutoCompletionList";
			layoutPanel.ResumeLayout(false);
			borderPanel.ResumeLayout(false);
			this.ResumeLayout(false);
		}
	}
}
