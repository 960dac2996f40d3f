/*
 * Helpers for variables that microflow objects produce. GetVariableDefinition turns an object into
 * a variable definition when it is an IVariableSource, by wrapping its name in a pointer, or an
 * IMaybeVariableSource, by returning its own possibly null definition; any other object gives
 * null. DrawVariableNameAndType draws a centered name and, below it, the type beneath an object's
 * rectangle.
 */
using System;
using System.Drawing;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Microflows
{
    internal static class VariableSourceUtil
    {
        /// <summary>
        /// Vertical gap in pixels between the object's bottom edge and the drawn name.
        /// </summary>
        private const int PADDING = 5;

        [CanBeNull]
        public static VariableDefinition GetVariableDefinition(object obj)
        {
            var source = obj as IVariableSource;

            if (source != null)
            {
                // IVariableSource is checked first, so it takes precedence when an object
                // implements both interfaces.
                return VariableDefinition.New(PointerUtil.New(() => source.VariableName, v => source.VariableName = v), source.VariableDataType);
            }

            var maybeVariableSource = obj as IMaybeVariableSource;
            if (maybeVariableSource != null)
            {
                return maybeVariableSource.Variable;
            }

            return null;
        }

        internal static void DrawVariableNameAndType(Graphics g, Rectangle objRect, string name, DataType type, bool usedBySelection)
        {
            // A Void type draws nothing at all, not even the name.
            if (type.Kind == DataTypeKind.Void)
            {
                return;
            }

            var middlePoint = objRect.GetMiddlePoint();
            var nameSize = g.MeasureString(name, MicroflowObject.CaptionFont).Ceiling();
            // Example: if the rectangle's middle X is 100 and the name is 40 wide, the name starts
            // at X 80 and at Y five pixels below the rectangle's bottom.
            var namePoint = new Point(middlePoint.X - nameSize.Width / 2, objRect.Bottom + PADDING);

            if (usedBySelection)
            {
                var fillRect = new Rectangle(namePoint, nameSize);
                // The highlight is widened by 3 pixels on each side so the blue rounded box
                // extends past the white text.
                fillRect.Inflate(3, 0);
                GraphicsUtil.FillRoundedRectangle(g, Brushes.Blue, fillRect, 3);
                GraphicsUtil.DrawRoundedRectangle(g, Pens.Blue, fillRect, 3);
                g.DrawString(name, MicroflowObject.CaptionFont, Brushes.White, namePoint);
            }
            else
            {
                g.DrawString(name, MicroflowObject.CaptionFont, MicroflowObject.CaptionBrush, namePoint);
            }
            
            var typeString = type.ToString(false);
            var typeSize = g.MeasureString(typeString, MicroflowObject.CaptionFont).Ceiling();
            // The type goes directly below the name, offset by the name's height and centered on
            // the same middle point.
            var typePoint = new Point(middlePoint.X - typeSize.Width / 2, namePoint.Y + nameSize.Height);
            g.DrawString(typeString, MicroflowObject.CaptionFont, MicroflowObject.BlueBrush, typePoint);
        }
    }
}
