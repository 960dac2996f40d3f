/*
 * Fills a group with three embedded Eto controls and two plain buttons. They show a control that
 * sizes itself to its content, a control with a fixed height, and tab order running into and out
 * of a nested button and text box. The fixed-height control paints circles on a Drawable. Each
 * paint adds one circle of random size and position to a list that lasts as long as the control,
 * then draws every circle in that list, so each repaint grows the drawing by one circle.
 */
using System;
using System.Linq;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.Theming.Test;
using Zenranix.Modeler.Utility;
using Eto.Drawing;
using Eto.Forms;
using Colors = Eto.Drawing.Colors;

namespace Zenranix.Modeler.UIFramework.Test;

public class UIFrameworkControlsDemoUserControl : IComponentTest
{
    private static readonly string userControlText1 = "This is a user control without a specified height. It should automatically scale to the size of its content.";
    private static readonly string userControlText2 = "This is a user control with a fixed height of '200'. Refresh the dialog to see more confetti.";

    public void CollectControls(IGroup grp)
    {
        grp.AddUserControl(() => new EtoPanel());
        // The callback calls Invalidate on the control, and each repaint that follows adds one
        // more circle.
        grp.AddUserControl(() => new EtoCircleControl(), control => control.Invalidate(), height: 200);
        grp.AddButton("Button Before UserControl", () => { });
        // This control sits between the two buttons, so its button and text box fall in the middle
        // of the group's tab sequence.
        grp.AddUserControl(() => new EtoTabStopTestControl());
        grp.AddButton("Button After UserControl", () => { });
    }

    private class EtoPanel : Panel
    {
        public EtoPanel()
        {
            BackgroundColor = Colors.Beige;
            Padding = new Padding(6);
            Content = new Label { Text = userControlText1 };
        }
    }

    private class EtoCircleControl : StackLayout
    {
        /// <summary>
        /// Kept for the control's lifetime, so circles from earlier paints stay in the list and are
        /// drawn again.
        /// </summary>
        private readonly CircleCollection circles = new CircleCollection();

        public EtoCircleControl()
        {
            BackgroundColor = Colors.LightGreen;
            HorizontalContentAlignment = HorizontalAlignment.Stretch;
            Padding = 6;
            Spacing = 6;
            Items.Add(new Label {Text = userControlText2});
            var drawable = new Drawable
            {
                BackgroundColor = Colors.LightBlue
            };
            drawable.Paint += OnPaint;
            Items.Add(new StackLayoutItem(drawable, expand: true));
        }

        private void OnPaint(object? sender, PaintEventArgs e)
        {
            var control = (Drawable) sender!;
            var graphics = e.Graphics;
            // The circle is added before drawing, so even the first paint shows one. Its bounds
            // come from the Drawable's size, not from the whole layout.
            circles.AddNewCircle(control.Width, control.Height);
            foreach (var circle in circles)
            {
                graphics.FillEllipse(circle.Color, circle.X, circle.Y, circle.Size, circle.Size);
                graphics.DrawEllipse(Colors.Black, circle.X, circle.Y, circle.Size, circle.Size);
            }
        }
    }

    private class EtoTabStopTestControl : StackLayout
    {
        public EtoTabStopTestControl()
        {
            HorizontalContentAlignment = HorizontalAlignment.Stretch;
            Spacing = 6;
            Items.Add(new StackLayoutItem(new Button { Text = "Button within UserControl" }, true));
            Items.Add(new StackLayoutItem(new TextBox { Text = "TextBox within UserControl", TextAlignment = TextAlignment.Center }, true));
        }
    }

    private class CircleCollection : System.Collections.Generic.List<CircleProps>
    {
        public void AddNewCircle(int maxX, int maxY)
        {
            // Range(8, 8) covers 8 to 15, so the diameter is 8 to 15 pixels.
            var randomSize = GetRandomInteger(8, 8);
            // Example: a width of 100 and a size of 10 give Range(0, 89), so X runs from 0 to 88
            // and the right edge is at 98 at most. A Drawable narrower than size + 2 gives a count
            // of zero or less.
            var randomX = GetRandomInteger(0, maxX - randomSize - 1);
            var randomY = GetRandomInteger(0, maxY - randomSize - 1);
            // The index is the count before adding, so the first circle uses index 0, the second
            // index 1, and so on.
            var randomColor = TestTableColorScheme.Background.ByIndex(Count);
            Add(new CircleProps(
                x: randomX,
                y: randomY,
                size: randomSize,
                color: randomColor
            ));
        }

        /// <summary>
        /// Builds the range start to start + count - 1, lets Shuffle reorder it, and returns the
        /// first element. Count must be at least 1: zero leaves the list empty so First throws, and
        /// a negative count makes Range throw.
        /// </summary>
        private static int GetRandomInteger(int start, int count)
        {
            var list = Enumerable.Range(start, count).ToList();
            list.Shuffle();
            return list.First();
        }
    }

    private readonly struct CircleProps
    {
        public CircleProps(int x, int y, int size, ColorSchemeColor color)
        {
            X = x;
            Y = y;
            Size = size;
            Color = color;
        }

        public int X { get; }
        public int Y { get; }
        public int Size { get; }
        public ColorSchemeColor Color { get; }
    }
}
