/*
 * Paints a schema mapping diagram onto a GDI+ Graphics. On the left it draws an optional parameter
 * symbol and parameter entity. For each visible object mapping group it draws the entity box, the
 * schema object box, an arrow between them, and association lines and labels to an ancestor group.
 * In export mappings it also draws the microflow or parameter link. Layout rectangles and heights
 * come from the MappingViewCalculator's view groups, and the canvas selection is read on every
 * paint. Selection flags are written back onto the views, and DrawSchemaMapping paints in two
 * passes so that all connector lines lie beneath the boxes, icons and labels.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Controls;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.DIContainer;

namespace Zenranix.Modeler.Integration.View
{
	/// <summary>
	/// Keeps no per-paint state of its own: geometry lives on the calculator's view groups, and the
	/// static brushes, pens, icons and fonts are shared by every instance.
	/// </summary>
	public class MappingDrawer
	{
		private readonly IIconManager iconManager;
		private readonly MappingCanvas mappingCanvas;
		private readonly MappingViewCalculator mappingViewCalculator;
		private readonly IMappingDocument mappingDocument;
		/// <summary>
		/// Read once at construction, so a later change to the document's IsImport is not seen;
		/// export-only code below casts the document to IExportMapping when this is false.
		/// </summary>
		private readonly bool isImport;

		/// <summary>
		/// Arrow geometry: the arrow starts 64 px right of the entity box and spans 132 px.
		/// INDENT_X is also the height of the white patch behind the arrow caption and the length
		/// of the vertical stub in microflow and parameter links.
		/// </summary>
		private const int ARROW_WIDTH = 132; // px
		private const int ARROW_PADDING_X = 64; // px
		private const int INDENT_X = 40; // px
		private const int TEXT_PADDING = 2; // px
		private static readonly Brush entityDeriveLabelBackgroundBrush = new SolidBrush(Color.FromArgb(24, 140, 215));
		private static readonly Brush entityDeriveLabelTextBrush = new SolidBrush(Color.White);
		private static readonly Pen borderPen = new Pen(Brushes.Black);
		/// <summary>
		/// Its dash style is set in the constructor, not here; because the pen is static, that
		/// setting applies to every drawer.
		/// </summary>
		private static readonly Pen dashedPen = new Pen(Brushes.Gray);
		private static readonly Image createIcon = Icons.EntityCreateChange_Unscaled;
		private static readonly Image findIcon = Icons.Key_Unscaled;
		private static readonly Image microflowIcon = Icons.Microflow_Unscaled;
		private static readonly Image collapseIcon = Icons.Collapse_Unscaled;
		private static readonly Image expandIcon = Icons.Expand_Unscaled;
		private static readonly Font smallFont = StyleSheet.SmallUnscaledFont;
		private static readonly Font evenSmallerFont = StyleSheet.ExtraSmallUnscaledFont;

		/// <summary>
		/// Searched again on each access; it is null when no group is flagged IsImportParameter.
		/// </summary>
		private MappingViewGroup ParameterViewGroup
		{
			get { return mappingViewCalculator.MappingViewGroups.FirstOrDefault(v => v.IsImportParameter); }
		}

		public MappingDrawer(MappingCanvas mappingCanvas, MappingViewCalculator mappingViewCalculator, IMappingDocument mappingDocument)
		{
			iconManager = ServiceLocator.Resolve<IIconManager>();
			this.mappingCanvas = mappingCanvas;
			this.mappingViewCalculator = mappingViewCalculator;
			this.mappingDocument = mappingDocument;
			isImport = mappingDocument.IsImport;
			dashedPen.DashStyle = DashStyle.Dash;
		}

		/// <summary>
		/// Call order matters: DrawParameterSymbol pins the parameter group's EntityRect before
		/// DrawParameterEntity paints into it.
		/// </summary>
		public void DrawSchemaMapping(Graphics graphics)
		{
			graphics.SmoothingMode = SmoothingMode.AntiAlias;

			DrawParameterSymbol(graphics);

			DrawParameterEntity(graphics);

			// Only ObjectMappingViewGroup instances that are Visible take part in the two passes
			// below.
			var viewGroups = mappingViewCalculator.MappingViewGroups.OfType<ObjectMappingViewGroup>().ToList();
			List<ObjectMappingViewGroup> visible = viewGroups.Where(v => v.Visible).ToList();

			// First pass: connector lines for every group, so that no later line crosses a box.
			foreach (ObjectMappingViewGroup mappingViewGroup in visible)
			{
				DrawAssociation(graphics, mappingViewGroup);
				DrawMicroflowForExport(graphics, mappingViewGroup);
				DrawSchemaConnections(graphics, mappingViewGroup);
			}

			// Second pass: icons, boxes and labels over the lines. DrawArrow and
			// DrawAssociationName first fill white patches to hide the lines under their captions.
			foreach (ObjectMappingViewGroup mappingViewGroup in visible)
			{
				DrawCollapseIcon(graphics, mappingViewGroup);
				DrawEntityObject(graphics, mappingViewGroup);
				DrawAssociationName(graphics, mappingViewGroup);
				DrawArrow(graphics, mappingViewGroup);
				DrawSchemaObject(graphics, mappingViewGroup);
			}
		}

		private void DrawParameterSymbol(Graphics graphics)
		{
			// Only the first parameter data type decides whether the symbol appears. When it is
			// Unknown, nothing is drawn and the parameter group's EntityRect keeps its earlier
			// value.
			DataType dataType = mappingDocument.ParameterDataTypes.FirstOrDefault();
			if (dataType == DataType.Unknown)
			{
				return;
			}

			// Fixed 30x30 box at y 60. The middle point (15,75) is its centre and is used both for
			// the icon's point and for centring the captions.
			var parameterSymbolRectangle = new Rectangle(0, 60, 30, 30);
			var parameterSymbolMiddlePoint = new Point(15, 75);

			MappingViewGroup parameterViewGroup = ParameterViewGroup;
			if (parameterViewGroup != null)
			{
				// Pins the parameter group to the symbol, so DrawParameterEntity and anything else
				// reading this group's EntityRect use this box.
				parameterViewGroup.EntityRect = parameterSymbolRectangle;
			}
			
			bool isSelected = mappingCanvas.selection.Contains(parameterViewGroup);
			DrawParameterIcon(graphics, parameterSymbolRectangle, parameterSymbolMiddlePoint, isSelected);
		
			// Each line from ToMultilineString is cut to 17 characters with dots before it is
			// drawn.
			var parameterDataTypes = mappingDocument.ParameterDataTypes.ToMultilineString(false).Select(d => d.ShortenWithDots(17));
			int currentHeight = parameterSymbolRectangle.Bottom + 5;
			foreach (string parameterDataType in parameterDataTypes)
			{
				Size textSize = graphics.MeasureString(parameterDataType, smallFont).ToSize();
				// Centres each line under the symbol. For example, a 40 px wide text gives x = 15
				// - 20 = -5. The first line starts at y 95 (60 + 30 + 5), and each later line
				// moves down by the measured height of the one before.
				var p = new Point(parameterSymbolMiddlePoint.X - textSize.Width/2, currentHeight);
				currentHeight += textSize.Height;
				graphics.DrawString(parameterDataType, smallFont, Brushes.Black, p);
			}
		}

		/// <summary>
		/// Builds a five-point outline from rect and middle. With rect (0,60,30,30) and middle
		/// (15,75) the points are (0,60), (15,60), (30,75), (15,90) and (0,90): a flat left side
		/// with a point at the right middle. Selection switches the outline width from 1 to 2 and
		/// passes true as the last argument.
		/// </summary>
		private static void DrawParameterIcon(Graphics graphics, Rectangle rect, Point middle, bool isSelected = false)
		{
			var path = new GraphicsPath();
			path.AddLine(rect.Location, new Point(middle.X, rect.Top));
			path.AddLine(new Point(middle.X, rect.Top), new Point(rect.Right, middle.Y));
			path.AddLine(new Point(rect.Right, middle.Y), new Point(middle.X, rect.Bottom));
			path.AddLine(new Point(middle.X, rect.Bottom), new Point(rect.Left, rect.Bottom));
			path.AddLine(new Point(rect.Left, rect.Bottom), rect.Location);
			if (isSelected)
			{
				GraphicsUtil.DrawAndFillPath(graphics, path, Color.FromArgb(251, 205, 148), // orange
					Color.FromArgb(254, 251, 217), 2, true); // beige
			}
			else
			{
				GraphicsUtil.DrawAndFillPath(graphics, path, Color.FromArgb(251, 205, 148), // orange
					Color.FromArgb(254, 251, 217), 1, false); // beige
			}
		}

		/// <summary>
		/// Three outcomes. With no parameter group, nothing is drawn. With no entity view and no
		/// parameter, a dashed placeholder prompt is drawn. With an entity view, the entity is
		/// drawn. With no view but HasParameter set, nothing is drawn.
		/// </summary>
		private void DrawParameterEntity(Graphics graphics)
		{
			MappingViewGroup mappingViewGroup = ParameterViewGroup;
			if (mappingViewGroup == null)
			{
				return;
			}
			if (mappingViewGroup.EntityView == null && !mappingViewGroup.HasParameter)
			{
				graphics.FillRectangle(Brushes.White, mappingViewGroup.EntityRect);
				graphics.DrawRectangle(dashedPen, mappingViewGroup.EntityRect);
				var format = new StringFormat();
				format.Alignment = StringAlignment.Center;
				format.LineAlignment = StringAlignment.Center;
				string text = "Click or drag a parameter entity here";
				text += Environment.NewLine + "(optional)";
				graphics.DrawString(text, evenSmallerFont, StyleSheet.SubtleBrush,
					mappingViewGroup.EntityRect, format);
			}
			else if (mappingViewGroup.EntityView != null)
			{
				Selection selection = mappingCanvas.selection;
				// Directly selected when the selection contains the view's object.
				mappingViewGroup.EntityView.IsSelected = selection != null && selection.Contains(mappingViewGroup.EntityView.Object);
								
				// Also highlighted when the single selected object is a Custom-handled
				// ObjectHandling whose microflow takes any parameter mapped from a parameter path,
				// so selecting that handling lights up the parameter entity it uses.
				if (!mappingViewGroup.EntityView.IsSelected && selection != null)
				{
					var handling = selection.GetSingle() as ObjectHandling;
					if (handling != null)
					{
						IObjectMappingElement mapping = handling.objectMappingElement;
						if (mapping.ObjectHandling == ObjectHandlingEnum.Custom)
						{
							if (mapping.MappingMicroflowCall.ParameterMappings.Any(mapping1 => mapping1.ValueElementPath.IsParameterPath))
							{
								mappingViewGroup.EntityView.IsSelected = true;
							}
						}
					}
				}
				
				DrawEntity(graphics, mappingViewGroup.EntityView, mappingDocument.ParameterEntity);
			}
		}

		/// <summary>
		/// Only collapsable groups get an icon; its position comes from CollapseIconRect, laid out
		/// by the calculator.
		/// </summary>
		private void DrawCollapseIcon(Graphics graphics, MappingViewGroup mappingViewGroup)
		{
			if (!mappingViewGroup.Collapsable)
			{
				return;
			}

			Point iconLocation = mappingViewGroup.CollapseIconRect.Location;

			if (mappingViewGroup.Collapsed)
			{
				// A collapsed group shows a 20 px stub below its schema object and, if it has an
				// entity, a 15 px stub below the entity box.
				graphics.DrawLine(borderPen, mappingViewGroup.SchemaObjectRect.X + 10, mappingViewGroup.SchemaObjectRect.Bottom,
					mappingViewGroup.SchemaObjectRect.X + 10, mappingViewGroup.SchemaObjectRect.Bottom + 20);
				if (mappingViewGroup.Entity != null)
				{
					graphics.DrawLine(borderPen, mappingViewGroup.EntityRect.X + 10, mappingViewGroup.EntityRect.Bottom,
						mappingViewGroup.EntityRect.X + 10, mappingViewGroup.EntityRect.Bottom + 15);
				}
				// The ellipsis sits at the end of the entity stub, shifted 5 px left so that it is
				// roughly centred on the stub at EntityRect.X + 10.
				graphics.DrawString("...", smallFont, StyleSheet.NormalTextBrush, mappingViewGroup.EntityRect.X + 10 - 5, mappingViewGroup.EntityRect.Bottom + 15);
				graphics.DrawImage(expandIcon, iconLocation);
			}
			else
			{
				graphics.DrawImage(collapseIcon, iconLocation);
			}
		}

		/// <summary>
		/// The schema box is selected when the selected object is this group's mapping element
		/// itself. Comparing through object uses reference equality.
		/// </summary>
		private void DrawSchemaObject(Graphics graphics, ObjectMappingViewGroup mappingViewGroup)
		{
			IObjectMappingElement mappingObject = mappingViewGroup.ObjectMappingElement;
			object selectedObject = mappingCanvas.selection.GetSingle();
			if (mappingViewGroup.SchemaObjectView != null)
			{
				mappingViewGroup.SchemaObjectView.IsSelected = selectedObject == mappingViewGroup.ObjectMappingElement;
				if (mappingViewGroup.SchemaObjectView.Groups.Any())
				{
					// Only the items of the first group are checked.
					foreach (ObjectItem item in mappingViewGroup.SchemaObjectView.Groups[0].Items)
					{
						item.IsSelected = selectedObject == item.Item;
						
						// An unselected item is still highlighted when the selected ObjectHandling
						// wraps this same mapping, the handling is Custom, and a microflow
						// parameter is mapped from the item's path. The paths are compared by
						// their FullPath strings.
						if (!item.IsSelected && mappingObject.ObjectHandling == ObjectHandlingEnum.Custom)
						{
							var handling = selectedObject as ObjectHandling;
							if (handling != null)
							{
								if (handling.objectMappingElement == mappingObject)
								{
									IList<IMappingMicroflowParameter> parameterMappings = mappingObject.MappingMicroflowCall.ParameterMappings;
									var valueMappingElement = item.Item as IValueMappingElement;
									if (valueMappingElement != null && parameterMappings.Any(mapping => mapping.ValueElementPath.FullPath == valueMappingElement.Path.FullPath))
									{
                                        item.IsSelected = true;
                                    }
								}
							}
						}
					}
				}

				ObjectPainter.DrawObject(graphics, mappingViewGroup.SchemaObjectView);
			}
		}

		/// <summary>
		/// Draws dashed schema-side links. A child links to its parent's schema box, and the root
		/// of an export mapping with a named parameter links to a "(body)" marker. The start point
		/// is 12 px below the schema object's top-left and carries its DisplayOccurrence.
		/// </summary>
		private void DrawSchemaConnections(Graphics graphics, ObjectMappingViewGroup mappingViewGroup)
		{
			MappingViewGroup superGroup = mappingViewGroup.Parent;
			IObjectMappingElement mapping = mappingViewGroup.ObjectMappingElement;
			if (mappingViewGroup.SchemaObjectView != null)
			{
				int schemaObjectX = mappingViewGroup.SchemaObjectView.Location.X;
				int schemaObjectY = mappingViewGroup.SchemaObjectView.Location.Y;

				// Skipped when the parent has no schema box (height 0).
				if (superGroup != null && superGroup.SchemaObjectHeight > 0)
				{
					int superGroupSchemaObjectX = schemaObjectX - 30;

					// Both branches reduce to EntityRect.Y + SchemaObjectHeight. For example, with
					// schema 80 and entity 120: 120 - 40 = 80. With schema 120 and entity 80 the
					// max is already 120. The end is therefore the bottom of the parent's schema
					// box, 30 px left of the child.
					int maxSuperGroupObjectHeight = Math.Max(superGroup.SchemaObjectHeight, superGroup.EntityHeight);
					int superGroupSchemaObjectY = superGroup.EntityRect.Y + maxSuperGroupObjectHeight;
					if (superGroup.EntityHeight > superGroup.SchemaObjectHeight)
					{
						superGroupSchemaObjectY -= superGroup.EntityHeight - superGroup.SchemaObjectHeight;
					}

					var startConnection = new ConnectionEndpoint(new Point(schemaObjectX, schemaObjectY + 12), ConnectionEndpointType.None, mapping.DisplayOccurrence);
					ConnectionEndpointType endType = ConnectionEndpointType.None;
					var superGroupCast = superGroup as ObjectMappingViewGroup;
					// A choice or inheritance parent gets a diamond at its end of the link.
					if (superGroupCast?.ObjectMappingElement != null && superGroupCast.ObjectMappingElement.IsChoiceOrInheritanceType)
					{
						endType = ConnectionEndpointType.Diamond;
					}
					
					var endConnection = new ConnectionEndpoint(new Point(superGroupSchemaObjectX, superGroupSchemaObjectY), endType, "");
					DrawConnection(graphics, dashedPen, startConnection, endConnection, false);
				}

				// The IExportMapping cast is only reached when isImport is false. The "(body)"
				// diamond sits 34 px left of and 48 px above the root's schema object.
				if (superGroup == null && !isImport && !string.IsNullOrEmpty(((IExportMapping)mappingDocument).ParameterName))
				{
					int superGroupSchemaObjectX = schemaObjectX - 30;

					var startConnection = new ConnectionEndpoint(new Point(schemaObjectX, schemaObjectY + 12), ConnectionEndpointType.None, mapping.DisplayOccurrence);
					var endConnection = new ConnectionEndpoint(new Point(superGroupSchemaObjectX - 4, schemaObjectY - 48), ConnectionEndpointType.Diamond, "(body)");

					DrawConnection(graphics, dashedPen, startConnection, endConnection, false);
				}
			}
		}

		private void DrawArrow(Graphics graphics, ObjectMappingViewGroup mappingViewGroup)
		{
			IObjectMappingElement mappingObject = mappingViewGroup.ObjectMappingElement;
			// Example: EntityRect.Right 200 gives an arrow from x 264 to 396. With heights 100 and
			// 60, midY is EntityRect.Y + 30, half the smaller of the two boxes.
			int startX = mappingViewGroup.EntityRect.Right + ARROW_PADDING_X;
			int endX = startX + ARROW_WIDTH;
			int midY = mappingViewGroup.EntityRect.Y + (Math.Min(mappingViewGroup.SchemaObjectHeight, mappingViewGroup.EntityHeight) / 2);

			// Choice or inheritance groups get no arrow and no handling caption.
			if (mappingObject.IsChoiceOrInheritanceType)
			{
				return;
			}

			// Clears a 132 x 40 band starting 30 px above the arrow line, so that no connector
			// shows through the caption.
			graphics.FillRectangle(Brushes.White,
				startX, midY - 30, ARROW_WIDTH, INDENT_X);

			if (isImport)
			{
				if (mappingObject.Entity != null)
				{
					Image img;
					string caption;
					// The caption depends on the handling. Create shows the create icon and Find
					// shows the key icon. Any other handling shows the microflow icon with the
					// microflow name cut to 14 characters, or a placeholder when no microflow id
					// is set.
					if (mappingObject.ObjectHandling == ObjectHandlingEnum.Create)
					{
						img = createIcon;
						caption = "create new object";
					}
					else if (mappingObject.ObjectHandling == ObjectHandlingEnum.Find)
					{
						img = findIcon;
						caption = "find by key";
					}
					else
					{
						img =  microflowIcon;
						caption = mappingObject.MappingMicroflowCall?.MicroflowId != null ? mappingObject.MappingMicroflowCall.MicroflowId.Name.ShortenWithDots(14) : "(no microflow selected)";
					}
					Eto.Drawing.Point location = new Eto.Drawing.Point(startX + 10, midY - 20);
					// A fresh ObjectHandling wraps the mapping for each paint. Its ObjectView, 10
					// px into the arrow band, is added to the calculator's ViewCollection, and the
					// view's selection state picks the caption brush.
					var handling = new ObjectHandling(mappingObject);
					var view = new ObjectView(handling, "NAME", 100, Color.LightGray,
						ColorUtil.Lerp(Color.LightGray, Color.White, 0.4f)) { IsSelected = mappingCanvas.selection != null && mappingCanvas.selection.Contains(handling), Location = location };
					mappingViewCalculator.ViewCollection.Add(view);
					Brush brush = view.IsSelected ? StyleSheet.SelectionPen.Brush : Brushes.Black;
					graphics.DrawImage(img, new Point(location.X, location.Y));
					// The text is placed 2 px right of the icon, on the same top line.
					graphics.DrawString(caption, smallFont, brush, location.X + img.Width + 2, (float)midY - 20);
				}

				// The endpoints are passed in the opposite order from the export branch, so import
				// and export arrows run in opposite directions.
				ArrowPainter.DrawArrow(graphics, new Point(endX, midY), new Point(startX, midY));
			}
			else
			{
				ArrowPainter.DrawArrow(graphics, new Point(startX, midY), new Point(endX, midY));
			}
		}

		/// <summary>
		/// Three outcomes. With no EntityId, a dashed "Drag entity here" placeholder is drawn, with
		/// "(optional)" added for optional mappings. With an id whose entity does not resolve, the
		/// id is shown followed by "?". With a resolved entity, its view is drawn. With no view,
		/// nothing is drawn.
		/// </summary>
		private void DrawEntityObject(Graphics graphics, ObjectMappingViewGroup mappingViewGroup)
		{
			IObjectMappingElement mappingObject = mappingViewGroup.ObjectMappingElement;
			int entityX = mappingViewGroup.EntityRect.X;
			int entityY = mappingViewGroup.EntityRect.Y;
			if (mappingObject.EntityId == null)
			{
				graphics.FillRectangle(Brushes.White, mappingViewGroup.EntityRect);
				graphics.DrawRectangle(dashedPen, mappingViewGroup.EntityRect);
				var format = new StringFormat();
				format.Alignment = StringAlignment.Center;
				format.LineAlignment = StringAlignment.Center;
				string text = "Drag entity here";
				if (mappingObject.IsOptional)
				{
					text += Environment.NewLine + "(optional)";
				}
				graphics.DrawString(text, evenSmallerFont, StyleSheet.SubtleBrush,
					mappingViewGroup.EntityRect, format);
			}
			else {
				IEntity entity = mappingViewGroup.Entity;
				if (entity == null)
				{
					graphics.DrawString(mappingObject.EntityId + "?", smallFont, StyleSheet.NormalTextBrush, entityX, entityY);
				}
				else
				{
					Selection selection = mappingCanvas.selection;
					if (mappingViewGroup.EntityView != null)
					{
						mappingViewGroup.EntityView.IsSelected = selection != null && selection.Contains(mappingViewGroup.EntityView.Object);
						if (mappingViewGroup.EntityView.Groups.Any())
						{
							foreach (ObjectItem item in mappingViewGroup.EntityView.Groups[0].Items)
							{
								// Each attribute row of the first group is selected only when the
								// selection contains its item.
								item.IsSelected = selection != null && selection.Contains(item.Item);
							}
						}
						// An unselected entity is still highlighted when one of its import child
						// mappings has Custom handling, its ObjectHandling is selected, and its
						// microflow takes a parameter from the parent path. The first such match
						// ends the search.
						if (!mappingViewGroup.EntityView.IsSelected)
						{
							var asImport = mappingViewGroup.EntityView.Object as ImportObjectMappingElement;
							if (asImport != null)
							{
								foreach (ImportObjectMappingElement associationMapping in asImport.ObjectChildren.OfType<ImportObjectMappingElement>())
								{
									var mappingHandling = new ObjectHandling(associationMapping);
									if (associationMapping.ObjectHandling == ObjectHandlingEnum.Custom &&
										selection != null && selection.Contains(mappingHandling))
									{
										bool matchesMicroflowParameter = associationMapping.MappingMicroflowCall.ParameterMappings.Any(mapping => mapping.ValueElementPath.IsParentPath);
										if (matchesMicroflowParameter)
										{
											mappingViewGroup.EntityView.IsSelected = true;
											break;
										}
									}
								}
							}
						}

						DrawEntity(graphics, mappingViewGroup.EntityView, entity);
					}
				}
			}
		}

		/// <summary>
		/// A null entity skips the extras and only paints the view.
		/// </summary>
		private void DrawEntity(Graphics g, ObjectView view, IEntity entity)
		{
			if (entity != null)
			{
				EntityIdentifier generalization = entity.GeneralizationBase.GeneralizationId;
				if (generalization != null)
				{
					SizeF dimensions = g.MeasureString(generalization.ToString(), evenSmallerFont);
					// The label box is the measured text plus 4 px and sits 3 px above the view.
					// For example, 50x12 text gives a 54x16 box whose top is at view.Location.Y -
					// 19; the text is inset 2 px.
					var boxRect = new Rectangle(0, 0, (int)dimensions.Width + 4, (int)dimensions.Height + 4);
					boxRect.X = view.Location.X;
					boxRect.Y = view.Location.Y - boxRect.Height - 3;
					g.FillRectangle(entityDeriveLabelBackgroundBrush, boxRect);
					g.DrawString(generalization.ToString(), evenSmallerFont, entityDeriveLabelTextBrush, boxRect.X + 2, boxRect.Y + 2);
				}
				
				if (entity.ImageId != null)
				{
                    // The image is only assigned when it is non-null, so otherwise the view keeps
                    // whatever RightImage it had.
                    Image img = ((IDynamicImageProvider)entity).Image;
                    if (img != null) {
                        view.RightImage = img;
                    }
				}
			}

			ObjectPainter.DrawObject(g, view);
		}
				
		private void DrawAssociationName(Graphics graphics, ObjectMappingViewGroup mappingViewGroup)
		{
			IObjectMappingElement mapping = mappingViewGroup.ObjectMappingElement;
			MappingViewGroup superGroup = mappingViewGroup.Parent;
			// Walks up past ancestors without an entity, so the label belongs to the nearest
			// ancestor that has one.
			while (superGroup != null && superGroup.Entity == null)
			{
				superGroup = superGroup.Parent;
			}

			if (superGroup?.Entity != null && mapping.Entity != null)
			{
				var mappingGroup = superGroup as ObjectMappingViewGroup;
				// Choice or inheritance ancestors get no association label.
				if (mappingGroup?.ObjectMappingElement != null && mappingGroup.ObjectMappingElement.IsChoiceOrInheritanceType)
				{
					return;
				}

				if (mapping.Association != null)
				{
					int assX = superGroup.EntityRect.X + 10;
					string name = mapping.AssociationId.Name.ShortenWithDots(32);
					// A white patch is sized to the text: a 10-character name gives 65 + 50 = 115
					// px width, 30 px tall, starting 50 px above the child's entity box. The name
					// is cut to 32 characters first.
					graphics.FillRectangle(Brushes.White,
						assX + 5, mappingViewGroup.EntityRect.Y - 50, 65 + 5 * name.Length, 30);

					Image assocImage = iconManager.GetLegacyIcon(typeof(AbstractAssociation), IconSize.Size16);
					// The icon and the name share a baseline 38 px above the child's entity; the
					// text starts 22 px right of the icon.
					graphics.DrawImage(assocImage, assX + 8, mappingViewGroup.EntityRect.Y - 38);
					graphics.DrawString(name, smallFont, StyleSheet.NormalTextBrush,
						assX + 30, mappingViewGroup.EntityRect.Y - 38);
				}
			}
		}

		private void DrawAssociation(Graphics graphics, ObjectMappingViewGroup mappingViewGroup)
		{
			IObjectMappingElement mapping = mappingViewGroup.ObjectMappingElement;
			MappingViewGroup otherSideViewGroup = mappingViewGroup.Parent;
			// Uses the same upward walk as DrawAssociationName, so the line and its label refer to
			// the same ancestor.
			while (otherSideViewGroup != null && otherSideViewGroup.Entity == null)
			{
				otherSideViewGroup = otherSideViewGroup.Parent;
			}
			if (otherSideViewGroup?.Entity != null && mapping.Entity != null)
			{
				int endX = otherSideViewGroup.EntityRect.X + 10;
				// Reduces to EntityRect.Y + EntityHeight, the bottom of the ancestor's entity box.
				// For example, with schema 120 and entity 80: 120 - 40 = 80. The end X of
				// EntityRect.X + 10 matches the collapse stub.
				int maxObjectHeight = Math.Max(otherSideViewGroup.SchemaObjectHeight, otherSideViewGroup.EntityHeight);
				int endY = otherSideViewGroup.EntityRect.Y + maxObjectHeight;
				if (otherSideViewGroup.SchemaObjectHeight > otherSideViewGroup.EntityHeight)
				{
					endY -= otherSideViewGroup.SchemaObjectHeight - otherSideViewGroup.EntityHeight;
				}

				var superGroupObjectMappingViewGroup = otherSideViewGroup as ObjectMappingViewGroup;
                bool isChoiceOrInheritance = superGroupObjectMappingViewGroup?.ObjectMappingElement != null && superGroupObjectMappingViewGroup.ObjectMappingElement.IsChoiceOrInheritanceType;
				// Inheritance link: when the ancestor is a choice or inheritance and the mapped
				// entity is that ancestor's entity or specializes it, a plain line ends in an open
				// arrow at the ancestor.
				if (isChoiceOrInheritance && mapping.Entity.GeneralizationsIncludingSelf().Any(e => e.Identifier == otherSideViewGroup.Entity.Identifier))
				{
					var startConnection = new ConnectionEndpoint(new Point(mappingViewGroup.EntityRect.X, mappingViewGroup.EntityRect.Y + 12), ConnectionEndpointType.None, string.Empty);
					var endConnection = new ConnectionEndpoint(new Point(endX, endY), ConnectionEndpointType.OpenArrow, string.Empty);

					DrawConnection(graphics, borderPen, startConnection, endConnection, false);
				}
				if (!isChoiceOrInheritance && mapping.Association != null)
				{
					var childIdentifier = mapping.Association.ChildEntity.Identifier;
					// These checks decide the arrowheads. With the Default owner, whichever side's
					// entity (or a generalization of it) is the association's child is marked
					// handled. The arrow is drawn only at the end that alone is handled; if both
					// or neither are handled, no arrow is drawn.
					bool matchSupergroupEntity = otherSideViewGroup.Entity.GeneralizationsIncludingSelf().Any(e => e.Identifier == childIdentifier);
					bool matchElementEntity = mapping.Entity.GeneralizationsIncludingSelf().Any(e => e.Identifier == childIdentifier);
					bool handledParent = mapping.Association.Owner == AssociationOwner.Default && matchSupergroupEntity;
					bool handledChild = mapping.Association.Owner == AssociationOwner.Default && matchElementEntity;

					// When the ancestor's mapping has more than one child, both cardinalities go
					// in the start label, the end label stays empty, and the line is drawn with a
					// horizontal end.
					bool hasMultipleChoices = superGroupObjectMappingViewGroup?.ObjectMappingElement != null && superGroupObjectMappingViewGroup.ObjectMappingElement.ObjectChildren.Count > 1;

					var association = (AbstractAssociation)mapping.Association;
					string cardFrom = "";
					string cardTo = "";
					switch (association.GetMultiplicity())
					{
						case MultiplicityType.OneToOne:
							cardFrom = hasMultipleChoices ? "1  1" : "1";
							cardTo = hasMultipleChoices ? "" : "1";
							break;
						case MultiplicityType.ManyToMany:
                            cardFrom = hasMultipleChoices ? "*  *" : "*";
							cardTo = hasMultipleChoices ? "" : "*";
							break;
						case MultiplicityType.OneToMany:
							// One-to-many case. If the mapped entity is the association's child,
							// the start label is "1" and the end label is "*", or "*  1" with
							// multiple choices. Otherwise the two labels are swapped.
							// Multiplicities not listed leave both labels empty.
							if (association.ChildEntity.Identifier == mapping.Entity.Identifier)
							{
								cardFrom = hasMultipleChoices ? "*  1" : "1";
								cardTo = hasMultipleChoices ? "" : "*";
							}
							else
							{
								cardFrom = hasMultipleChoices ? "1  *" : "*";
								cardTo = hasMultipleChoices ? "" : "1";
							}
							break;
					}

					var startConnection = new ConnectionEndpoint(new Point(mappingViewGroup.EntityRect.X, mappingViewGroup.EntityRect.Y + 12), handledChild && !handledParent ? ConnectionEndpointType.OpenArrow : ConnectionEndpointType.None, cardFrom);
					var endConnection = new ConnectionEndpoint(new Point(endX, endY), handledParent && !handledChild ? ConnectionEndpointType.OpenArrow : ConnectionEndpointType.None, cardTo);

					DrawConnection(graphics, borderPen, startConnection, endConnection, hasMultipleChoices);
				}
			}
		}

		private void DrawMicroflowForExport(Graphics graphics, ObjectMappingViewGroup mappingViewGroup)
		{
			IObjectMappingElement mapping = mappingViewGroup.ObjectMappingElement;
			// Export only, for non-root groups with an entity. The stub X is the direct parent's
			// EntityRect.X + 10, without the upward walk used for associations.
			if (!isImport && mappingViewGroup.Parent != null && mapping.Entity != null)
			{
				int superGroupX = mappingViewGroup.Parent.EntityRect.X + 10;
				if (mapping.ObjectHandling == ObjectHandlingEnum.Custom && mapping.MappingMicroflowCall != null)
				{
					MicroflowIdentifier microflowId = mapping.MappingMicroflowCall.MicroflowId;
					if (microflowId != null)
					{
						// Both helpers read only the X of the end point, so the 0 Y has no effect.
						DrawMicroflowConnection(graphics, borderPen, new Point(mappingViewGroup.EntityRect.X, mappingViewGroup.EntityRect.Y + 12), new Point(superGroupX, 0), microflowId.Name);
					}
				} 
				else if (mapping.ObjectHandling == ObjectHandlingEnum.Parameter)
				{
					DrawParameterConnection(graphics, borderPen, new Point(mappingViewGroup.EntityRect.X, mappingViewGroup.EntityRect.Y + 12), new Point(superGroupX, 0));
				}
			}
		}
		

		/// <summary>
		/// Draws an elbow: a horizontal segment at the start's Y from the start to the end's X,
		/// then a vertical segment to the end. An Arrow start lets ArrowPainter draw the horizontal
		/// segment itself; any other type draws a plain line plus an optional open arrow, dot or
		/// filled marker at the start.
		/// </summary>
		private void DrawConnection(Graphics graphics, Pen pen, ConnectionEndpoint startConnection, ConnectionEndpoint endConnection, bool endHorizontal)
		{
			if (startConnection.EndpointType == ConnectionEndpointType.Arrow)
			{
				ArrowPainter.DrawArrow(graphics, new Point(endConnection.Location.X, startConnection.Location.Y), startConnection.Location, false, false, false);
			}
			else
			{
				graphics.DrawLine(pen, endConnection.Location.X, startConnection.Location.Y, startConnection.Location.X, startConnection.Location.Y);
				if (startConnection.EndpointType == ConnectionEndpointType.OpenArrow)
				{
					var points = new PointF[] { new PointF(startConnection.Location.X - 6, startConnection.Location.Y - 6), startConnection.Location, new PointF(startConnection.Location.X, startConnection.Location.Y + 6) };
					graphics.FillPolygon(Brushes.White, points);
					graphics.DrawPolygon(pen, points);
				}
				else if (startConnection.EndpointType == ConnectionEndpointType.Dot)
				{
					graphics.FillEllipse(Brushes.Black, startConnection.Location.X - 3, startConnection.Location.Y - 3, 6, 6);
				}
				else if (startConnection.EndpointType == ConnectionEndpointType.Diamond)
				{
					var points = new PointF[] { new PointF(startConnection.Location.X - 12, startConnection.Location.Y), new PointF(startConnection.Location.X - 6, startConnection.Location.Y - 6), startConnection.Location, new PointF(startConnection.Location.X, startConnection.Location.Y + 6) };
					graphics.FillPolygon(Brushes.Black, points);
				}
			}
			// The start label is right-aligned by length: "1" sits 16 px left of the start, "*  1"
			// sits 28 px left, and both sit 18 px above it.
			int offsetX = 12 + 4 * startConnection.Cardinality.Length;
			graphics.DrawString(startConnection.Cardinality, smallFont, Brushes.Black, startConnection.Location.X - offsetX, startConnection.Location.Y - 18);


			// In horizontal-end mode, markers are placed relative to the corner's Y, the vertical
			// segment is drawn after the marker, and the label goes 4 px right of the corner and
			// 20 px above it.
			if (endHorizontal)
			{
				if (endConnection.EndpointType == ConnectionEndpointType.Arrow)
				{
					ArrowPainter.DrawArrow(graphics, startConnection.Location, new Point(endConnection.Location.X, startConnection.Location.Y), false, false, false);
				}
				else if (endConnection.EndpointType == ConnectionEndpointType.OpenArrow)
				{
					var points = new PointF[] { new PointF(endConnection.Location.X - 6, startConnection.Location.Y + 10), endConnection.Location, new PointF(endConnection.Location.X + 6, startConnection.Location.Y + 10) };
					graphics.FillPolygon(Brushes.White, points);
					graphics.DrawPolygon(pen, points);
				}
				else if (endConnection.EndpointType == ConnectionEndpointType.Dot)
				{
					graphics.FillEllipse(Brushes.Black, endConnection.Location.X - 3, startConnection.Location.Y - 3, 6, 6);
				}
				else if (endConnection.EndpointType == ConnectionEndpointType.Diamond)
				{
					var points = new PointF[] { new PointF(endConnection.Location.X - 6, startConnection.Location.Y + 6), endConnection.Location, new PointF(endConnection.Location.X + 6, startConnection.Location.Y + 6), new PointF(endConnection.Location.X, startConnection.Location.Y + 12) };
					graphics.FillPolygon(Brushes.Black, points);
				}
				graphics.DrawLine(pen, endConnection.Location.X, startConnection.Location.Y, endConnection.Location.X, endConnection.Location.Y);
				graphics.DrawString(endConnection.Cardinality, smallFont, Brushes.Black, endConnection.Location.X + 4, startConnection.Location.Y - 20);
			}
			else
			{
				// In normal mode, the marker and the label (8 px right and 8 px below) sit at the
				// end point itself.
				if (endConnection.EndpointType == ConnectionEndpointType.Arrow)
				{
					ArrowPainter.DrawArrow(graphics, new Point(endConnection.Location.X, startConnection.Location.Y), endConnection.Location, false, false, false);
				}
				else
				{
					graphics.DrawLine(pen, endConnection.Location.X, startConnection.Location.Y, endConnection.Location.X, endConnection.Location.Y);
					if (endConnection.EndpointType == ConnectionEndpointType.OpenArrow)
					{
						var points = new PointF[] { new PointF(endConnection.Location.X - 6, endConnection.Location.Y + 10), endConnection.Location, new PointF(endConnection.Location.X + 6, endConnection.Location.Y + 10) };
						graphics.FillPolygon(Brushes.White, points);
						graphics.DrawPolygon(pen, points);
					}
					else if (endConnection.EndpointType == ConnectionEndpointType.Dot)
					{
						graphics.FillEllipse(Brushes.Black, endConnection.Location.X - 3, endConnection.Location.Y - 3, 6, 6);
					}
					else if (endConnection.EndpointType == ConnectionEndpointType.Diamond)
					{
						var points = new PointF[] { new PointF(endConnection.Location.X - 6, endConnection.Location.Y + 6), endConnection.Location, new PointF(endConnection.Location.X + 6, endConnection.Location.Y + 6), new PointF(endConnection.Location.X, endConnection.Location.Y + 12) };
						graphics.FillPolygon(Brushes.Black, points);
					}
				}
				graphics.DrawString(endConnection.Cardinality, smallFont, Brushes.Black,
					endConnection.Location.X + 8, endConnection.Location.Y + 8);
			}
		}

		/// <summary>
		/// The elbow runs from the entity's left edge to the stub X, then rises 40 px. For example,
		/// start (300,112) with stub X 110 gives a line at y 112 and a stub up to y 72, with the
		/// icon centred at (110,72) and the name starting one icon width to its right.
		/// </summary>
		private void DrawMicroflowConnection(Graphics graphics, Pen pen, Point startLocation, Point endLocation, string microflowName)
		{
			graphics.DrawLine(pen, endLocation.X, startLocation.Y, startLocation.X, startLocation.Y);
			graphics.DrawLine(pen, endLocation.X, startLocation.Y, endLocation.X, startLocation.Y - INDENT_X);
			graphics.DrawImage(microflowIcon, endLocation.X - microflowIcon.Width / 2, startLocation.Y - INDENT_X - microflowIcon.Height / 2);
			graphics.DrawString(microflowName, smallFont, StyleSheet.NormalTextBrush, endLocation.X + microflowIcon.Width, startLocation.Y - INDENT_X - microflowIcon.Height / 2);
		}

		private void DrawParameterConnection(Graphics graphics, Pen pen, Point startLocation, Point endLocation)
		{
			graphics.DrawLine(pen, endLocation.X, startLocation.Y, startLocation.X, startLocation.Y);
			graphics.DrawLine(pen, endLocation.X, startLocation.Y, endLocation.X, startLocation.Y - INDENT_X);
			// Centres the 12x12 parameter symbol on the stub top. With stub X 110 and top y 72,
			// the box is (105,66) and the middle is (111,72), 1 px right of the stub.
			var triangleLocation = new Point(endLocation.X + 1 - 6, startLocation.Y - INDENT_X - 6);
			var triangleMiddle = new Point(triangleLocation.X + 6, triangleLocation.Y + 6);
			DrawParameterIcon(graphics, new Rectangle(triangleLocation, new Size(12, 12)), triangleMiddle);
		}
	}
}
