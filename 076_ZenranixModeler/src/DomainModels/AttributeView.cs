/*
 * Renders one attribute of an entity as a single row of text in a diagram: a microflow or
 * validation-rule icon when one applies, and an orange outline when the shared selection contains
 * this view. The static constructor measures one shared font once, so every row has the same
 * whole-pixel height, and the public constructor builds the row rectangle from that height.
 * Hit-testing, copying, deleting and editing all act on the wrapped Attr element. Edits run
 * through a dialog transaction or inside Do and PropDo calls that take a description.
 */
using Zenranix.Common;

namespace Zenranix.Modeler.DomainModels
{
	using System;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Drawing;
	using System.Windows.Forms;

	using Zenranix.Modeler.Common;
	using Zenranix.Modeler.DockControls;
	using Zenranix.Modeler.Enumerations;
	using Zenranix.Modeler.Microflows;
	using Zenranix.Modeler.Projects;
	using Zenranix.Modeler.Properties;
	using Zenranix.Modeler.UIFramework;
	using Zenranix.Modeler.Utility;
	using Zenranix.Modeler.Theming;

    class AttributeView : DomainView<Attr>, ICopyable, IDeletable, IContextMenu, ICustomPropertiesProvider, IIdentifiableView
	{
		private readonly Selection selection;
		private readonly Rectangle rectangle;

        private const int PADDING_X = 5;
	    private const int DOT_PADDING = 4;

		/// <summary>
		/// The two small images are drawn inside the row; microFlowIcon and validationRuleIconLarge
		/// are the larger images used on context menu items.
		/// </summary>
		private static readonly Image microflowIcon;
		private static readonly Image microFlowIcon;
		private static readonly Image validationRuleIcon;
		private static readonly Image validationRuleIconLarge;

		static AttributeView ()
		{
            microflowIcon = Resources.microflow_small;
			validationRuleIcon = Resources.check_small;
            microFlowIcon = Resources.microflow;
            validationRuleIconLarge = Resources.check;
			
			font = DpiUtil.CreateUnscaledFont("Verdana", 8);
			lineHeight = (int)font.GetHeight(); // This is the vertical displacement after a line of text. We want an integer value, for drawing and for a node's height. GetHeight() actually may return a fractional value, in tenths.
			ascent = (int)(font.FontFamily.GetCellAscent(font.Style) * font.Size / font.FontFamily.GetEmHeight(font.Style)); // ascent and leading describe how lineHeight is distributed between the actual text and some white space before it.
			var descent = (int)(font.FontFamily.GetCellDescent(font.Style) * font.Size / font.FontFamily.GetEmHeight(font.Style));
			// Leading is whatever part of the line height is left over after ascent and descent;
			// for example, with lineHeight 13, ascent 10 and descent 2, leading is 1.
			leading = lineHeight - ascent - descent;

			// Names longer than the row end in an ellipsis on one line and do not wrap to a second
			// line.
			textFormat = new StringFormat { Trimming = StringTrimming.EllipsisCharacter };
			textFormat.FormatFlags |= StringFormatFlags.NoWrap;
		}

		public AttributeView([NotNull] Attr attribute, [NotNull] Selection selection, Point location, int width) : base(attribute)
		{
			if (selection == null)
				throw new ArgumentNullException ("selection");
			this.selection = selection;
			// The caller sets the width, but the height is always the shared lineHeight.
			rectangle = new Rectangle(location, new Size (width, lineHeight));
		}

		/// <summary>
		/// Used only by GetCopy: the copy holds the copied element, with no selection and an empty
		/// rectangle.
		/// </summary>
		private AttributeView (Attr attribute) : base(attribute)
		{
		}

		public Rectangle Rectangle
		{
			get { return rectangle; }
		}

		private static readonly Pen selectedLinePen = new Pen (Brushes.Orange, 2);

		private static readonly Font font;
		private static readonly int lineHeight;
		private static readonly int leading;
		private static readonly int ascent;
		private static readonly StringFormat textFormat;

		public void Paint (Graphics graphics)
		{
			var xt_left = rectangle.X + PADDING_X;
			var maxTextWidth = rectangle.Width - 2 * PADDING_X;
			// A microflow takes precedence over a validation rule, so at most one icon is drawn.
			var icon = Element.MicroflowId != null ? microflowIcon : Element.HasValidationRule() ? validationRuleIcon : null;
			if (icon != null)
			{
                // The icon sits against the right padding and is centred on the middle of the
                // ascent, below the leading; with leading 1, ascent 10 and a 10-pixel icon, its
                // top is Y + 1 + 5 - 5 = Y + 1.
                var iconTopLeft = new Point(rectangle.Right - PADDING_X - icon.Width, rectangle.Y + leading + (ascent / 2) - (icon.Height / 2));
                graphics.DrawImage(icon, new Rectangle(iconTopLeft, icon.Size));
				// Narrows the text so its ellipsis stops before the icon: a 200-wide row gives
				// 190, and a 16-pixel icon leaves 190 - 20 = 170.
				maxTextWidth -= icon.Width + DOT_PADDING; 
			}

			// Draw the attribute
			using (var textFont = new Font (font, (FontStyle)FontStyle.Regular))
			using (var textBrush = new SolidBrush(Color.Black))
			{
				var text = String.Format ("{0} ({1})", Element.Name, Element.Type.Type (false));
				var textBox = new RectangleF (xt_left, rectangle.Y, maxTextWidth, 2 * lineHeight); // Make the textbox twice as high as it actually has to be.
				graphics.DrawString (text, textFont, textBrush, textBox, textFormat);
			}

			if (selection.Contains (this))
			{
				graphics.DrawRectangle (selectedLinePen, rectangle.X, rectangle.Y, rectangle.Width, lineHeight+1 /* Here we INTENTIONALLY do NOT want to make the rect twice as high! */);
			}
		}

		/// <summary>
		/// Attribute rows have no children, so a hit returns this view and a miss returns null.
		/// </summary>
		public AttributeView FindView (Point location)
		{
			if (!rectangle.Contains (location))
				return null;

			return this;
		}

		public void CollectViews (IList <IDomainView> views)
		{
			views.Add (this);
		}

		public ICopyable GetCopy ()
		{
			return new AttributeView (Replicator.MakeCopy (Element, null, typeof(IEntity)));
		}

		public bool CanBeDeleted()
		{
			return true;
		}

	    public void Delete ()
		{
			// Deletion goes through the owning container rather than the attribute itself.
			Element.Container.DeleteAttribute (Element);
		}

		public static bool Edit (Attr attribute, bool isNew)
		{
			var form = new AttributeForm (attribute, isNew, false);
			// Returns the dialog's result; the transaction is labelled with the attribute's type
			// and name.
			return form.ShowDialogInTransaction (attribute, "edit " + attribute.TypeAndName (true));
		}

		public List<ToolStripItem> GetExtraContextMenuItems(TabbedEditorControl editor, Point location)
		{
			var result = new List<ToolStripItem>();

            if (Element.Editable)
            {
                var calculatedValue = Element.Value as CalculatedValue;
                if (calculatedValue != null)
                {
                    // The go-to item appears only while the value is currently calculated by a
                    // microflow.
                    result.Add(ContextMenuGenerator.GetGoToItem("microflow", calculatedValue.MicroflowId, calculatedValue.Microflow, null));
                }
                result.Add(new ToolStripMenuItem("Select microflow...", microFlowIcon, SelectMicroflow));
            }

			var enumType = Element.Type as EnumerationAttributeType;
			if (enumType != null)
			{
				result.Add(ContextMenuGenerator.GetGoToItem("enumeration", enumType.EnumerationId, enumType.EnumerationId.Resolve<IEnumeration>(Element), null));
			}
            if (Element.Editable)
            {
		        result.Add(new ToolStripMenuItem("Add validation rule", validationRuleIconLarge, (s, e) => AddValidationRule()));
            }
			return result;
		}

		private void AddValidationRule()
		{
			// The rule is built before the dialog opens, but it is added to the container only if
			// the editor is closed with OK.
			var rule = new ValidationRule(Element);
			Element.Do("add validation rule", () =>
			{
				using (var editor = new ValidationRuleEditor(rule))
				{
					if (editor.ShowDialog() == DialogResult.OK)
					{
						Element.Container.AddValidationRule(rule);
					}
				}
			});
		}

		private void SelectMicroflow(object sender, EventArgs e)
		{
            // Both alternatives are kept ready: the current stored value (or a new one holding the
            // type's default) and the current calculated value (or one with no microflow).
            // Clearing the microflow then restores the stored value, and picking one reuses the
            // existing calculated value.
            var oldValue = Element.Value as StoredValue ?? new StoredValue(Element, Element.Type.GetDefaultDefaultValue());
            var oldMicroflow = Element.Value as CalculatedValue ?? new CalculatedValue(Element, null);
            var microflow = oldMicroflow.MicroflowId.Resolve(Element);
		    var newMicroflow = CommonSelectors.SelectMicroflow (Element, microflow, oldMicroflow.GetParameters(), 
                oldMicroflow.GetReturnType(), ModuleCategory.System);
			// No value means the selector was cancelled, so nothing changes; a null value means
			// the microflow was cleared.
			if (!newMicroflow.HasValue)
				return;

		    var m = newMicroflow.Value;
			Element.PropDo("microflow", () =>
            {
                if(m == null)
                {
                    Element.Value = oldValue;
                }
                else
                {
                    oldMicroflow.Microflow = m;
                    Element.Value = oldMicroflow;
                }
            });
		}

		ICustomTypeDescriptor ICustomPropertiesProvider.GetCustomProperties()
		{
			// The property grid is built from an AttributeForm whose third argument is true,
			// unlike the editing dialog.
			return PropertiesControl.GetCustomTypeDescriptor(new AttributeForm(Element, false, true), Element);
		}

		public IIdentifiable GetIdentifiable()
		{
			return Element;
		}

		public override void Edit()
		{
			// Opens the same dialog as the static Edit and treats the attribute as existing, not
			// new.
			Edit (Element, false);
		}
	}
}
