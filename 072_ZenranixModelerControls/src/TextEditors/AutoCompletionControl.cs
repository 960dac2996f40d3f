/*
 * Shows completion candidates in a popup list that is drawn by hand. The rows visible at the
 * current scroll position are rendered into an off-screen bitmap at device scale. A Drawable sized
 * to the whole list paints that bitmap at the scroll offset inside a vertically scrolling
 * Scrollable. Setting Info loads the filtered candidates with their Match results, selects the
 * first one and measures the widest row, which fixes both the drawable width and the right edge
 * used for type info. Keys, clicks and scrolling all change SelectedIndex or the scroll position,
 * each change re-renders the bitmap through UpdateContent, and Enter or a double click raises
 * ItemSelected.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using Eto;
using Eto.Drawing;
using Eto.Forms;
using Zenranix.Common.Util;
using Zenranix.Modeler.Controls.Popups;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Controls.TextEditors
{
    /// <summary>
    /// One completion candidate: Text is the value handed on through ItemSelected and returned by
    /// ToString, Caption is what the list draws, TypeInfo is drawn right-aligned, and Image is an
    /// optional icon.
    /// </summary>
    public class AutoCompleteViewModel
    {
        /// <summary>
        /// Uses the text as its own caption, with no image and empty type info.
        /// </summary>
        public AutoCompleteViewModel(string text) : this(text, text, null, string.Empty)
        {
        }

        public AutoCompleteViewModel(string text, string caption) : this(text, caption, null, string.Empty)
        {
        }

        /// <summary>
        /// Chains through the three-argument constructor, so type info ends up as an empty string
        /// rather than null.
        /// </summary>
        public AutoCompleteViewModel(string text, Image image) : this(text, text, image)
        {
        }

        public AutoCompleteViewModel(string text, string caption, Image image) : this(text, caption, image, string.Empty)
        {
        }

        public AutoCompleteViewModel(string text, string caption, Image image, string typeInfo)
        {
            Text = text;
            Caption = caption;
            Image = image;
            TypeInfo = typeInfo;
        }

        public string Text { get; }
        public string Caption { get; }
        public string TypeInfo { get; }
        public Image Image { get; }

        public override string ToString()
        {
            return Text;
        }
    }

    [Handler(typeof(AutoCompletionControl.IAutoCompletionControlHandler))]
    internal partial class AutoCompletionControl : PopupForm
    {
        /// <summary>
        /// Every row is exactly this many logical pixels tall, so row index and Y position convert
        /// by multiplying or dividing by 20.
        /// </summary>
        private const int ITEM_HEIGHT = 20;
        private const int ITEM_IMAGE_HEIGHT = 15;
        private readonly AutoCompletionPopupViewModel viewModel = new AutoCompletionPopupViewModel();
        private const int ITEM_PADDING = 2;
        private const int ITEM_SPACE_BETWEEN_CAPTION_AND_TYPE_INFO = 20;
        private const int ITEM_TRAILING_SPACE = 17;
        /// <summary>
        /// Height of the off-screen bitmap before scaling, so it bounds how many rows one render
        /// can hold.
        /// </summary>
        private const int MAX_CLIENT_CONTENT_HEIGHT = TextEditorStyling.AUTO_COMPLETION_POPUP_HEIGHT;
        /// <summary>
        /// Type info text equal to this marker is drawn in the emphasized color instead of the
        /// normal one.
        /// </summary>
        private const string TYPE_INFO_TEXT_TO_EMPHASIZE = "[optional]";
        private static readonly Font autoCompletionItemNormalFont = new Font(TextEditorStyling.AutoCompletionItemFontFamily, TextEditorStyling.AutoCompletionItemFontSize, FontStyle.None);
        private static readonly Font autoCompletionItemBoldFont = new Font(TextEditorStyling.AutoCompletionItemFontFamily, TextEditorStyling.AutoCompletionItemFontSize, FontStyle.Bold);
        private static readonly SolidBrush selectionBrush = new SolidBrush(TextEditorStyling.AutoCompletionListSelectedBackground);
        /// <summary>
        /// Logical-to-device pixel factor; the bitmap is allocated at device size and drawn back at
        /// logical size for crisp output.
        /// </summary>
        private readonly float clientContentScale;
        /// <summary>
        /// Vertical offset of caption text inside a row, computed once per item load from the first
        /// caption's bold height.
        /// </summary>
        private int textVerticalOffset;
        /// <summary>
        /// Each candidate paired with its match, which may be null when nothing in the caption
        /// should be drawn bold.
        /// </summary>
        private List<(AutoCompleteViewModel, Match)> autoCompletionViewModels = new();
        /// <summary>
        /// -1 means no selection.
        /// </summary>
        private int selectedIndex = -1;
        private AutoCompleteInfo info;
        private Scrollable scrollable;
        /// <summary>
        /// Last known scroll offset in logical pixels; it decides which row the bitmap starts with.
        /// </summary>
        private int verticalScrollPositionY;
        /// <summary>
        /// Holds only the rows visible from the current scroll position, not the whole list.
        /// </summary>
        private Bitmap clientContentBitmap;
        /// <summary>
        /// Y position, in drawable coordinates, of the first row rendered into the bitmap; the
        /// paint handler draws the bitmap there.
        /// </summary>
        private int clientContentLocationY;
        /// <summary>
        /// Widest row found so far plus padding; it is not reset when Info changes, so it can only
        /// grow across loads.
        /// </summary>
        private float maxItemWidth;

        public AutoCompletionControl()
        {
            AutoSize = true;
            clientContentScale = EtoImageResizer.LogicalPixelSize;
            DataContext = viewModel;
        }

        /// <summary>
        /// Assigning Info replaces the candidate list right away and, if it has items, selects the
        /// first one.
        /// </summary>
        public AutoCompleteInfo Info
        {
            get => info;
            set
            {
                info = value;
                InitItems();
            }
        }

        private int SelectedIndex
        {
            get
            {
                // Guards against a stale index after the list has been replaced by a shorter one.
                if (selectedIndex >= autoCompletionViewModels.Count)
                {
                    selectedIndex = -1;
                }

                return selectedIndex;
            }
            set
            {
                // Only -1 through Count - 1 are accepted, so an empty list allows nothing but -1.
                if (value < -1 || value >= autoCompletionViewModels.Count)
                {
                    throw new ArgumentOutOfRangeException(nameof(value));
                }

                selectedIndex = value;
                // When the selection forces a scroll, the explicit redraw is skipped here;
                // otherwise the new highlight is rendered immediately.
                if (!ScrollToSelectionIfNecessary())
                {
                    UpdateContent();
                }
            }
        }

        private AutoCompleteViewModel SelectedItem
        {
            get => SelectedIndex == -1 ? null : autoCompletionViewModels[SelectedIndex].Item1;
            // Selecting by reference equality on the candidate, so a null from GetItemAt or a
            // candidate not in the list goes through the same index lookup.
            set => SelectedIndex = autoCompletionViewModels.IndexOf(t => t.Item1 == value);
        }

        /// <summary>
        /// Hides the base Location so the value is also stored in the popup view model, whose
        /// GetDesiredLocation returns it when the popup is placed.
        /// </summary>
        internal new Point Location
        {
            get => base.Location;
            set
            {
                base.Location = value;
                viewModel.Location = value;
            }
        }

        public event Action<AutoCompleteViewModel> ItemSelected;

        /// <summary>
        /// Does nothing when there is no selection, so Enter on an empty list raises no event.
        /// </summary>
        internal void ActivateItem()
        {
            if (SelectedItem != null)
            {
                ItemSelected?.Invoke(SelectedItem);
            }
        }

        internal void HandleKeyDown(KeyEventArgs e)
        {
            // Navigation keys are consumed so the host editor does not act on them as well.
            e.Handled = true;
            switch (e.Key)
            {
                case Keys.Enter:
                    ActivateItem();
                    break;
                case Keys.Up:
                    MoveUp();
                    break;
                case Keys.Down:
                    MoveDown();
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
                case Keys.Escape:
                    Close();
                    break;
                default:
                    // Other keys go to the base handler directly, not to this class's OnKeyDown
                    // override, which would route straight back here.
                    e.Handled = false;
                    base.OnKeyDown(e);
                    break;
            }
        }

        /// <summary>
        /// Detaches every handler wired in GetContent and UpdateContent, which lets Dispose release
        /// the scrollable and drawable.
        /// </summary>
        private void UnSubscribeEvents()
        {
            //Make sure to have separate event-registrations per event and separate if-checks
            //Tried doing things in 1 event registration, but with multiple if statements across events it became buggy and events were not registered in some cases
            if (scrollable != null)
            {
                scrollable.MouseDown -= OnScrollableMouseDown;
                scrollable.MouseDoubleClick -= OnScrollableMouseDoubleClicked;
                scrollable.Scroll -= OnScrollableScroll;

                if (scrollable.Content is Drawable drawable)
                {
                    drawable.Paint -= OnDrawablePaint;
                }
            }
        }

        /// <summary>
        /// Builds the scrollable, wires its mouse and scroll handlers, and creates the drawable
        /// through UpdateContent.
        /// </summary>
        protected override Control GetContent()
        {
            scrollable = new Scrollable
            {
                Style = "AutoCompletionScrollableStyle ScrollableVerticalOnly"
            };
            scrollable.MouseDown += OnScrollableMouseDown;
            scrollable.MouseDoubleClick += OnScrollableMouseDoubleClicked;
            scrollable.Scroll += OnScrollableScroll;

            UpdateContent();

            return scrollable;
        }

        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);

            // On Windows, gaining focus is not turned into a selection.
            if (RuntimeInformation.IsOSPlatform(OSPlatform.Windows))
            {
                return;
            }

            // On other platforms, the mouse position at focus time is treated as a click, so the
            // row under the pointer gets selected.
            var pointInScrollable = PointFromScreen(Mouse.Position);

            // When the list is taller than the viewport, a pointer to the right of the widest row
            // is taken to be on the scroll bar.
            if (scrollable.Content is Drawable drawable && drawable.Height > scrollable.Height && maxItemWidth < pointInScrollable.X)
            {
                // no context menu if scroll-bar is clicked
                return;
            }

            OnScrollableMouseDown(scrollable, new MouseEventArgs(MouseButtons.Primary, Keys.None, pointInScrollable));
        }

        protected override void OnKeyDown(KeyEventArgs e) => HandleKeyDown(e);

        /// <summary>
        /// Handlers are removed first, then the drawable, scrollable and bitmap are released.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                UnSubscribeEvents();

                if (scrollable?.Content is Drawable drawable)
                {
                    drawable.Dispose();
                    scrollable.Dispose();
                }
                clientContentBitmap?.Dispose();
                clientContentBitmap = null;
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Updates the Scrollable based on the selected index, redrawing all visible items
        /// </summary>
        private void UpdateContent()
        {
            // Nothing can be drawn until GetContent has created the scrollable.
            if (scrollable == null)
            {
                return;
            }

            // The previous bitmap is released before DrawVisibleItems allocates a new one for the
            // current scroll position.
            clientContentBitmap?.Dispose();
            DrawVisibleItems();

            // The drawable spans the full list, for example 30 items give 600 pixels, so the
            // scrollable shows a correct scroll range even though only visible rows are rendered.
            var drawable = scrollable.Content as Drawable;
            if (drawable != null)
            {
                drawable.Width = (int)maxItemWidth;
                drawable.Height = autoCompletionViewModels.Count * ITEM_HEIGHT;
                drawable.Invalidate();
            }
            else
            {
                drawable = new Drawable
                {
                    Width = (int)maxItemWidth,
                    Height = autoCompletionViewModels.Count * ITEM_HEIGHT,
                };
                drawable.Paint += OnDrawablePaint;
                scrollable.Content = drawable;

                //To resolve the issue where the scroller does not appear in the context menu on the first try.
                if (RuntimeInformation.IsOSPlatform(OSPlatform.OSX) && autoCompletionViewModels.Any())
                {
                    Width = 750;
                }
            }
        }


        /// <summary>
        /// A click below the last row selects null.
        /// </summary>
        private void OnScrollableMouseDown(object sender, MouseEventArgs e) => SelectedItem = GetItemAt(e.Location);

        private void OnScrollableMouseDoubleClicked(object sender, MouseEventArgs e)
        {
            SelectedItem = GetItemAt(e.Location);
            ActivateItem();
        }

        /// <summary>
        /// Stores the new offset and re-renders so the bitmap covers the rows now in view.
        /// </summary>
        private void OnScrollableScroll(object sender, ScrollEventArgs e)
        {
            verticalScrollPositionY = e.ScrollPosition.Y;
            UpdateContent();
        }

        /// <summary>
        /// Painting is skipped when there are no candidates or no rendered bitmap yet.
        /// </summary>
        private void OnDrawablePaint(object sender, PaintEventArgs e)
        {
            if (sender is not Drawable drawable || !autoCompletionViewModels.Any() || clientContentBitmap == null)
            {
                return;
            }

            var graphics = e.Graphics;
            // Converts the device-size bitmap back to logical size; at scale 2, a 322 pixel wide
            // bitmap is drawn 161 wide.
            var visibleWidth = clientContentBitmap.Width / clientContentScale;
            var visibleHeight = clientContentBitmap.Height / clientContentScale;
            graphics.AntiAlias = true;
            graphics.ImageInterpolation = ImageInterpolation.High;
            // Clipping keeps drawing inside the bitmap's own area, which starts at the row where
            // rendering began.
            graphics.SetClip(new RectangleF(0, clientContentLocationY, visibleWidth, visibleHeight));
            graphics.DrawImage(clientContentBitmap, 0, clientContentLocationY, visibleWidth, visibleHeight);

            UpdateWidth(drawable);
        }

        /// <summary>
        /// On macOS the window width follows the content: widest row plus room for the scroll bar
        /// when the list is taller than the viewport, otherwise plus normal padding.
        /// </summary>
        private void UpdateWidth(Drawable drawable)
        {
            if (RuntimeInformation.IsOSPlatform(OSPlatform.OSX))
            {
                var isScrollableBarVisible = drawable.Height > scrollable.Height;
                Width = (int)maxItemWidth + (isScrollableBarVisible ? ITEM_TRAILING_SPACE : ITEM_PADDING);
            }
        }

        /// <summary>
        /// Measures on a throwaway 1x1 bitmap because only a Graphics is needed for measuring;
        /// callers must ensure the list is not empty.
        /// </summary>
        private void UpdateMaxItemWidth()
        {
            using var measureBitmap = new Bitmap(1, 1, PixelFormat.Format32bppRgba);
            using var measureGraphics = new Graphics(measureBitmap);
            // Centers the text in the row, minus a style offset; a 14 pixel high caption gives (20
            // - 14) / 2 = 3 minus the top padding.
            textVerticalOffset = (ITEM_HEIGHT - (int)measureGraphics.MeasureString(autoCompletionItemBoldFont, autoCompletionViewModels[0].Item1.Caption).Height) / 2 - TextEditorStyling.AutoCompletionItemFontTopPadding; 
            foreach (var vm in autoCompletionViewModels)
            {
                CalculateMaxItemWidth(vm.Item1, vm.Item2, measureGraphics);
            }
        }

        /// <summary>
        /// Row width is icon plus paddings, then caption, then a 20 pixel gap and the type info if
        /// it has any width.
        /// </summary>
        private void CalculateMaxItemWidth(AutoCompleteViewModel itemViewModel, Match match, Graphics graphics)
        {
            float itemWidth = ITEM_IMAGE_HEIGHT + ITEM_PADDING + ITEM_PADDING;
            itemWidth += MeasureCaptionTextWidth(itemViewModel.Caption, match, graphics);
            var measureWidth = MeasureTypeInfoWidth(itemViewModel.TypeInfo, graphics);
            // For example 19 for icon and paddings, 80 for caption and 40 for type info give 19 +
            // 80 + 20 + 40 = 159, and maxItemWidth becomes 161.
            var totalItemWidth = measureWidth == 0 ? itemWidth : itemWidth + ITEM_SPACE_BETWEEN_CAPTION_AND_TYPE_INFO + measureWidth;
            if (totalItemWidth > maxItemWidth)
            {
                maxItemWidth = totalItemWidth + ITEM_PADDING;
            }
        }

        /// <summary>
        /// Renders rows from the first one at or above the scroll offset into a bitmap as wide as
        /// the widest row and as tall as the popup's content limit.
        /// </summary>
        private void DrawVisibleItems()
        {
            var width = (int)(maxItemWidth * clientContentScale);
            var height = (int)(MAX_CLIENT_CONTENT_HEIGHT * clientContentScale);
            clientContentBitmap = new Bitmap(width, height, PixelFormat.Format32bppRgba);

            // Integer division snaps to a whole row: a scroll offset of 45 starts at row 2, which
            // sits at Y 40 in the drawable.
            var descriptionIndex = verticalScrollPositionY / ITEM_HEIGHT;
            clientContentLocationY = descriptionIndex * ITEM_HEIGHT;

            var currentY = 0;
            using var graphics = new Graphics(clientContentBitmap);
            {
                graphics.AntiAlias = true;
                graphics.ImageInterpolation = ImageInterpolation.High;
                // Drawing uses logical coordinates while the bitmap holds device pixels.
                graphics.ScaleTransform(clientContentScale);
                for (var i = descriptionIndex; i < autoCompletionViewModels.Count; i++)
                {
                    var selected = i == selectedIndex;
                    DrawItem(autoCompletionViewModels[i].Item1, selected, autoCompletionViewModels[i].Item2, 
                        graphics, currentY, clientContentBitmap.Width);
                    currentY += ITEM_HEIGHT;
                    // Stops once the rows pass the bitmap's pixel height; the last row drawn may
                    // be only partly inside.
                    if (currentY > clientContentBitmap.Height)
                    {
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Draws one row at currentY: selection background, icon, caption split into bold matched
        /// and normal unmatched runs, then right-aligned type info.
        /// </summary>
        private void DrawItem(AutoCompleteViewModel itemViewModel, bool selected, Match match, Graphics graphics, int currentY, int width)
        {
            if (selected)
            {
                var rect = new Rectangle(0, currentY, width, ITEM_HEIGHT);
                graphics.FillRectangle(selectionBrush, rect);
            }

            // strangely enough, we need to include the scale here, to get crisp rendering
            float x = ITEM_PADDING;
            if (itemViewModel.Image != null)
            {
                var imageHeight = (int)(ITEM_IMAGE_HEIGHT * clientContentScale);
                // The icon is first reduced to its device pixel size and then drawn into the 15 by
                // 15 logical box.
                var imageScaled = itemViewModel.Image.ScaleDown(new Size(imageHeight, imageHeight)!);
                graphics.DrawImage(imageScaled, x, currentY + ITEM_PADDING, ITEM_IMAGE_HEIGHT, ITEM_IMAGE_HEIGHT);
            }

            x += ITEM_IMAGE_HEIGHT + ITEM_PADDING;
            // Without a match the whole caption is one normal part; otherwise parts alternate
            // between matched and unmatched, starting with whichever begins at the first
            // character.
            var (matchingParts, textIsMatch) = match == null ?
                (new[] { itemViewModel.Caption }, false) : match.ToParts(itemViewModel.Caption);
            foreach (var textPart in matchingParts)
            {
                var textFont = textIsMatch ? autoCompletionItemBoldFont : autoCompletionItemNormalFont;
                graphics.DrawText(textFont, TextEditorStyling.AutoCompletionListText, x, currentY + textVerticalOffset, textPart);
                var textPartSize = graphics.MeasureString(textFont, textPart);
                x += textPartSize.Width;
                textIsMatch = !textIsMatch;
            }
            
            // Type info ends two pixels before the widest row's edge, so type info lines up across
            // rows.
            var rightAlignLocation = new Point((int)maxItemWidth - ITEM_PADDING, currentY + textVerticalOffset);
            DrawTypeInfoText(itemViewModel.TypeInfo, rightAlignLocation, graphics);
        }

        /// <summary>
        /// Takes the candidate list from Info; an empty list leaves the selection and the measured
        /// width unchanged.
        /// </summary>
        private void InitItems()
        {
            autoCompletionViewModels = info.FilteredViewModels;
            if (autoCompletionViewModels.Count > 0)
            {
                SelectedIndex = 0;
                UpdateMaxItemWidth();
            }
        }

        /// <summary>
        /// Scrolls just enough to bring the selected row into view and returns true if the scroll
        /// position changed.
        /// </summary>
        private bool ScrollToSelectionIfNecessary()
        {
            if (selectedIndex == -1 || scrollable == null)
            {
                return false;
            }

            verticalScrollPositionY = scrollable.ScrollPosition.Y;
            // Selected index 10 is at Y 200; with scroll 0 and viewport height 100 the second
            // branch scrolls to 200 + 20 - 100 = 120, putting the row at the bottom edge.
            var selectedItemY = selectedIndex * ITEM_HEIGHT;
            if (selectedItemY < scrollable.ScrollPosition.Y)
            {
                verticalScrollPositionY = selectedItemY;
                scrollable.ScrollPosition = new Point(x: 0, y: verticalScrollPositionY);
                return true;
            }

            if (selectedItemY >= scrollable.ScrollPosition.Y + scrollable.Height)
            {
                verticalScrollPositionY = selectedItemY + ITEM_HEIGHT - scrollable.Height;
                scrollable.ScrollPosition = new Point(x: 0, y: verticalScrollPositionY);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Combines the pointer Y and the scroll offset as fractions of a row before flooring; Y 35
        /// with scroll 40 gives 1.75 + 2 = 3.75, so row 3.
        /// </summary>
        private AutoCompleteViewModel GetItemAt(PointF location)
        {
            var yInItems = (decimal)location.Y / ITEM_HEIGHT;
            var scrollableItemsScrolled = (decimal)scrollable.ScrollPosition.Y / ITEM_HEIGHT;
            var index = (int)Math.Floor(scrollableItemsScrolled + yInItems);
            return index < autoCompletionViewModels.Count ? autoCompletionViewModels[index].Item1 : null;
        }

        /// <summary>
        /// Moving past the last row wraps to the first; on an empty list the index becomes -1.
        /// </summary>
        private void MoveDown()
        {
            if (SelectedIndex < autoCompletionViewModels.Count - 1)
            {
                SelectedIndex++;
            }
            else
            {
                SelectedIndex = Math.Min(0, autoCompletionViewModels.Count - 1);
            }
        }

        /// <summary>
        /// Moving above the first row, or up from no selection, wraps to the last row.
        /// </summary>
        private void MoveUp()
        {
            if (SelectedIndex > 0)
            {
                SelectedIndex--;
            }
            else
            {
                SelectedIndex = autoCompletionViewModels.Count - 1;
            }
        }

        private void MoveToFirst()
        {
            SelectedIndex = Math.Min(0, autoCompletionViewModels.Count - 1);
        }

        private void MoveToLast()
        {
            SelectedIndex = autoCompletionViewModels.Count - 1;
        }

        /// <summary>
        /// Jumps by as many whole rows as fit in the viewport, for example 5 for a 100 pixel
        /// height, clamped to the list.
        /// </summary>
        private void PageUp()
        {
            var linesInScrollable = scrollable.Height / ITEM_HEIGHT;
            SelectedIndex = Math.Min(autoCompletionViewModels.Count - 1, Math.Max(0, SelectedIndex - linesInScrollable));
        }

        private void PageDown()
        {
            var linesInScrollable = scrollable.Height / ITEM_HEIGHT;
            SelectedIndex = Math.Min(autoCompletionViewModels.Count - 1, SelectedIndex + linesInScrollable);
        }

        /// <summary>
        /// Walks the parts from last to first, moving left by each part's width before drawing it,
        /// so the text ends at the given right edge.
        /// </summary>
        private static void DrawTypeInfoText(string text, Point rightAlignLocation, Graphics graphics)
        {
            var location = rightAlignLocation;
            foreach (var textPart in Enumerable.Reverse(text.SplitKeepDelimiter(TYPE_INFO_TEXT_TO_EMPHASIZE)))
            {
                var color = textPart == TYPE_INFO_TEXT_TO_EMPHASIZE ? TextEditorStyling.AutoCompletionListTypeInfoEmphasizedText : TextEditorStyling.AutoCompletionListTypeInfoText;

                location.X -= MeasureTextWidth(textPart, autoCompletionItemNormalFont, graphics);
                graphics.DrawText(autoCompletionItemNormalFont, color, location.X, location.Y, textPart);
            }
        }

        /// <summary>
        /// Measures matched runs in bold and unmatched runs in normal weight, as DrawItem draws
        /// them, so the measured width fits the drawn caption.
        /// </summary>
        private static int MeasureCaptionTextWidth(string caption, Match match, Graphics graphics)
        {
            if (match == null)
            {
                return MeasureTextWidth(caption, autoCompletionItemNormalFont, graphics);
            }
            var matchingParts = match.MatchingParts(caption);
            var nonMatchingParts = match.NonMatchingParts(caption);
            var width = 0;
            width += matchingParts.Sum(b => MeasureTextWidth(b, autoCompletionItemBoldFont, graphics));
            width += nonMatchingParts.Sum(n => MeasureTextWidth(n, autoCompletionItemNormalFont, graphics));
            return width;
        }

        private static int MeasureTypeInfoWidth(string typeInfo, Graphics graphics)
        {
            // An empty type info yields 0, which tells CalculateMaxItemWidth to leave out the gap
            // before it.
            var width = typeInfo.SplitKeepDelimiter(TYPE_INFO_TEXT_TO_EMPHASIZE)
                .Select(part => MeasureTextWidth(part, autoCompletionItemNormalFont, graphics))
                .DefaultIfEmpty(0).Sum();
            return width;
        }

        private static int MeasureTextWidth(string text, Font specificFont, Graphics graphics)
        {
            return (int)graphics.MeasureString(specificFont, text).Width;
        }

    }
}
