/*
 * Draws and handles one entity box on a domain model diagram. The constructor fixes the box
 * rectangle from the entity's location and attribute count, and stacks one AttributeView per
 * attribute beneath the header. Paint draws the generalization label, the rounded outline, the
 * header and then each attribute row. Hit testing asks the attribute views first, and the
 * connection helpers turn points into percentage positions on the border and back. Context menu
 * handlers change the model through Do/PropDo, except the move, which turns off undo on both
 * domain models and restores each model's previous setting afterwards.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.ComponentModel;
using System.Windows.Forms;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.DockControls;
using Zenranix.Modeler.Images;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Properties;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility.Collections;
using Zenranix.Common;
using Zenranix.Modeler.Undo;

namespace Zenranix.Modeler.DomainModels
{
	public class EntityView : DomainView<IEntity>, IDomainBoxView, IDomainView, ICopyable, IDeletable, IDragDropTarget, IContextMenu, ICustomPropertiesProvider, ICanSelectImage, IUndoManagerProvider, IIdentifiableView
	{
		// Fixed dimensions:
		private const int PADDING_X = 5;
		private const int PADDING_Y = 5;
		private const int TEXT_PADDING = 2;
		private const int BORDER_WIDTH = 10;
		private const int ASSOCIATION_DRAG_RECT_WIDTH = 8;
		private const int ENTITY_WIDTH = 150;
		
		// Cache:
		private static readonly Font generalizationFont;
		private static readonly Font font;
		private static readonly int lineHeight;
		private static readonly Image eventIcon = Resources.event_small;
		private static readonly Brush textBrush = new SolidBrush(Color.Black);
		private static readonly StringFormat textFormat;
		
		// Context menu stuff
		private static readonly Image microflowIcon = Resources.microflow;
		private static readonly Image eventsIcon = Resources.events2;
		private static readonly Image metaObjectIcon = Resources.entity;
		private static readonly Image validationRuleIcon = Resources.check;
		private static readonly Image moduleIcon = Resources.module;
		private static readonly Image attributeIcon = Resources.attribute;
		private static readonly Image associationIcon = Resources.association;

		/// <summary>
		/// Runs once for all instances, so every entity box shares these fonts and this text
		/// format. lineHeight is the Verdana 8 height cut to an int, and it drives all vertical
		/// layout below.
		/// </summary>
		static EntityView()
		{
			font = DpiUtil.CreateUnscaledFont("Verdana", 8f);
			lineHeight = (int)font.GetHeight();
			generalizationFont = DpiUtil.CreateUnscaledFont("Verdana", 7f);
			textFormat = new StringFormat {Trimming = StringTrimming.EllipsisCharacter};
			textFormat.FormatFlags |= StringFormatFlags.NoWrap;
		}	

		private readonly Selection selection;
		private readonly Rectangle rectangle;
		private readonly IList<AttributeView> attributeViews;
		
		/// <summary>
		/// The rectangle and attribute rows are computed once here and never updated, so a change
		/// in location or attributes only shows in a newly built view.
		/// </summary>
		public EntityView([NotNull] IEntity entity, [NotNull] Selection selection, Point? locationOverride = null)
			: base(entity)
		{
			if (selection == null) throw new ArgumentNullException("selection");
			this.selection = selection;
			
			// Determine rectangle
			Point location = locationOverride ?? entity.Location;
			List<Attr> attributes = entity.Attributes.Cast<Attr>().ToList();
			// The box is never shorter than four lines, for example 0 to 3 attributes all give 4
			// lines. If lineHeight were 13, 3 attributes give 4 * 13 + 20 = 72 and 5 attributes
			// give 6 * 13 + 20 = 98.
			int height = Math.Max(4, 1 + attributes.Count) * lineHeight + 20;
			rectangle = new Rectangle(location.X, location.Y, ENTITY_WIDTH, height);

			// Determine attribute view locations
			attributeViews = new List<AttributeView>();
			// PaintHeader draws the separator at Y + PADDING_Y + lineHeight + PADDING_Y, so the
			// first attribute row starts one more PADDING_Y below that line.
			int y = rectangle.Y + PADDING_Y + lineHeight + PADDING_Y + PADDING_Y;
			foreach(Attr attr in attributes)
			{
				Point attributeLocation = new Point(rectangle.X, y);
				AttributeView attributeView = new AttributeView(attr, selection, attributeLocation, rectangle.Width);
				attributeViews.Add(attributeView);
				y += attributeView.Rectangle.Height;
			}
		}

		/// <summary>
		/// Only the base constructor runs: selection and attributeViews stay null and rectangle
		/// stays empty. GetCopy also resolves to this constructor, because it passes a single
		/// argument.
		/// </summary>
		private EntityView(IEntity entity)
			: base(entity)
		{
		}

		public static EntityView CreateDummyView(IEntity entity)
		{
			return new EntityView(entity);
		}

		public Rectangle Rectangle { get { return rectangle; } }

		public IDocumentObject Context { get { return Element; } }

		/// <summary>
		/// The persistable flag picks the colour, and PaintRectangle and PaintHeader pass it on for
		/// both the outline and the separator line.
		/// </summary>
		private Color BorderColor
		{
			get
			{
				if (Element.Persistable)
				{
					return StyleSheet.EntityPersistableBackgroundColor;
				}
				else
				{
					return StyleSheet.EntityNonPersistableBackgroundColor;
				}
			}
		}

		public ImageIdentifier ImageId
		{
			get { return Element.ImageId; }
			// The assignment goes through PropDo under the name "image" instead of writing
			// Element.ImageId directly.
			set { this.PropDo("image", delegate { Element.ImageId = value; }); }
		}
		
		#region Editable implementation
		public void Move(Size vector)
		{
			// Only the model location moves. This view's rectangle keeps its old position.
			Element.Location += vector;
		}
		#endregion

		public void Paint(Graphics g)
		{
			// The label is drawn first and sits above the box, so later drawing never paints over
			// it.
			PaintGeneralization(g);

			PaintRectangle(g);
			PaintHeader(g);
			foreach(AttributeView attributeView in attributeViews)
			{
				attributeView.Paint(g);
			}
		}

		private void PaintGeneralization(Graphics g)
		{
			EntityIdentifier id = Element.GeneralizationBase.GeneralizationId;
			if (id == null)
			{
				return;
			}
			// The label box is the measured text plus 2 px on every side, set flush with the box's
			// right edge and lifted above its top by the style sheet spacing.
			SizeF size = g.MeasureString(id.ToString(), generalizationFont);
			Rectangle rect = new Rectangle(0, 0, (int)size.Width + 4, (int)size.Height + 4);
			rect.X = Rectangle.X + ENTITY_WIDTH - rect.Width;
			rect.Y = Rectangle.Y - rect.Height - StyleSheet.metaObjectDeriveLabelSpacing;
			g.FillRectangle(StyleSheet.metaObjectDeriveLabelBackgroundBrush, rect);
			g.DrawString(id.ToString(), generalizationFont, StyleSheet.metaObjectDeriveLabelTextBrush, rect.X + 2, rect.Y + 2);
		}

		private void PaintRectangle(Graphics graphics)
		{
			using (GraphicsPath path = CreatePath(rectangle))
			{
				// The selection state goes to the drawing helper, so a selected entity is drawn
				// differently from an unselected one.
				graphics.DrawAndFillPath(path, BorderColor, selection.Contains(this));
			}
		}

		private void PaintHeader(Graphics graphics)
		{
			int headerWidth = Rectangle.Width - BORDER_WIDTH;
			int headerX = Rectangle.X + PADDING_X; 
			int headerY = Rectangle.Y;

			// When event handlers exist, the event icon takes the left end of the header, and the
			// name shifts right by the icon width plus 5 px.
			if (Element.EventHandlers.Count > 0)
			{
				Point iconPoint = new Point(Rectangle.X + PADDING_X, headerY + lineHeight - eventIcon.Height / 2);
				graphics.DrawImage(eventIcon, new Rectangle(iconPoint, eventIcon.Size));
				headerX += eventIcon.Width + 5;
				headerWidth -= eventIcon.Width + 5;
			}

			// The entity image is optional. If it resolves, it sits at the right end of the header
			// and narrows the name area again.
			Image image = ImageId.Resolve(Element).Apply(mxImage => mxImage.Image, null);
			if(image != null)
			{
				Point iconPoint = new Point(Rectangle.X + Rectangle.Width - PADDING_X - image.Width, headerY + lineHeight - image.Height / 2);
				graphics.DrawImage(image, new Rectangle(iconPoint, image.Size));
				headerWidth -= (image.Width + 5);
			}

			headerY += PADDING_Y;

			// NoWrap and ellipsis trimming in textFormat keep a long name on one clipped line,
			// even though the rectangle is two lines tall.
			RectangleF textRect = new RectangleF(headerX, headerY, headerWidth, lineHeight * 2);
			graphics.DrawString(Element.Name, font, textBrush, textRect, textFormat);

			headerY += lineHeight;
			headerY += PADDING_Y;

			Point lineBegin = new Point(Rectangle.X, headerY);
			Point lineEnd = new Point(Rectangle.X + ENTITY_WIDTH, headerY);
			graphics.DrawLine(lineBegin, lineEnd, BorderColor, selection.Contains(this));
		}
		
		private static GraphicsPath CreatePath(Rectangle rect)
		{
			GraphicsPath path = new GraphicsPath();
			// Each corner is a 14 px arc, and the arcs join into a rounded rectangle. The last
			// line closes the left side back toward the first arc.
			path.AddArc(rect.X, rect.Y, 14, 14, 180, 90);
			path.AddArc(rect.Right - 14, rect.Y, 14, 14, 270, 90);
			path.AddArc(rect.Right - 14, rect.Bottom - 14, 14, 14, 0, 90);
			path.AddArc(rect.X, rect.Bottom - 14, 14, 14, 90, 90);
			path.AddLine(rect.X, rect.Bottom - 14, rect.X, rect.Y + 7);
			return path;
		}
		
		#region IDomainView implementation
		public IDomainView FindView(Point location)
		{
			// Points outside the box return null, so callers can try other views.
			if (!rectangle.Contains(location))
				return null;
			// Attribute rows are checked first, so a click on a row selects that attribute and not
			// the entity.
			IDomainView view = attributeViews.Select(av => av.FindView(location)).FirstOrDefault(v => v != null);
			return view ?? this;
		}

		/// <summary>
		/// This is true only in a band that runs from 10 px outside the box to 5 px inside it.
		/// Points deeper inside count as the body and not as a connection start.
		/// </summary>
		public bool ConnectionBorderContains(Point point)
		{
			Rectangle big = new Rectangle(Rectangle.X - BORDER_WIDTH, Rectangle.Y - BORDER_WIDTH, ENTITY_WIDTH + 2 * BORDER_WIDTH, Rectangle.Height + 2 * BORDER_WIDTH);
			Rectangle small = new Rectangle(Rectangle.X + PADDING_X, Rectangle.Y + PADDING_Y, ENTITY_WIDTH - 2 * PADDING_Y, Rectangle.Height - BORDER_WIDTH);
			
			return big.Contains(point) && !small.Contains(point);
		}

		
		/// <summary>
		/// The result is a percentage position, with each axis always between 0 and 100. A point
		/// within BORDER_WIDTH of an edge snaps to that edge. For X = 100 and width 150, x = 105
		/// becomes 0 and x = 175 becomes (75 * 100) / 150 = 50. Points outside the box also snap,
		/// because they are past an edge threshold.
		/// </summary>
		internal Point CalculateConnection(Point point)
		{
			int width = Rectangle.Width;
			int height = Rectangle.Height;
			int offX = Rectangle.X;
			int offY = Rectangle.Y;
			int x = point.X;
			int y = point.Y;
			var connection = new Point { X = x, Y = y };
			if (x < offX + BORDER_WIDTH)
			{
				connection.X = offX;
			}
			if (x > offX + width - BORDER_WIDTH)
			{
				connection.X = offX + width;
			}
			if (y < offY + BORDER_WIDTH)
			{
				connection.Y = offY;
			}
			if (y > offY + height - BORDER_WIDTH)
			{
				connection.Y = offY + height;
			}

			// Integer division truncates. For Y = 200 and height 72, y = 260 is not past 262, so
			// it gives 60 * 100 / 72 = 83.
			connection.X = (connection.X - offX) * 100 / width;
			connection.Y = (connection.Y - offY) * 100 / height;
			return connection;
		}
		
		private Rectangle PointSnappedToBorder(Point point)
		{
			Point connection = CalculateConnection(point);
			return PercentagesToRectangle(connection);
		}

		internal void DrawConnectionPoint(Graphics graphics, Point point)
		{
			Rectangle rectangle = PointSnappedToBorder(point);
			graphics.FillEllipse(Brushes.White, rectangle);
			graphics.DrawEllipse(Pens.Blue, rectangle);
		}

		/// <summary>
		/// This reverses CalculateConnection with the current rectangle. Truncation can lose a
		/// pixel: 83 * 72 / 100 = 59, not 60.
		/// </summary>
		internal Point PercentagesToPoint(Point percentages)
		{
			return new Point
			{
				X = Rectangle.X + percentages.X * Rectangle.Width / 100,
				Y = Rectangle.Y + percentages.Y * Rectangle.Height / 100
			};
		}
		
		/// <summary>
		/// The result is the 8 px square handle centred on the point for the given percentages.
		/// </summary>
		internal Rectangle PercentagesToRectangle(Point connection)
		{
			Point point = PercentagesToPoint(connection);
			return new Rectangle
			{
				X = point.X - ASSOCIATION_DRAG_RECT_WIDTH / 2,
				Y = point.Y - ASSOCIATION_DRAG_RECT_WIDTH / 2,
				Width = ASSOCIATION_DRAG_RECT_WIDTH,
				Height = ASSOCIATION_DRAG_RECT_WIDTH
			};
		}

		public void CollectViews(IList<IDomainView> views)
		{
			// The entity is listed ahead of its attribute rows, the reverse of the order FindView
			// checks them.
			views.Add(this);
			foreach(AttributeView attributeView in attributeViews)
			{
				attributeView.CollectViews(views);
			}

		}

		#endregion

		#region IDeletable implementation
		public bool CanBeDeleted()
		{
			return true;
		}
		public void Delete()
		{
			Element.Container.DeleteEntity(Element);
		}
		#endregion

		#region ICopyable implementation
		public ICopyable GetCopy()
		{
			return new EntityView(Replicator.MakeCopy(Element, Element.Container, typeof (DomainModel)));
		}
		#endregion
		
		#region IDragDropTarget implementation
		public Result Accepts(object obj)
		{
			// Only attribute views are accepted, and Drop's cast depends on this check having
			// passed.
			return Result.Conditional(obj is AttributeView, "Entities only accept attributes.");
		}

		public void Drop(object obj, Point location)
		{
			Attr attribute = ((AttributeView)obj).Element;
			// The attribute is re-homed before renaming, and its name is made unique within this
			// entity so it cannot clash with existing attributes.
			attribute.Container = Element;
			attribute.Name = Element.UniqueAttributeName(attribute.Name, false);
			Element.AddAttribute(attribute, -1);
		}
		#endregion

		#region IContextMenu implementation
		public List<ToolStripItem> GetExtraContextMenuItems(TabbedEditorControl editor, Point location)
		{
			List<ToolStripItem> items = new List<ToolStripItem>();
			// The go-to item is always present. The editing items appear only when the domain
			// model is editable.
			items.Add(GetGoToGeneralizationItem());

			if (Element.Container.Editable)
			{
				items.Add(GetSelectGeneralizationItem());
				items.Add(new ToolStripSeparator());
				items.Add(GetGotoEventMenuItem());
				items.Add(new ToolStripSeparator());
				items.Add(GetAddMenuItem());
				items.Add(GetMoveEntityItem());
			}

			ToolStripMenuItem selectAssociationItem = GetSelectAssociationItem(editor);
			// The association submenu is left out when it would be empty.
			if (selectAssociationItem.DropDownItems.Count > 0)
			{
				items.Add(selectAssociationItem);
			}

			return items;
		}

		private ToolStripMenuItem GetSelectAssociationItem(TabbedEditorControl editor)
		{
			// The editor must be a DomainModelEditor, or the cast throws.
			DomainModelEditor domainEditor = (DomainModelEditor)editor;
			DomainModelView domainView = domainEditor.View;
			ToolStripMenuItem container = new ToolStripMenuItem("Select association");

			// The list holds only this entity's own associations and aggregations, in both
			// directions, and leaves out inherited ones.
			IEnumerable<AbstractAssociation> associations = Element.GetAssociations(includeInheritedAssociations: false, direction: AssociationDirection.Both, type: (AssociationType.Association | AssociationType.Aggregation));
			foreach (AbstractAssociation association in associations.Cast<AbstractAssociation>())
			{
				AbstractAssociation myAssociation = association;

				Identifier<IEntity> otherSide = myAssociation.OtherSideIdentifier(Element);
				// The target view is looked up when the menu is built, and the click selects that
				// same view object.
				IDomainView view = domainView.FindView(myAssociation);
				ToolStripMenuItem item = new ToolStripMenuItem(
					string.Format("{0} ({1})", myAssociation.Name, otherSide),
					null,
					(sender, e) => editor.Selection.Set(view));
				
				container.DropDownItems.Add(item);
			}

			return container;
		}

		private ToolStripMenuItem GetMoveEntityItem()
		{
			var moveMenuItem = new ToolStripMenuItem("Move to");
			// CanMoveEntity and CanMoveEntityTo fill this through ref with the text shown as the
			// tooltip of a disabled item.
			string reason = "";

			IProject project = Element.GetProject();
			if (!new EntityMover(project).CanMoveEntity(Element, ref reason))
			{
				moveMenuItem.Enabled = false;
				moveMenuItem.ToolTipText = reason;
			}
			else
			{
				foreach (IModule module in project.GetModules(ModuleCategory.User))
				{
					// The module that already holds this entity's domain model is skipped, so only
					// other user modules are offered.
					if (module != Element.Container.Container)
					{
						// Each click handler captures its own module variable, so every item moves
						// the entity to its own module.
						IModule moduleCopy = module;
						var item = new ToolStripMenuItem(module.Name, moduleIcon);
						if (!EntityMover.CanMoveEntityTo(Element, module, ref reason))
						{
							item.Enabled = false;
							item.ToolTipText = reason;
						}
						else
						{
							item.Click += (s, e) => MoveTo(moduleCopy);
						}

						moveMenuItem.DropDownItems.Add(item);
					}
				}
			}

			return moveMenuItem;
		}

		private void MoveTo(IModule destination)
		{
			IDomainModel source = Element.Container;
			if (!Dialogs.AskWarning("Moving an entity cannot be undone and both domain models will lose their undo/redo history. Proceed?"))
			{
				return;
			}

			// Both models are saved before the move, because the user is told the move cannot be
			// undone.
			ModelerGui.Instance.Save(source);
			ModelerGui.Instance.Save(destination.DomainModel);

			// Disable undo for both models
			bool undoEnabledSource = source.GetUndoManager().Enabled;
			bool undoEnabledDestination = destination.DomainModel.GetUndoManager().Enabled;

			source.GetUndoManager().Enabled = false;
			destination.DomainModel.GetUndoManager().Enabled = false;

			// This call works out the renames the move needs. RenameWithoutUndo then applies them
			// and runs the actual move-and-save callback.
			var renames = EntityMover.MoveEntity(Element, destination, false);

			var renamer = new Renamer(Element.GetProject(), null);
			renamer.RenameWithoutUndo(renames, () => EntityMover.MoveEntityAndSave(Element, destination), null, true);

			// Re enable undo manager
			source.GetUndoManager().Enabled = undoEnabledSource;
			destination.DomainModel.GetUndoManager().Enabled = undoEnabledDestination;
		}

		private ToolStripMenuItem GetAddMenuItem()
		{
			ToolStripMenuItem item = new ToolStripMenuItem("Add");
			
			// The attribute is created with a unique default name inside a Do scope, and it is
			// added only if the edit dialog confirms it.
			item.DropDownItems.Add("Attribute", attributeIcon, (s, e) => Element.Do("add attribute", () =>
            {
                var attribute = new Attr(Element, Element.UniqueAttributeName("Attribute", false), null);
                if (AttributeView.Edit(attribute, isNew: true))
                {
                    Element.AddAttribute(attribute, -1);
                }
            }));

            item.DropDownItems.Add("Association", associationIcon, (s, e) =>
            {
                // The entity selector is limited to this entity's module. Nothing is added if the
                // selector returns no value.
                var element = CommonSelectors.SelectEntity(Element.GetModule(), null, false);
                if (element.HasValue)
                {
                    Element.AddAssociation(element.Value, false);
                }
            });
			
			// Validation rules
			item.DropDownItems.Add("Validation rule", validationRuleIcon, (s, e) =>
			{
				// The rule is built before the dialog opens and is added to ValidationRules only
				// when the dialog returns OK.
				var rule = new ValidationRule(Element);
				Element.Do("add validation rule", () =>
				{
					using (var dialog = new ValidationRuleEditor(rule))
					{
						if (dialog.ShowDialog() == DialogResult.OK)
						{
							Element.ValidationRules.Add(rule);
						}
					}
				});
			});

			return item;
		}

		private ToolStripMenuItem GetGotoEventMenuItem()
		{
			List<ToolStripItem> items = new List<ToolStripItem>();

			// Handlers without a microflow get no item. If no items remain, the menu entry is
			// disabled instead of hidden.
			foreach (EventHandler ev in Element.EventHandlers)
			{
				IMicroflow microflow = ev.Microflow;
				if (microflow != null)
				{
					// The label combines the moment, the lower-cased event name and the microflow
					// identifier, for example "<moment> <event> microflow (<id>)".
					string description = string.Format("{0} {1} microflow ({2})", ev.Moment, ev.Event.ToString().ToLowerInvariant(), microflow.Identifier);
					items.Add(new ToolStripMenuItem(description, microflowIcon, (s, ev2) => microflow.Edit()));
				}
			}

			ToolStripMenuItem menuItem = new ToolStripMenuItem("Go to event microflow", eventsIcon);
			menuItem.Enabled = items.Count > 0;
			menuItem.DropDownItems.AddRange(items.ToArray());
			return menuItem;
		}

		private ToolStripMenuItem GetSelectGeneralizationItem()
		{
			return new ToolStripMenuItem("Select generalization...", metaObjectIcon, (s, ev) =>
			{
				IEntity generalization = Element.GeneralizationBase.Generalization;
				var result = CommonSelectors.SelectGeneralization(Element.GetModule(), generalization);
				if (result.HasValue)
				{
					// The new generalization is set through PropDo under the name
					// "generalization".
					Element.PropDo("generalization", () => Element.SetGeneralization(result.Value));
				}
			});
		}

		private ToolStripMenuItem GetGoToGeneralizationItem()
		{
			GeneralizationBase generalizationBase = Element.GeneralizationBase;
            // The identifier is added to the label when one is set. The item is enabled only when
            // the generalization resolves to an entity, and a click resolves the identifier again
            // before opening that entity's container.
            return new ToolStripMenuItem(string.Format("Go to generalization{0}", generalizationBase.GeneralizationId == null ? "" : " (" + generalizationBase.GeneralizationId + ")"), null, (s, e) =>
			{
				IEntity generalization = generalizationBase.GeneralizationId.Resolve(Element);
				generalization.Container.Edit(generalization);
			}) { Enabled = (generalizationBase.Generalization != null) };
		}


		#endregion

		// Custom properties
		public ICustomTypeDescriptor GetCustomProperties()
		{
			// The property grid is built from a new EntityForm for this entity, which Edit also
			// uses.
			return PropertiesControl.GetCustomTypeDescriptor(new EntityForm(Element, null), Element);
		}

		public UndoManager GetUndoManager()
		{
			return Element.GetUndoManager();
		}

		public IIdentifiable GetIdentifiable()
		{
			return Element;
		}
		
		public override void Edit()
		{
			// The form runs as a dialog inside a transaction named "edit entity" on the entity.
			new EntityForm(Element, null).ShowDialogInTransaction(Element, "edit entity");
		}
	}
}
