/*
 * Text box tree column that fills empty labels. When a node's label is empty, it draws a gray
 * italic default text read by reflection from the tag's member named DefaultDataPropertyName.
 */
using System;
using System.Drawing;
using Aga.Controls;
using Aga.Controls.Tree;
using Aga.Controls.Tree.NodeControls;

namespace Zenranix.Modeler.Integration.View
{
    internal class NodeTextBoxWithDefault : NodeTextBox
    {
        private readonly StringFormat format;

        public NodeTextBoxWithDefault()
        {
            // Built once here, so alignment and trimming follow TextAlign and Trimming as they are
            // at construction; later changes to them are not picked up.
            format = new StringFormat(StringFormatFlags.FitBlackBox | StringFormatFlags.MeasureTrailingSpaces | StringFormatFlags.NoClip)
            {
                Alignment = TextHelper.TranslateAligment(TextAlign),
                Trimming = Trimming
            };
        }

        public string DefaultDataPropertyName { get; set; }

        public override void Draw(TreeNodeAdv node, DrawContext context)
        {
            base.Draw(node, context);
            // A non-empty label has already been drawn by the base, so the default is drawn only
            // where the label is empty.
            if (!string.IsNullOrEmpty(GetLabel(node)))
            {
                return;
            }

            string obj = GetDefaultValue(node.Tag);
            // Null when the tag is null, no member name is set, no such member exists, or its
            // value is null.
            if (obj == null)
            {
                return;
            }

            Font font = new Font(context.Font.FontFamily, context.Font.Size, FontStyle.Italic, context.Font.Unit, context.Font.GdiCharSet);
            Rectangle bounds = GetBounds(node, context);
            using System.Drawing.Brush brush = new SolidBrush(Color.Gray);
            context.Graphics.DrawString(obj, font, brush, bounds, format);
        }

        private string GetDefaultValue(object obj)
        {
            return obj == null || string.IsNullOrEmpty(DefaultDataPropertyName) ? null : GetDefaultDataPropertyValue(obj.GetType(), obj)?.ToString();
        }

        private object GetDefaultDataPropertyValue(Type type, object obj)
        {
            // A readable property takes precedence; failing that, a public or non-public instance
            // field with the same name is tried.
            var propertyInfo = type.GetProperty(DefaultDataPropertyName);
            if (propertyInfo != null && propertyInfo.CanRead)
            {
                return propertyInfo.GetValue(obj, null);
            }

            var fieldInfo = type.GetField(DefaultDataPropertyName, System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
            return fieldInfo?.GetValue(obj);
        }
    }
}
