/*
 * Draws one attribute of an entity as a single text row in a domain model diagram, and handles
 * hit-testing, copying, deleting, dialog editing and a context menu for that row. Paint works from
 * right to left: an optional icon narrows the text area, then the recommendation indicator and
 * problem counts are placed against the selection box. Menu actions that change the model run
 * inside UndoManager calls. Every row has the same fixed height, taken from the entity font line
 * height in the static constructor.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Common.Recommendations;
using Zenranix.Modeler.Controls.Menus;
using Zenranix.Modeler.Core.View.Drawing;
using Zenranix.Modeler.DockControls;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Undo;
using Eto.Drawing;
using Zenranix.Modeler.Theming;

namespace Zenranix.Modeler.Core.View.DomainModels
{
    internal class AttributeView : DomainView<Attr>, ICopyable, IDeletable, IContextMenu, ICustomPropertiesProvider, IIdentifiableView
    {
        private const int PADDING_X = 5;
        private const int DOT_PADDING = 4;
        private const int INDICATOR_MARGIN = 6;

        /// <summary>
        /// Shared by all rows; it fixes the row height in the constructor and the height of the
        /// text and selection rectangles in Paint.
        /// </summary>
        private static readonly float lineHeight;
        /// <summary>
        /// Keeps the label on one line and trims it with an ellipsis, so a long name or type cannot
        /// run past the row width.
        /// </summary>
        private static readonly FormattedText textFormat;

        private readonly Selection selection;
        private readonly RecommendationHighlightView recommendationHighlightView;

        static AttributeView()
        {
            lineHeight = StyleSheet.EntityFontLineHeight;
            
            textFormat = new FormattedText
            {
                Trimming = FormattedTextTrimming.CharacterEllipsis,
                Wrap = FormattedTextWrapMode.None,
                ForegroundBrush = StyleSheet.AttributeTextBrush,
            };
        }

        /// <summary>
        /// The row is exactly one line high at the given location and width; a null selection
        /// throws at once.
        /// </summary>
        public AttributeView([NotNull] Attr attribute, [NotNull] Selection selection, PointF location,
            float width, [NotNull] IPerformanceBotRecommendationsManager recommendationsManager) : base(attribute)
        {
            this.selection = selection ?? throw new ArgumentNullException(nameof(selection));
            Rectangle = new RectangleF(location, new SizeF(width, lineHeight));
            recommendationHighlightView = new RecommendationHighlightView(this, recommendationsManager);
        }

        /// <summary>
        /// Used by GetCopy; only the element is set, so selection, Rectangle and the highlight view
        /// stay at their defaults.
        /// </summary>
        private AttributeView(Attr attribute) : base(attribute)
        {
        }

        public RectangleF Rectangle { get; }

        public void Paint(IGraphics graphics)
        {
            var left = Rectangle.X + PADDING_X;
            // The text gets PADDING_X on both sides, e.g. a 200 wide row gives text from X+5 with
            // width 190.
            var width = Rectangle.Width - PADDING_X * 2;

            // A calculated attribute wins over one with a validation rule, so at most one icon is
            // drawn.
            var anchor = Element.IsCalculated ? EtoIcons.MicroflowSolidSmall : (Element.HasValidationRule() ? EtoIcons.CheckOpenSmall : null);
            if (anchor != null)
            {
                Size iconSize = Zenranix.Modeler.Theming.StyleSheet.DefaultIconSize;
                var pt = new PointF(Rectangle.Right - PADDING_X - iconSize.Width, Rectangle.Y);
                graphics.DrawImage(anchor, new RectangleF(pt, iconSize));
                // Narrows the text by the icon plus a gap so the ellipsis stops before the icon,
                // e.g. 190 - (16 + 4) = 170 for a 16 wide icon.
                width -= iconSize.Width + DOT_PADDING;
            }
            
            string text = Element.Name + " (" + Description.Type(Element.Type) + ")";
            var attributeNameRect = new RectangleF(left, Rectangle.Y, width, lineHeight);
            graphics.DrawString(text, StyleSheet.EntityFont, StyleSheet.AttributeTextBrush, attributeNameRect,
                textFormat);

            // Spans the full row, one pixel taller than the text line.
            var selectionRectangle = new RectangleF(Rectangle.X, Rectangle.Y, Rectangle.Width, lineHeight + 1);
            if (selection.Contains(this))
            {
                graphics.DrawRectangle(StyleSheet.AttributeSelectedLinePen, selectionRectangle);
            }

            // Indicators are drawn whether or not the row is selected.
            PaintIndicators(graphics, selectionRectangle);
        }

        private void PaintIndicators(IGraphics graphics, RectangleF selectionRectangle)
        {
            // Paint returns the width of the recommendation indicator it drew, or 0 when none was
            // drawn.
            var width = recommendationHighlightView.Paint(graphics);
            if (width != 0)
            {
                // Moving X left also moves MiddleRight, so the problem counts sit left of the
                // indicator, e.g. right edge 300 and width 12 give 288.
                selectionRectangle.X -= width;
            }
            else
            {
                selectionRectangle.X -= INDICATOR_MARGIN;
            }
            
            ProblemHighlight.PaintProblemCounts(graphics, Element, selectionRectangle.MiddleRight); 
        }

        /// <summary>
        /// The recommendation indicator is tested before the row bounds, so a hit on it returns the
        /// indicator view; otherwise a point outside the row gives null.
        /// </summary>
        public IDomainView FindView(PointF location)
        {
            if (recommendationHighlightView.IsMouseInsideRecommendationIndicator(location))
            {
                return recommendationHighlightView;
            }
            if (!Rectangle.Contains(location))
            {
                return null;
            }
            return this;
        }

        public void CollectViews(IList<IDomainView> views)
        {
            views.Add(this);
        }

        /// <summary>
        /// Attributes of an entity whose container is remote cannot be copied.
        /// </summary>
        public bool CanBeCopied()
        {
            return !Element.Container.IsRemote;
        }

        public ICopyable GetCopy()
        {
            return new AttributeView(Replicator.MakeCopy(Element, null, typeof(IEntity)));
        }

        public bool CanBeDeleted()
        {
            return Element.Capabilities.CanDeleteFromModel;
        }

        public void Delete()
        {
            // The capability is checked again, so a direct call cannot delete an attribute the
            // model forbids deleting.
            if (CanBeDeleted())
            {
                Element.Container.DeleteAttribute(Element);
            }
        }

        /// <summary>
        /// Returns the result of the dialog, which runs inside a transaction labelled with the
        /// attribute's type and name.
        /// </summary>
        public static bool Edit(Attr attribute, bool isNew)
        {
            return FormSpecUtil.ShowEtoDialogInTransaction(new AttributeForm(attribute, isNew, false), attribute,
                "edit " + Description.TypeAndName(attribute));
        }

        public List<MenuItemModel> GetExtraContextMenuItems(ITabbedEditor editor, int locationX, int locationY)
        {
            // Problem items come first, then the microflow, enumeration and validation rule items
            // in that order.
            var menuItems = ProblemHighlight.GetContextMenuItems(Element).ToList();
            if (Element.Capabilities.CanEdit)
            {
                if (Element.Value is CalculatedValue calculatedValue)
                {
                    menuItems.Add(GetGoToItem("microflow", calculatedValue.MicroflowId, calculatedValue.Microflow));
                }

                menuItems.Add(new ActionMenuItemModel("Select microflow…", SelectMicroflow));
            }

            // The enumeration item is added even when the attribute itself cannot be edited.
            if (Element.Type is EnumerationAttributeType enumType)
            {
                menuItems.Add(GetGoToItem("enumeration", enumType.EnumerationId, enumType.EnumerationId.Resolve(Element)));
            }

            if (Element.Container.Capabilities.CanEditValidationRules)
            {
                menuItems.Add(new ActionMenuItemModel("Add validation rule", AddValidationRule));
            }

            return menuItems;
        }

        /// <summary>
        /// The label adds the identifier when there is one; the item is enabled only when obj
        /// resolved, since its action calls obj.GetDocument().
        /// </summary>
        private static ActionMenuItemModel GetGoToItem(string objTypeName, Identifier identifier, IDocumentObject obj,
            Image image = null)
        {
            var text = "Go to " + objTypeName;
            if (identifier != null)
            {
                text += " (" + identifier + ")";
            }
            return new ActionMenuItemModel(text, () => DocumentUtil.Edit(obj.GetDocument(), new FocusInfo(obj, true)),
                image, null, Keys.None, obj != null);
        }


        private void AddValidationRule()
        {
            // The rule is created first but added to the entity only if the editor dialog is
            // confirmed.
            var rule = new ValidationRule(Element);

            UndoManager.Do(Element, "add validation rule", () =>
            {
                if (DialogUtils.ShowEtoDialog(new ValidationRuleEditor(rule)))
                {
                    Element.Container.AddValidationRule(rule);
                }
            });
        }

        private void SelectMicroflow()
        {
            // Both target values are prepared before asking, so Do can switch either way: the
            // current stored value or a new one with the type's default.
            var storedValue = Element.Value as StoredValue ?? new StoredValue(Element, Element.Type.GetDefaultDefaultValue());
            var calcValue = Element.Value as CalculatedValue ?? new CalculatedValue(Element, null);
            var initial = calcValue.MicroflowId.Resolve(Element);
            SelectorResult<IMicroflow> result = CommonSelectors.SelectMicroflow(Element, initial, calcValue.GetParameters(),
                calcValue.GetReturnType());
            // No value means the selector was cancelled, and nothing changes.
            if (!result.HasValue)
            {
                return;
            }
            IMicroflow microflow = result.Value;
            void Do()
            {
                // Choosing no microflow turns the attribute back into a stored value.
                if (microflow == null)
                {
                    Element.Value = storedValue;
                }
                else
                {
                    calcValue.Microflow = microflow;
                    Element.Value = calcValue;
                }
            }

            // The switch is recorded as a change to the "microflow" property, so it can be undone.
            UndoManager.PropDo(Element, "microflow", Do);
        }

        ICustomTypeDescriptor ICustomPropertiesProvider.GetCustomProperties()
        {
            // The properties grid gets its descriptors from an attribute form built for an
            // existing attribute.
            return PropertiesControl.GetCustomTypeDescriptor(new AttributeForm(Element, false, true), Element);
        }

        public IIdentifiable GetIdentifiable()
        {
            return Element;
        }

        /// <summary>
        /// Opens the edit dialog for this existing attribute; the dialog's result is discarded.
        /// </summary>
        public override void Edit()
        {
            Edit(Element, false);
        }
    }
}
