/*
 * Draws one entity of a domain-model diagram and handles its hit testing, association connection
 * points, context menu and editing operations. The box is a fixed-width rounded rectangle. Its
 * height comes from the attribute count and the current line height. A header shows the name and
 * optional icons, and a label for the generalization or remote source can sit above the box.
 * Attribute rows are positioned absolutely from Rectangle when they are built, so whenever the
 * rectangle is recomputed the rows are rebuilt too (constructor and SetLineHeight). Association
 * endpoints are stored as percentages of the rectangle and turned back into points against its
 * current size, so they follow resizes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Eto.Drawing;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Common.Recommendations;
using Zenranix.Modeler.Controls.Menus;
using Zenranix.Modeler.Core.Gui;
using Zenranix.Modeler.Core.View.Drawing;
using DrawUtil = Zenranix.Modeler.Core.View.Drawing.DrawUtil; // 029 Utility.DrawUtil has the same name
using Zenranix.Modeler.Core.View.DomainModels.Entities;
using Zenranix.Modeler.DockControls;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Images;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Operations;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Progress;
using AbstractAssociation = Zenranix.Modeler.DomainModels.AbstractAssociation;
using Association = Zenranix.Modeler.DomainModels.Association;
using DomainModelDocument = Zenranix.Modeler.DomainModels.DomainModel;
using EventHandler = Zenranix.Modeler.DomainModels.EventHandler;
using Zenranix.Modeler.Undo;

namespace Zenranix.Modeler.Core.View.DomainModels
{
	public class EntityView : DomainView<IEntity>, IDomainBoxView, ICopyable
	{
		private const int PADDING_X = 5;
		private const int PADDING_Y = 5;
		private const int TEXT_PADDING = 2;
		/// <summary>
		/// Used twice: it is subtracted from the header text width, and it is the depth of the band
		/// around each side used for connection hit testing and snapping.
		/// </summary>
		private const int BORDER_WIDTH = 10;
		/// <summary>
		/// Side length of the square handle centred on a snapped connection point; the handle is
		/// offset by half of it (4 px).
		/// </summary>
		private const int ASSOCIATION_DRAG_RECT_WIDTH = 8;
		/// <summary>
		/// Every rectangle is built with this width, so several methods use the constant directly
		/// instead of Rectangle.Width.
		/// </summary>
		private const int ENTITY_WIDTH = 150;
		private const int META_OBJECT_DERIVE_LABEL_SPACING = 3;
		private const int SERVICE_CONNECTION_LABEL_SPACING = 3;
		private const float PEN_WIDTH = 2f;
		/// <summary>
		/// Shift applied to the problem-count anchor when the recommendation view reports a painted
		/// width of zero.
		/// </summary>
		private const int INDICATOR_MARGIN = 13;

		private readonly IIconManager iconManager;
		private readonly IModelerVersionProvider modelerVersionProvider;
		private readonly IUpdaterFactory updaterFactory;
		private readonly IRemoteAssociationsCreator remoteAssociationsCreator;
		private readonly IAssociationRenameManager associationRenameManager;
		private readonly IPerformanceBotRecommendationsManager recommendationsManager;
		private readonly IRemoteEntityMenuItemsProvider remoteEntityMenuItemsProvider;
		private readonly IEntityMover entityMover;
		private readonly IDocumentManager documentManager;
		private readonly Selection selection;
		private readonly FormattedText textFormat;
		private readonly RecommendationHighlightView recommendationHighlightView;
		/// <summary>
		/// Positions are fixed at creation from Rectangle, so this list is replaced rather than
		/// updated whenever the rectangle is recalculated.
		/// </summary>
		private IList<AttributeView> attributeViews;

		/// <summary>
		/// Drives both the box height and the vertical offset of the first attribute row.
		/// </summary>
		private float lineHeight = StyleSheet.EntityFontLineHeight;

		/// <summary>
		/// Only selection is null-checked; the other services are stored as given and are first
		/// used when painting or building menus.
		/// </summary>
		public EntityView([NotNull] IEntity entity, [NotNull] Selection selection, IIconManager iconManager, IModelerVersionProvider modelerVersionProvider, IUpdaterFactory updaterFactory, IRemoteAssociationsCreator remoteAssociationsCreator, IAssociationRenameManager associationRenameManager, IPerformanceBotRecommendationsManager recommendationsManager, IRemoteEntityMenuItemsProvider remoteEntityMenuItemsProvider, IEntityMover entityMover, IDocumentManager documentManager, Location? locationOverride = null) : base(entity)
		{
			this.selection = selection ?? throw new ArgumentNullException(nameof(selection));
			this.iconManager = iconManager;
			this.modelerVersionProvider = modelerVersionProvider;
			this.updaterFactory = updaterFactory;
			this.remoteAssociationsCreator = remoteAssociationsCreator;
			this.associationRenameManager = associationRenameManager;
			this.recommendationsManager = recommendationsManager;
			this.remoteEntityMenuItemsProvider = remoteEntityMenuItemsProvider;
			this.entityMover = entityMover;
			this.documentManager = documentManager;

			this.textFormat = new FormattedText()
			{
				Trimming = FormattedTextTrimming.CharacterEllipsis,
				Wrap = FormattedTextWrapMode.None,
			};

			// The override only places this view; the entity's stored Location is left untouched.
			Location curLoc = locationOverride ?? entity.Location;
			// Rectangle must be set before the attribute views are created, because
			// CreateAttributeViews reads it for every row origin.
			this.Rectangle = CalculateRectangle(curLoc);
			// Wrapping the lazy iterator in a List fixes the rows against the rectangle as it is
			// now.
			this.attributeViews = new List<AttributeView>(CreateAttributeViews());
			this.recommendationHighlightView = new RecommendationHighlightView(
				this,
				recommendationsManager
			);
		}

		/// <summary>
		/// Leaves selection, attribute views, services and the highlight view unset and Rectangle
		/// at its default value.
		/// </summary>
		private EntityView(IEntity entity) : base(entity)
		{
		}

		/// <summary>
		/// Creates a dummy view needed for correct drag/drop handling. Position and size is set to 0.
		/// </summary>
		public static EntityView CreateDummyView(IEntity entity)
		{
			return new EntityView(entity);
		}

		internal void SetLineHeight(float value)
		{
			// The 0.01 tolerance ignores float noise; only a real change triggers a relayout.
			if (Math.Abs(this.lineHeight - value) > 0.01f)
			{
				this.lineHeight = value;
				// Recomputed from the entity's stored Location, so a location override given at
				// construction is not kept.
				this.Rectangle = this.CalculateRectangle(this.Element.Location);
				this.attributeViews = new List<AttributeView>(this.CreateAttributeViews());
			}
		}

		/// <summary>
		/// Reserves one row for the header plus one per attribute, with at least four rows. Example
		/// with lineHeight 16: 2 attributes give max(4,3)*16 = 64 + 20 = 84; 5 attributes give 6*16
		/// = 96 + 20 = 116.
		/// </summary>
		private RectangleF CalculateRectangle(Location location)
		{
			// Cast<Attr> throws InvalidCastException if any attribute is not an Attr.
			int N_ATTRIBUTES = this.Element.Attributes.Cast<Attr>().Count();
			float textHeight = Math.Max(4, 1 + N_ATTRIBUTES) * this.lineHeight;
			float height = textHeight + PADDING_Y * 4;
			return new RectangleF(location.X, location.Y, ENTITY_WIDTH, height);
		}

		private IEnumerable<AttributeView> CreateAttributeViews()
		{
			var attributes = this.Element.Attributes.Cast<Attr>().ToList();
			// Skips top padding, the header line and two paddings. With lineHeight 16 the first
			// row starts at Y+31, which is 5 px below the separator that PaintHeader draws at
			// Y+26.
			float currentY = this.Rectangle.Y + PADDING_Y + this.lineHeight + PADDING_Y + PADDING_Y;
			foreach (var attr in attributes)
			{
				var posOrigin = new PointF(this.Rectangle.X, currentY);
				var attributeView = new AttributeView(attr, selection, posOrigin, this.Rectangle.Width, recommendationsManager);

				yield return attributeView;

				// Each row advances by the previous row's actual height, not by lineHeight.
				currentY += attributeView.Rectangle.Height;
			}
		}

		public RectangleF Rectangle { get; private set; }

		public IDocumentObject Context => this.Element;

		private static Color GetBorderColor(IEntity entity) => GetColor(
			entity,
			StyleSheet.EntityRemoteBorderColor,
			StyleSheet.EntityPersistableBorderColor,
			StyleSheet.EntityNonPersistableBorderColor);

		private static Color GetBackgroundColor(IEntity entity) => GetColor(
			entity,
			StyleSheet.EntityRemoteBackgroundColor,
			StyleSheet.EntityPersistableBackgroundColor,
			StyleSheet.EntityNonPersistableBackgroundColor);

		private static Color GetColor(IEntity entity, Color remoteColor, Color persistableColor,
			Color nonPersistableColor)
		{
			// A remote entity gets the remote colour whether or not it is persistable.
			if (entity.IsRemote)
				return remoteColor;

			return !entity.Persistable ? nonPersistableColor : persistableColor;
		}

		public ImageIdentifier ImageId
		{
			get => Element.ImageId;
			// Routed through the undo manager as an "image" property change so it can be undone.
			set => UndoManager.PropDo(Element, "image", () => Element.ImageId = value);
		}

		public void Move(SizeF vector)
		{
			// Only the entity's Location changes here; Rectangle and the attribute rows are not
			// recalculated by this method.
			Element.Location = (Location)((PointF)Element.Location + vector);
		}

		public void Paint(IGraphics graphics, RectangleF visibleRect)
		{
			// The bounding box includes the labels above the box, so an entity whose label alone
			// is visible is still painted.
			if (!visibleRect.Intersects(GetBoundingBox(graphics))) {
				return;
			}

			// Order matters: labels and box first, then header and indicators, and attribute rows
			// last so they draw on top of the fill.
			this.PaintGeneralization(graphics);
			this.PaintRemoteSource(graphics);
			this.PaintRectangle(graphics);
			this.PaintHeader(graphics);
			this.PaintIndicators(graphics);
			foreach (var av in attributeViews)
			{
				av.Paint(graphics);
			}
		}

		private void PaintIndicators(IGraphics graphics)
		{
			var topRight = Rectangle;
			// The highlight view paints itself and returns the width it used. The problem counts
			// are then anchored at the top-right corner moved left by that width, or by 13 px when
			// nothing was painted.
			var recommendationAreaWidth = recommendationHighlightView.Paint(graphics);
			if (recommendationAreaWidth != 0) {
				topRight.X -= recommendationAreaWidth;
			}
			else {
				topRight.X -= INDICATOR_MARGIN;
			}
			ProblemHighlight.PaintProblemCounts(graphics, Context, topRight.TopRight, false);
		}

		private void PaintGeneralization(IGraphics graphics)
		{
			RectangleF boundingBox = this.CalculateGeneralizationBoundingBox(graphics);
			if (boundingBox.IsEmpty)
			{
				return;
			}

			graphics.FillRectangle(StyleSheet.MetaObjectDeriveLabelBackgroundBrush, boundingBox);
			graphics.DrawString(this.Element.GeneralizationBase.GeneralizationId.ToString(),
				StyleSheet.GeneralizationFont, StyleSheet.MetaObjectDeriveLabelTextBrush,
				boundingBox.X + 2, boundingBox.Y + 2);
		}

		/// <summary>
		/// Right-aligns the label with the box's right edge and places it 3 px above the box.
		/// Example: a measured size of 40x12 becomes 44x16 after adding 4, so the box is at (X+106,
		/// Y-19). The text is drawn at +2, which leaves a 2 px margin.
		/// </summary>
		private RectangleF CalculateGeneralizationBoundingBox(IGraphics graphics)
		{
			EntityIdentifier generalizationId = this.Element.GeneralizationBase.GeneralizationId;
			if (generalizationId == null)
			{
				// An empty result tells both PaintGeneralization and GetBoundingBox to skip the
				// label.
				return RectangleF.Empty;
			}

			SizeF labelSize = graphics.MeasureString(generalizationId.ToString(), StyleSheet.GeneralizationFont);
			labelSize += 4;
			return new RectangleF(this.Rectangle.X - labelSize.Width + ENTITY_WIDTH, this.Rectangle.Y - labelSize.Height - META_OBJECT_DERIVE_LABEL_SPACING, labelSize.Width, labelSize.Height);
		}

		private void PaintRemoteSource(IGraphics graphics)
		{
			if (!this.Element.IsRemote)
			{
				return;
			}

			Image icon = this.GetServiceIcon();

			RectangleF iconBoundingBox = this.CalculateRemoteSourceIconBoundingBox();
			graphics.DrawImage(icon, iconBoundingBox);

			FormattedText formattedText = this.GetRemoteSourceText(iconBoundingBox);
			graphics.DrawString(formattedText.Text, formattedText.Font, formattedText.ForegroundBrush,
				this.CalculateRemoteSourceTextBoundingBox(formattedText, iconBoundingBox), formattedText);
		}

		private Image GetServiceIcon()
		{
			// Only a RemoteEntitySource whose document resolves to a RemoteEntitySourceDocument
			// gets its own icon; any other case falls back to the placeholder.
			switch (this.Element.Source)
			{
				case RemoteEntitySource source:
				{
					switch (source.DocumentId.ResolveAsDocument(this.Context))
					{
						case RemoteEntitySourceDocument remoteDocSource:
							return this.iconManager.GetIcon(remoteDocSource);
					}

					break;
				}
			}

			return EtoIcons.ServiceIconPlaceholder;
		}

		private FormattedText GetRemoteSourceText(RectangleF iconBoundingBox)
		{
			// The direct cast assumes a remote entity; both callers check IsRemote before reaching
			// here.
			var source = (RemoteEntitySource) this.Element.Source;

			var formattedText = new FormattedText()
			{
				Text = source.DocumentId.Name,
				Font = StyleSheet.RemoteSourceFont,
				ForegroundBrush = StyleSheet.RemoteSourceTextBrush,
				Trimming = FormattedTextTrimming.CharacterEllipsis
			};

			// When the entity, or one of its attribute views, is selected, the width is left
			// unlimited so the full source name shows. Otherwise the name is cut with an ellipsis
			// at 150 minus the icon width.
			if (!this.selection.Contains(this) && !this.attributeViews.Contains<object>(this.selection.GetSingle()))
			{
				formattedText.MaximumWidth = ENTITY_WIDTH - iconBoundingBox.Width;
			}

			return formattedText;
		}

		/// <summary>
		/// Combines the icon and text rectangles so GetBoundingBox covers the whole remote-source
		/// label.
		/// </summary>
		private RectangleF CalculateRemoteSourceBoundingBox()
		{
			if (!this.Element.IsRemote)
			{
				return RectangleF.Empty;
			}

			RectangleF iconBoundingBox = this.CalculateRemoteSourceIconBoundingBox();
			RectangleF textBoundingBox =
				this.CalculateRemoteSourceTextBoundingBox(this.GetRemoteSourceText(iconBoundingBox), iconBoundingBox);

			RectangleF boundingBox = iconBoundingBox;
			boundingBox.Union(textBoundingBox);

			return boundingBox;
		}

		private RectangleF CalculateRemoteSourceIconBoundingBox()
		{
			// The icon sits above the top-left corner, with its bottom edge 3 px above the box.
			return new RectangleF(new PointF(this.Rectangle.X, this.Rectangle.Y - StyleSheet.RemoteSourceIconSize.Height - SERVICE_CONNECTION_LABEL_SPACING), StyleSheet.RemoteSourceIconSize);
		}

		private RectangleF CalculateRemoteSourceTextBoundingBox(FormattedText formattedText, RectangleF iconBoundingBox)
		{
			SizeF textSize = formattedText.Measure();
			// The text starts 3 px right of the icon and its bottom is 5 px above the box. Its
			// size is rounded up so the bounding box fully covers the drawn glyphs.
			return new RectangleF(
				new PointF(this.Rectangle.X + iconBoundingBox.Width + SERVICE_CONNECTION_LABEL_SPACING,
					this.Rectangle.Y - SERVICE_CONNECTION_LABEL_SPACING - textSize.Height - 2f),
				DrawUtil.Ceiling(textSize));
		}

		private void PaintRectangle(IGraphics graphics)
		{
			using (GraphicsPath path = CreatePath(this.Rectangle))
			{
				// The border takes the selection colour only when the entity itself is selected,
				// not one of its attributes.
				var borderColor = this.selection.Contains(this) ? StyleSheet.EntitySelectionColor : GetBorderColor(this.Element);
				graphics.DrawAndFillPath(path, borderColor, GetBackgroundColor(this.Element), PEN_WIDTH);
			}
		}

		private void PaintHeader(IGraphics graphics)
		{
			Size iconSize = Zenranix.Modeler.Theming.StyleSheet.DefaultIconSize;
			Image eventImage = EtoIcons.EventsActive;

			// Example: 150 - 10 = 140 px of text width. An event icon of width 16 removes 21 more,
			// and an image icon removes another 21, leaving 98.
			float width = this.Rectangle.Width - BORDER_WIDTH;
			float x = this.Rectangle.X + PADDING_X;
			float y = this.Rectangle.Y;

			if (this.Element.EventHandlers.Count > 0)
			{
				// The icon is vertically centred on Y+lineHeight, the same height as the name's
				// text line.
				var p = new PointF(this.Rectangle.X + PADDING_X, y + this.lineHeight - iconSize.Height / 2f);
				graphics.DrawImage(eventImage, new RectangleF(p, iconSize));
				x += iconSize.Width + 5;
				width -= iconSize.Width + 5;
			}

			Image image = ImageId.Resolve(this.Element)?.EtoImage;
			if (image != null)
			{
				var p = new PointF(this.Rectangle.X + this.Rectangle.Width - PADDING_X - iconSize.Width, y + this.lineHeight - iconSize.Height / 2f);
				graphics.DrawImage(image, new RectangleF(p, iconSize));
				width -= iconSize.Width + 5;
			}

			y += PADDING_Y;

			// The rectangle is two lines tall but the format does not wrap, so a long name is
			// trimmed with an ellipsis on one line.
			RectangleF textRect = new RectangleF(x, y, width, 2 * this.lineHeight);
			graphics.DrawString(this.Element.Name, StyleSheet.EntityFont, StyleSheet.EntityTextBrush, textRect, this.textFormat);

			y += this.lineHeight;
			y += PADDING_Y;

			// The separator under the name sits at Y+PADDING_Y+lineHeight+PADDING_Y, the line
			// CreateAttributeViews counts from.
			PointF topBorderLeftPoint = new PointF(this.Rectangle.X, y);
			PointF topBorderRightPoint = new PointF(this.Rectangle.X + ENTITY_WIDTH, y);

			var pen = new Pen(selection.Contains(this) ? StyleSheet.EntitySelectionColor : GetBorderColor(this.Element), PEN_WIDTH);
			graphics.DrawLine(pen, topBorderLeftPoint, topBorderRightPoint);
		}

		/// <summary>
		/// Adds the four corner arcs clockwise from top-left, each 14 px wide (radius 7); the final
		/// line joins the bottom-left arc back up to where the top-left arc begins.
		/// </summary>
		private static GraphicsPath CreatePath(RectangleF rect)
		{
			const int ARC_DIMMENSION = 14;
			GraphicsPath path = new GraphicsPath();
			path.AddArc(rect.X, rect.Y, ARC_DIMMENSION, ARC_DIMMENSION, 180, 90);
			path.AddArc(rect.Right - ARC_DIMMENSION, rect.Y, ARC_DIMMENSION, ARC_DIMMENSION, 270, 90);
			path.AddArc(rect.Right - ARC_DIMMENSION, rect.Bottom - ARC_DIMMENSION, ARC_DIMMENSION, ARC_DIMMENSION, 0, 90);
			path.AddArc(rect.X, rect.Bottom - ARC_DIMMENSION, ARC_DIMMENSION, ARC_DIMMENSION, 90, 90);
			path.AddLine(rect.X, rect.Bottom - ARC_DIMMENSION, rect.X, rect.Y + 7);
			return path;
		}

		public IDomainView FindView(PointF location)
		{
			// Checked before the bounds test, so the indicator is found even when the point lies
			// outside Rectangle.
			if (recommendationHighlightView.IsMouseInsideRecommendationIndicator(location)) {
				return recommendationHighlightView;
			}

			if (!Rectangle.Contains(location))
				return null;

			// An attribute row takes precedence; the entity is returned only when no row claims
			// the point.
			return
				attributeViews
					.Select(av => av.FindView(location))
					.FirstOrDefault(v => v != null)
				?? this as IDomainView;
		}

		public bool ConnectionBorderContains(PointF point)
		{
			// Tests a ring: 10 px outside the box down to 5 px inside it. PADDING_X is also used
			// for the vertical inset. Example box (0,0,150,84): outer (-10,-10,170,104), inner
			// (5,5,140,74); (2,40) is in the ring, (50,40) is not.
			RectangleF rect = new RectangleF(Rectangle.X - BORDER_WIDTH, Rectangle.Y - BORDER_WIDTH, ENTITY_WIDTH + BORDER_WIDTH * 2, Rectangle.Height + BORDER_WIDTH * 2);
			RectangleF innerRect = new RectangleF(Rectangle.X + PADDING_X, Rectangle.Y + PADDING_X, ENTITY_WIDTH - PADDING_X * 2, Rectangle.Height - PADDING_X * 2);
			return rect.Contains(point) && !innerRect.Contains(point);
		}

		/// <summary>
		/// Any coordinate within 10 px of a side (inside or outside) is snapped onto that side,
		/// then both are turned into percentages of the box. Example box (100,200,150,84) and point
		/// (105,250): X &lt; 110 snaps to 100, giving 0%. Y stays at 250, giving 50/84*100 ≈ 59.5%.
		/// A point deep inside keeps interior percentages.
		/// </summary>
		internal PointF CalculateConnection(PointF point)
		{
			float width = Rectangle.Width;
			float height = Rectangle.Height;
			float drawX = point.X;
			float drawY = point.Y;

			PointF percentages = new PointF
			{
				X = drawX,
				Y = drawY,
			};

			if (drawX < Rectangle.X + BORDER_WIDTH)
				percentages.X = Rectangle.X;

			if (drawX > Rectangle.X + width - BORDER_WIDTH)
				percentages.X = Rectangle.X + width;

			if (drawY < Rectangle.Y + BORDER_WIDTH)
				percentages.Y = Rectangle.Y;

			if (drawY > Rectangle.Y + height - BORDER_WIDTH)
				percentages.Y = Rectangle.Y + height;

			percentages.X = (percentages.X - Rectangle.X) * 100.0f / width;
			percentages.Y = (percentages.Y - Rectangle.Y) * 100.0f / height;

			return percentages;
		}

		internal RectangleF PointSnappedToBorder(PointF point)
		{
			PointF percentages = CalculateConnection(point);
			return PercentagesToRectangle(percentages);
		}

		internal void DrawConnectionPoint(IGraphics graphics, PointF point)
		{
			RectangleF rect = PointSnappedToBorder(point);

			graphics.FillEllipse(Brushes.White, rect);
			graphics.DrawEllipse(Pens.Blue, rect);
		}

		/// <summary>
		/// Inverse of CalculateConnection, evaluated against the current Rectangle. For example,
		/// 100% X always maps to the right edge, whatever the width is at the time.
		/// </summary>
		internal PointF PercentagesToPoint(PointF percentages)
		{
			return new PointF
			{
				X = Rectangle.X + percentages.X * Rectangle.Width / 100.0f,
				Y = Rectangle.Y + percentages.Y * Rectangle.Height / 100.0f,
			};
		}

		internal RectangleF PercentagesToRectangle(PointF connection)
		{
			PointF point = PercentagesToPoint(connection);
			return new RectangleF
			{
				X = point.X - ASSOCIATION_DRAG_RECT_WIDTH / 2.0f,
				Y = point.Y - ASSOCIATION_DRAG_RECT_WIDTH / 2.0f,
				Width = ASSOCIATION_DRAG_RECT_WIDTH,
				Height = ASSOCIATION_DRAG_RECT_WIDTH,
			};
		}

		public void CollectViews(IList<IDomainView> views)
		{
			// The entity is added before its attribute views, so callers receive
			// parent-then-children order.
			views.Add(this);

			foreach (var av in attributeViews)
			{
				av.CollectViews(views);
			}
		}

		#region Operations

		public bool CanBeDeleted()
		{
			return true;
		}

		public void Delete()
		{
			this.Element.Container.DeleteEntity(this.Element);
		}

		public bool CanBeCopied()
		{
			// Remote entities are excluded from copying; all others can be copied.
			return !this.Element.IsRemote;
		}

		public ICopyable GetCopy()
		{
			// The copy is wrapped in the private constructor's view, so it has no rectangle, rows
			// or services.
			return new EntityView(this.Element.MakeCopy(this.Element.Container, typeof(DomainModelDocument)));
		}

		public Result Accepts(object obj)
		{
			// Both conditions must hold: the entity allows pasting attributes and the dropped
			// object is an AttributeView.
			return Result.Conditional(Element.Capabilities.CanPasteAttributes, "This entity cannot accept attributes.")
				.And(Result.Conditional(obj is AttributeView, "Entities only accept attributes."));
		}

		public void Drop(object obj, PointF location)
		{
			// The cast relies on Accepts having rejected anything that is not an AttributeView.
			var av = (AttributeView) obj;
			Attr attribute = av.Element;
			// The attribute is re-parented first, so the unique-name check and AddAttribute
			// operate against this entity.
			attribute.Container = Element;
			attribute.Name = Element.GetUniqueAttributeName(attribute.Name);
			this.Element.AddAttribute(attribute);
		}

		public List<MenuItemModel> GetExtraContextMenuItems(ITabbedEditor editor, int locationX, int locationY)
		{
			// Item order: problem items, go-to-generalization (always present), remote integration
			// items, the editable-only block, then an association submenu only when the entity has
			// associations.
			var menuItems = ProblemHighlight.GetContextMenuItems(Element).ToList();

			menuItems.Add(GetGoToGeneralizationItem());

			if (Element.IsRemote)
				menuItems.AddRange(this.remoteEntityMenuItemsProvider.GetIntegrationMenuItems(Element));

			if (Element.Container.Editable)
			{
				menuItems.Add(GetSelectGeneralizationItem());
				menuItems.Add(new SeparatorMenuItemModel());
				menuItems.Add(GetGotoEventMenuItem());
				menuItems.Add(new SeparatorMenuItemModel());
				menuItems.Add(GetAddMenuItem());
				menuItems.Add(GetMoveEntityItem());
			}

			var selectAssociationItems = GetSelectAssociationItems(editor).ToList();
			if (selectAssociationItems.Any())
				menuItems.Add(new SubMenuItemModel("Select association", selectAssociationItems));

			return menuItems;
		}

		private IEnumerable<MenuItemModel> GetSelectAssociationItems(ITabbedEditor editor)
		{
			// The editor must be a DomainModelEditor; any other editor makes this cast throw once
			// the list is enumerated.
			var documentEditor = (DomainModelEditor) editor;
			var view = documentEditor.View;

			foreach (var association in Element.GetAssociations())
			{
				var association2 = (AbstractAssociation) association;
				var otherSide = association2.OtherSideIdentifier(Element);
				// The target view is looked up while the menu is built, and the click selects that
				// stored view.
				var domainView = view.FindView(association2);
				var menuItem = new ActionMenuItemModel($"{association2.Name} ({otherSide})",
					() => editor.Selection.Set(domainView));
				yield return menuItem;
			}
		}

		private MenuItemModel GetMoveEntityItem()
		{
			// Passed by ref so the mover can fill in the reason shown as a tooltip on a disabled
			// item.
			string reason = "";
			
			var project = Element.GetProject();

			if (!entityMover.CanMoveEntity(Element, ref reason))
			{
				return new MenuItemModel("Move to")
				{
					ToolTip = reason,
					Enabled = false,
				};
			}

			var menuItems = new List<MenuItemModel>();
			// Lists App Store and user modules except the one that owns this entity's domain
			// model. Modules the mover rejects stay visible but are disabled with its reason.
			foreach (var module in project.GetModules(ModuleCategory.AppStoreAndUser))
			{
				if (module != Element.Container.Container)
				{
					var moduleCopy = module;

					if (!entityMover.CanMoveEntityTo(Element, module, ref reason))
					{
						menuItems.Add(new MenuItemModel(module.Name)
						{
							ToolTip = reason,
							Enabled = false,
						});
					}
					else
					{
						menuItems.Add(new ActionMenuItemModel(module.Name, () => MoveTo(moduleCopy)));
					}
				}
			}

			return new SubMenuItemModel("Move to", menuItems);
		}

		/// <summary>
		/// Order of steps: confirm the warning, check for name capture in the destination, save
		/// both models, turn off undo on both, compute the renames and run the move inside
		/// RenameWithoutUndo, then restore each undo manager's previous enabled state.
		/// </summary>
		private void MoveTo(IModule destination)
		{
			var sourceDomainModel = Element.Container;

			if (!Dialogs.AskWarning("Moving an entity cannot be undone and both domain models will lose their undo/redo history. Proceed?"))
				return;

			var renamer = Zenranix.Modeler.Utility.DIContainer.ServiceLocator.Resolve<IRenamer>();
			
			if (!renamer.CheckNameCaptureConfirm(Element.GetProject(), new EntityIdentifier(destination.Identifier, Element.Name)))
				return;
			
			// Save both source and destination so that if an exception happens, at least nothing is lost on filesystem
			documentManager.SaveDocument(sourceDomainModel);
			documentManager.SaveDocument(destination.DomainModel);

			// The previous states are recorded so that an undo manager that was already disabled
			// stays disabled afterwards.
			var sourceUndoManagerEnabledState = sourceDomainModel.GetUndoManager().Enabled;
			var destinationUndoManagerEnabledState = destination.DomainModel.GetUndoManager().Enabled;

			sourceDomainModel.GetUndoManager().Enabled = false;
			destination.DomainModel.GetUndoManager().Enabled = false;

			List<IdentifierRename> renames = entityMover.MoveEntity(Element, destination, false);
			renamer.RenameWithoutUndo(Element.GetProject(), renames, () => entityMover.MoveEntityAndSave(Element, destination));
			
			sourceDomainModel.GetUndoManager().Enabled = sourceUndoManagerEnabledState;
			destination.DomainModel.GetUndoManager().Enabled = destinationUndoManagerEnabledState;
		}

		private MenuItemModel GetAddMenuItem()
		{
			var menuItems = new List<MenuItemModel>();

			if (this.Element.Capabilities.CanAddAttributes)
			{
				// Remote entities use a separate dialog. Local ones create the attribute with a
				// unique name based on "Attribute" inside one undo step, and add it only if the
				// edit dialog confirms.
				menuItems.Add(new ActionMenuItemModel("Attribute", () =>
				{
					if (Element.IsRemote)
					{
						DialogUtils.ShowEtoDialog(new AddRemoteAttributeForm(Element, this.modelerVersionProvider));
						return;
					}

					UndoManager.Do(Element, "add attribute", () =>
					{
						var attribute = new Attr(Element, Element.GetUniqueAttributeName("Attribute"));
						if (AttributeView.Edit(attribute, true))
							Element.AddAttribute(attribute);
					});
				} , iconManager.GetIcon(typeof(Attr))));
			}

			// Always offered. For a remote entity the change runs through the updater as one "add
			// association" update; otherwise an entity from the same module is chosen and the
			// association is added only if one was picked.
			menuItems.Add(new ActionMenuItemModel("Association",
				() =>
				{
					if (Element.IsRemote)
					{
						updaterFactory.Create(Element.GetProject())
							.UpdateDocument(Element.Container, "add association",
								() => { remoteAssociationsCreator.SelectAndAddRemoteAssociations(Element, Zenranix.Modeler.Utility.DIContainer.ServiceLocator.Resolve<IExternalEntityCreatorFactory>().Create(Element)); });
						return;
					}

					var result = CommonSelectors.SelectEntity(Element.GetModule(), null);
					if (result.HasValue)
						Element.AddAssociation(result.Value, false);
				}, iconManager.GetIcon(typeof(Association))));

			if (Element.Capabilities.CanEditValidationRules)
			{
				menuItems.Add(new ActionMenuItemModel("Validation rule",
					() =>
					{
						var rule = new ValidationRule(Element);
							// The rule is created before the dialog but added to ValidationRules
							// only when the editor returns true.
							UndoManager.Do(Element, "add validation rule", () =>
							{
								if (DialogUtils.ShowEtoDialog(new ValidationRuleEditor(rule)))
									Element.ValidationRules.Add(rule);
							});
					}, EtoIcons.Check));
			}

			return new SubMenuItemModel("Add", menuItems);
		}

		private MenuItemModel GetGotoEventMenuItem()
		{
			var actions = new List<MenuItemModel>();
			// Handlers without a microflow are skipped. Each label reads moment, lower-cased
			// event, then "microflow" and the microflow identifier in parentheses.
			foreach (EventHandler handler in Element.EventHandlers)
			{
				var microflow = handler.Microflow;
				if (microflow != null)
				{
					string s = string.Format("{0} {1} microflow ({2})", handler.Moment, handler.Event.ToString().ToLowerInvariant(), microflow.Identifier);
					actions.Add(new ActionMenuItemModel(s, () => microflow.Edit(default(FocusInfo), false)));
				}
			}

			// With no navigable handler the item is still shown, but disabled.
			if (actions.Count <= 0)
				return new MenuItemModel("Go to event microflow", null)
				{
					Enabled = false
				};

			return new SubMenuItemModel("Go to event microflow", actions);
		}

		private ActionMenuItemModel GetSelectGeneralizationItem()
		{
			return new ActionMenuItemModel("Select generalization…",
				() =>
				{
					IEntity? oldGeneralization = this.Element.GeneralizationBase.Generalization;
					SelectorResult<IEntity> result = CommonSelectors.SelectGeneralization(this.Element.GetModule(), oldGeneralization);
					if (result.HasValue)
					{
						// The new generalization is set inside an undo step named
						// "generalization".
						UndoManager.PropDo(this.Element, "generalization", () => this.Element.SetGeneralization(result.Value));
					}
				})
			{
				Enabled = this.Element.Capabilities.CanHaveGeneralization
			};
		}

		private ActionMenuItemModel GetGoToGeneralizationItem()
		{
			var generalizationBase = this.Element.GeneralizationBase;
			// The label shows the generalization identifier when there is one; the item is enabled
			// only when the generalization itself resolves.
			return new ActionMenuItemModel("Go to generalization" + (
					generalizationBase.GeneralizationId == null ? "" : " (" + generalizationBase.GeneralizationId + ")"),
				() =>
				{
					var generalization = generalizationBase.GeneralizationId.Resolve(Element);
					// Opens the document that contains the generalization and focuses that entity.
					generalization.Container.Edit(new FocusInfo(generalization, true));
				})
			{
				Enabled = generalizationBase.Generalization != null
			};
		}

		#endregion

		#region ICustomPropertiesProvider Members

		public ICustomTypeDescriptor GetCustomProperties()
		{
			// The property grid is backed by the same EntityForm the Edit dialog uses.
			return PropertiesControl.GetCustomTypeDescriptor(new EntityForm(this.Element, this.modelerVersionProvider,
				this.remoteAssociationsCreator, this.associationRenameManager, null), this.Element);
		}

		#endregion

		public UndoManager GetUndoManager()
		{
			// Uses an "as" cast, so an entity that is not an IUndoManagerProvider leads to a null
			// dereference here.
			return (this.Element as IUndoManagerProvider).GetUndoManager();
		}

		public IIdentifiable GetIdentifiable()
		{
			return this.Element;
		}

		public override void Edit()
		{
			var entityForm = new EntityForm(this.Element, this.modelerVersionProvider, this.remoteAssociationsCreator, this.associationRenameManager, null);
			// All changes made in the form are applied within one transaction named "edit entity".
			FormSpecUtil.ShowDialogInTransaction(entityForm, this.Element, "edit entity");
		}

		public RectangleF GetBoundingBox(IGraphics graphics)
		{
			var result = this.Rectangle;
			// Grows the box by 2 px so the 2 px border pen is covered.
			result.Inflate(new SizeF(2f, 2f));

			// Despite the variable name, this adds the generalization label; the next block adds
			// the remote-source label.
			RectangleF remoteConnectionBoundingBox = this.CalculateGeneralizationBoundingBox(graphics);
			if (!remoteConnectionBoundingBox.IsEmpty) {
				result.Union(remoteConnectionBoundingBox);
			}

			RectangleF generalizationBoundingBox = this.CalculateRemoteSourceBoundingBox();
			if (!generalizationBoundingBox.IsEmpty) {
				result.Union(generalizationBoundingBox);
			}

			return result;
		}
	}
}
