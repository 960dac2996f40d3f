/*
 * Borderless, non-activating form that stacks notification panels in one column under an arrow
 * pointing at a tool strip item. The manager constructs it, calls SetStartLocation and Show, then
 * calls AddNotification for each message. Each add or removal recomputes the height and repaints a
 * background bitmap whose magenta areas become transparent through the form's TransparencyKey.
 * Close buttons and timeouts remove single notifications, while clicks on the form, icon, message
 * or link ask the manager to close the whole window. Timers run only while the window is visible:
 * OnShown starts them and OnClosed disposes them.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Zenranix.Modeler.Theming;
using Timer = System.Windows.Forms.Timer;

namespace Zenranix.Modeler.Utility.NotificationWindows
{
    public partial class NotificationWindow : Form
    {
        /// <summary>
        /// Returning true lets the window appear without taking focus from the owner form.
        /// </summary>
        protected override bool ShowWithoutActivation
        {
            get { return true; } 
        }

        private static readonly Color BACKGROUND_COLOR = Color.White;
        private static readonly Color TEXT_COLOR = Color.Black;
        /// <summary>
        /// Used for the outer border, the arrow strokes and the separator lines between rows.
        /// </summary>
        private static readonly Color BORDER_COLOR = Color.FromArgb(193, 193, 193);

        private static readonly int CLOSE_BUTTON_MARGIN = DpiUtil.DpiAware(5);
        private static readonly int MESSAGE_TOP_MARGIN = DpiUtil.DpiAware(18);
        private static readonly int LINK_TOP_MARGIN = DpiUtil.DpiAware(10);
        private static readonly int BOTTOM_MARGIN = DpiUtil.DpiAware(10);

        /// <summary>
        /// startX and startY hold the window's screen origin and ownerStartX and ownerStartY the
        /// arrow's anchor point, all captured in SetStartLocation and read by OnOwnerMoved.
        /// </summary>
        private int startX;
        private int startY;
        private int ownerStartX;
        private int ownerStartY;

        private readonly NotificationWindowManager notificationWindowManager;
        private readonly List<Notification> notifications = new List<Notification>();
        /// <summary>
        /// Static, so it is shared by every instance: each constructor replaces it, and DrawArrow
        /// and SetStartLocation use whichever arrow was built last.
        /// </summary>
        private static NotificationArrow notificationArrow;

        public NotificationWindow(NotificationWindowManager notificationWindowManager, ToolStripItem pointedItem, int windowWidth, NotificationArrowPosition arrowPosition = NotificationArrowPosition.TopLeft)
        {
            InitializeComponent();
            // Owner is the form containing the tool strip; SetStartLocation and OnOwnerMoved
            // depend on it.
            Owner = pointedItem.Owner.FindForm().ThrowIfNull();
            this.notificationWindowManager = notificationWindowManager;
            if (arrowPosition == NotificationArrowPosition.TopLeft)
            {
                int horizontalOffset = NotificationWindowManager.HORIZONTAL_OFFSET;
                notificationArrow = new TopLeftNotificationArrow(pointedItem, NotificationWindowManager.ARROW_SIZE_UNIT, horizontalOffset);
            }
            else
            {
                // For the right-hand arrow the offset comes from the window and item widths, e.g.
                // 350 - 11 - 50 = 289 for a 50-pixel item at unit scale.
                int horizontalOffset = windowWidth - NotificationWindowManager.HORIZONTAL_OFFSET - pointedItem.Width;
                notificationArrow = new TopRightNotificationArrow(pointedItem, NotificationWindowManager.ARROW_SIZE_UNIT, windowWidth, horizontalOffset);
            }
            Width = windowWidth;
            // Height starts at 0 and is set by AddNotification once there is content.
            Height = 0;
            Initialize();
        }

        public void AddNotification(Notification notification)
        {
            // The message area starts after the left margin and leaves room for the right margin
            // and padding; at unit scale, with the 1-pixel side padding from Initialize, 350 - 12
            // - 21 - 2 gives a width of 315.
            int messageLeftMargin = NotificationWindowManager.MESSAGE_LEFT_MARGIN;
            int messageWidth = Width - NotificationWindowManager.MESSAGE_LEFT_MARGIN - NotificationWindowManager.MESSAGE_RIGHT_MARGIN - Padding.Horizontal;
            // Each notification gets its own panel, which becomes one row of the single-column
            // layout panel.
            notification.control = new Panel { Width = Width - Padding.Horizontal };

            layoutPanel.Controls.Add(notification.control);

            PictureBox closeButton = CreateCloseButton(Width - Padding.Horizontal, notification);
            notification.control.Controls.Add(closeButton);

            int iconHeight = 0;
            if (notification.icon != null)
            {
                PictureBox icon = CreateIconControl(notification.icon);
                notification.control.Controls.Add(icon);
                iconHeight = icon.Height;
                // An icon pushes the message right and narrows it by the icon width plus its
                // margin; a 16-pixel icon makes the left margin 38 and the width 289 in the
                // example above.
                int iconRightOffset = icon.Width + NotificationWindowManager.ICON_LEFT_MARGIN;
                messageLeftMargin += iconRightOffset;
                messageWidth -= iconRightOffset;
            }

            Label message = CreateMessageLabel(messageLeftMargin, MESSAGE_TOP_MARGIN, messageWidth, BACKGROUND_COLOR,
                TEXT_COLOR, notification.message);
            notification.control.Controls.Add(message);

            int messageBottom = MESSAGE_TOP_MARGIN + message.Height;

            int linkHeight = 0;
            if (!string.IsNullOrEmpty(notification.linkMessage))
            {
                LinkLabel link = CreateLinkLabel(messageLeftMargin, messageBottom + LINK_TOP_MARGIN, messageWidth,
                    notification);
                notification.control.Controls.Add(link);
                // Link height includes its top gap, so it adds directly to the content height.
                linkHeight = LINK_TOP_MARGIN + link.Height;
            }

            // Content height is the top margin plus the taller of the icon and the text block; for
            // a 16-pixel icon and a 26-pixel message with no link this is 18 + max(16, 26) = 44,
            // and the panel becomes 54 with the bottom margin.
            int pictureWindowHeight = MESSAGE_TOP_MARGIN +
                                      Math.Max(iconHeight, messageBottom + linkHeight - MESSAGE_TOP_MARGIN);

            // A timeout of zero or less creates no timer, so the notification stays until a click
            // closes it.
            if (notification.timeout > 0)
            {
                notification.timer = new Timer();
                // The tick disposes and clears the timer before removal, so RemoveNotification
                // finds no timer left to dispose.
                notification.timer.Tick += (sender, args) =>
                {
                    notification.timer.Dispose();
                    notification.timer = null;
                    RemoveNotification(notification);
                };
                // timeout is in seconds, while Interval is in milliseconds.
                notification.timer.Interval = notification.timeout * 1000;
                // When the window is still hidden, e.g. while the owner is minimized, OnShown
                // starts the timer later.
                if (Visible)
                {
                    notification.timer.Start();
                }
            }

            notification.control.Height = pictureWindowHeight + BOTTOM_MARGIN;

            notifications.Add(notification);

            // Window height is the sum of all panel heights and vertical margins plus the padding,
            // whose top part reserves the arrow band.
            int layoutPanelHeight = notifications.Aggregate(0, (acc, n) => acc + n.control.Height + n.control.Margin.Vertical);
            layoutPanel.Height = layoutPanelHeight;
            Height = layoutPanelHeight + Padding.Vertical;

            // The background bitmap is redrawn at the new size so the border and arrow follow the
            // height.
            DrawBackgroundImage(Width, layoutPanelHeight + Padding.Vertical, BACKGROUND_COLOR);
        }

        /// <summary>
        /// Used by close buttons and timer ticks; removing the last notification closes the window
        /// instead of shrinking it to zero height.
        /// </summary>
        private void RemoveNotification(Notification notification)
        {
            notifications.Remove(notification);
            notification.timer?.Dispose();
            if (notifications.Count == 0)
            {
                Close();
                return;
            }
            layoutPanel.Controls.Remove(notification.control);
            int layoutPanelHeight =
                notifications.Aggregate(0, (acc, n) => acc + n.control.Height + n.control.Margin.Vertical);
            layoutPanel.Height = layoutPanelHeight;
            Height = layoutPanelHeight + Padding.Vertical;
            DrawBackgroundImage(Width, layoutPanelHeight + Padding.Vertical, BACKGROUND_COLOR);
        }

        private void Initialize()
        {

            // Top padding of ARROW_SIZE_UNIT + 1 keeps the layout panel below the arrow band and
            // the one-pixel border; the other sides keep the border clear.
            Padding = new Padding(1, NotificationWindowManager.ARROW_SIZE_UNIT + 1, 1, 1);
            layoutPanel.CellPaint += (sender, e) =>
            {
                // Rows after the first get a separator line along their top edge; row 0 sits
                // against the window border.
                if (e.Row > 0)
                {
                    e.Graphics.DrawLine(new Pen(BORDER_COLOR),
                    e.CellBounds.Location, new Point(e.CellBounds.Right, e.CellBounds.Top));
                }
            };
        }

        private PictureBox CreateIconControl(Image icon)
        {
            Image dpiicon = icon.DpiAware();
            PictureBox iconPicture = new PictureBox
            {
                Location = new Point(NotificationWindowManager.ICON_LEFT_MARGIN, MESSAGE_TOP_MARGIN),
                Size = dpiicon.Size,
                Image = dpiicon
            };
            // Clicking the icon closes the whole window through the manager, not just this
            // notification.
            iconPicture.Click += (s, e) =>
            {
                notificationWindowManager.CloseNotification();
            };
            return iconPicture;
        }

        private PictureBox CreateCloseButton(int windowWidth, Notification notification)
        {
            Image closeImage = Icons.Close;
            PictureBox closeButton = new PictureBox { Size = closeImage.Size };
            // The close button sits in the panel's top-right corner, CLOSE_BUTTON_MARGIN in from
            // the right and the top.
            closeButton.Location = new Point(
                windowWidth - closeImage.Size.Width - CLOSE_BUTTON_MARGIN, CLOSE_BUTTON_MARGIN);
            closeButton.Image = closeImage;
            // Unlike the other click handlers, this one removes only its own notification.
            closeButton.Click += (s, e) => { RemoveNotification(notification); };
            closeButton.BackColor = Color.Transparent;
            closeButton.Cursor = Cursors.Hand;
            return closeButton;
        }

        private Label CreateMessageLabel(int x, int y, int width, Color backgroundColor, Color textColor, string message)
        {
            Label message1 = new Label
            {
                Text = message,
                Location = new Point(x, y),
                BackColor = backgroundColor,
                ForeColor = textColor,
            };
            // Asking for a preferred size with a fixed width and a height of 0 yields the wrapped
            // text height; the width is then forced to the given value.
            Size messageSize = message1.GetPreferredSize(new Size(width, 0));
            message1.Size = new Size(width, messageSize.Height);
            message1.Click += (s, e) =>
            {
                notificationWindowManager.CloseNotification();
            };
            return message1;
        }

        private LinkLabel CreateLinkLabel(int x, int y, int width, Notification notification)
        {
            LinkLabel link = new LinkLabel { LinkBehavior = LinkBehavior.NeverUnderline };
            link.LinkColor = link.ActiveLinkColor = link.VisitedLinkColor =
                (Color)ColorScheme.Text.Link;

            string linkText = notification.linkMessage;
            // Greedy match from the first '{' to the last '}'; for "See {details} now" it finds
            // index 4 and length 9, the braces are removed, and LinkArea(4, 7) covers just
            // "details". Without braces the default LinkArea is kept.
            Match linkMatch = System.Text.RegularExpressions.Regex.Match(linkText, "\\{.+\\}");
            if (linkMatch.Success)
            {
                linkText = linkText.Replace("{", "").Replace("}", "");
                link.LinkArea = new LinkArea(linkMatch.Index, linkMatch.Length - 2);
            }
            link.Text = linkText;
            // Handles Click on the whole label rather than LinkClicked, so a click anywhere on it
            // runs the action.
            link.Click += (s, e) =>
            {
                OpenLinkAndClose(notification.linkAction);
            };
            link.Location = new Point(x, y);
            Size linkSize = link.GetPreferredSize(new Size(width, 0));
            link.Size = new Size(width, linkSize.Height);
            return link;
        }

        /// <summary>
        /// Closes the window before invoking the action; a null action only closes.
        /// </summary>
        private void OpenLinkAndClose(Action linkAction)
        {
            notificationWindowManager.CloseNotification();
            linkAction?.Invoke();
        }

        /// <summary>
        /// Paints into a new bitmap: a magenta fill first, which the TransparencyKey turns
        /// transparent outside the rounded body and the arrow, then the body and the arrow on top.
        /// </summary>
        private void DrawBackgroundImage(int width, int height, Color backgroundColor)
        {
            Bitmap background = new Bitmap(width, height);
            using (SolidBrush transparencyBrush = new SolidBrush(Color.Magenta))
            using (SolidBrush backgroundBrush = new SolidBrush(backgroundColor))
            using (Pen borderPen = new Pen(BORDER_COLOR))
            using (Graphics graphics = Graphics.FromImage(background))
            {
                DrawRectangle(width, height, graphics, transparencyBrush, borderPen, backgroundBrush);
                DrawArrow(graphics, borderPen, backgroundBrush);
            }
            BackgroundImage = background;
        }

        private static void DrawRectangle(int width, int height, Graphics graphics, Brush transparencyBrush, Pen borderPen, Brush backgroundBrush)
        {
            graphics.FillRectangle(transparencyBrush, 0, 0, width, height);

            int radius = DpiUtil.DpiAware(2);
            // The border starts at the bottom of the arrow band and is shrunk by one pixel in each
            // dimension so its right and bottom edges stay inside the bitmap.
            GraphicsUtil.DrawRoundedRectangle(graphics, borderPen,
                new Rectangle(0, NotificationWindowManager.ARROW_SIZE_UNIT, width - 1, height - NotificationWindowManager.ARROW_SIZE_UNIT - 1), radius);

            // The fill is inset one pixel from the border outline so the border stays visible.
            GraphicsUtil.FillRoundedRectangle(graphics, backgroundBrush, new Rectangle(1, NotificationWindowManager.ARROW_SIZE_UNIT + 1, width - 2, height - NotificationWindowManager.ARROW_SIZE_UNIT - 2), radius);

        }

        /// <summary>
        /// Draws the two arrow strokes in the border color, then fills the area described by
        /// ArrowPoints with the background color.
        /// </summary>
        private static void DrawArrow(Graphics graphics, Pen borderPen, Brush backgroundBrush)
        {
            graphics.DrawLine(borderPen, notificationArrow.ArrowLines[0].X1, notificationArrow.ArrowLines[0].Y1, notificationArrow.ArrowLines[0].X2, notificationArrow.ArrowLines[0].Y2);
            graphics.DrawLine(borderPen, notificationArrow.ArrowLines[1].X1, notificationArrow.ArrowLines[1].Y1, notificationArrow.ArrowLines[1].X2, notificationArrow.ArrowLines[1].Y2);
            GraphicsPath regionPath = new GraphicsPath(notificationArrow.ArrowPoints, new byte[] { 0x00, 0x01, 0x81 });
            graphics.FillRegion(backgroundBrush, new Region(regionPath));
        }

        /// <summary>
        /// Must run before Show so the window appears at the arrow's position; it also subscribes
        /// to Owner.Move, which OnFormClosed undoes.
        /// </summary>
        public void SetStartLocation()
        {
            startX = notificationArrow.ScreenLocation.X;
            startY = notificationArrow.ScreenLocation.Y;
            ownerStartX = notificationArrow.NotificationLocation.X;
            ownerStartY = notificationArrow.NotificationLocation.Y;
            Location = notificationArrow.ScreenLocation;

            Owner.Move += OnOwnerMoved;
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            Owner.Move -= OnOwnerMoved;
            base.OnFormClosed(e);
        }

        private void OnClicked(object sender, MouseEventArgs e)
        {
            notificationWindowManager.CloseNotification();
        }

        /// <summary>
        /// Runs on every owner Move while subscribed and returns early when Owner is null.
        /// </summary>
        private void OnOwnerMoved(object sender, EventArgs eventArgs)
        {
            if (Owner == null)
            {
                return;
            }

            int xOffset = ownerStartX - Owner.Location.X;
            int yOffset = ownerStartY - Owner.Location.Y;
            int newStartX = startX - xOffset;
            int newStartY = startY - yOffset;
            Location = new Point(newStartX, newStartY);
        }

        /// <summary>
        /// Disposes any remaining timers so none fires after the window has closed.
        /// </summary>
        private void OnClosed(object sender, FormClosedEventArgs e)
        {
            notifications.ForEach( notification =>
            {
                notification.timer?.Dispose();
            });
        }

        /// <summary>
        /// Starts the timers that AddNotification created while the window was hidden.
        /// </summary>
        private void OnShown(object sender, EventArgs e)
        {
            notifications.ForEach(notification =>
            {
                notification.timer?.Start();
            });
        }
    }
}
