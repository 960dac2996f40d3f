/*
 * Builds the WPF tree column for an Eto grid: each row gets a three-column grid holding a
 * pre-icon, an icon and a label, all bound to the row's view model. A multi-value converter splits
 * the label into plain and highlighted runs around the filter text, and a bindable Inlines proxy
 * shows them. Data triggers on the enclosing cell and selector supply the selection colours. Mouse
 * events on each row item are captured, converted to Eto arguments with positions relative to the
 * owning DataGrid, and raised again through the handler's events.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Documents;
using Eto.Wpf;
using Eto.Wpf.Forms;
using Eto.Wpf.Forms.Cells;
using Zenranix.Modeler.Controls.Tree;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.Theming.Windows.Converters;
using System.Windows.Media;
using System.Collections.ObjectModel;
using System.Globalization;
using Color = Eto.Drawing.Color;

namespace Zenranix.Modeler.Controls.Windows.Tree
{
	using System.Windows.Data;

	[Utility.Gui.PlatformHandler(typeof(DefaultTreeColumn.IDefaultTreeColumnHandler))]
	public class DefaultTreeColumnHandler : CellHandler<DefaultTreeColumnHandler.Column, DefaultTreeColumn, Eto.Widget.ICallback>, DefaultTreeColumn.IDefaultTreeColumnHandler
	{
		public DefaultTreeColumnHandler()
		{
			// The handler owns its WPF column, and the column keeps a back-reference that
			// GenerateElement uses to reach SetupCell and the mouse events.
			Control = new Column { Handler = this };
		}

		#pragma warning disable 67
		/// <summary>
		/// Raised from the Column's per-item mouse handlers; subscribers receive points relative to
		/// the DataGrid, not the item.
		/// </summary>
		public event EventHandler<Eto.Forms.MouseEventArgs> MouseMove;
		public event EventHandler<Eto.Forms.MouseEventArgs> MouseLeave;
		public event EventHandler<Eto.Forms.MouseEventArgs> MouseDown;
		public event EventHandler<Eto.Forms.MouseEventArgs> MouseUp;
		public event EventHandler<Eto.Forms.MouseEventArgs> MouseDoubleClick;
		#pragma warning restore 67

		/// <summary>
		/// TreeColumn WPF Control
		/// </summary>
		public class Column : DataGridBoundColumn
		{
			public DefaultTreeColumnHandler Handler { get; set; }

			private static readonly Brush transparentColorBrush = ((Eto.Drawing.Color) ColorScheme.Background.Transparent).ToWpfBrush();
			private static readonly Brush highlightBrush = ((Eto.Drawing.Color) ColorScheme.Background.Highlight).ToWpfBrush();
			private static readonly Brush inactiveHighlightBrush = ((Eto.Drawing.Color) ColorScheme.Background.InactiveHighlight).ToWpfBrush();
			private static readonly Brush highlightTextBrush = ((Eto.Drawing.Color) ColorScheme.Text.Light).ToWpfBrush();

			/// <summary>
			/// The DataGrid holding the most recently generated cell, or null if none was found;
			/// mouse positions are translated into its coordinates.
			/// </summary>
			private DataGrid dataGrid;

			protected override FrameworkElement GenerateElement(DataGridCell cell, object dataItem)
			{
				// Sets dataGrid before this cell's item can raise mouse events, since
				// TransformMouseLocation translates into it.
				GetDataGrid(cell);
				FreezeBrushes();

				TreeItemControl treeItem = new TreeItemControl()
				{
					HorizontalAlignment = HorizontalAlignment.Left,
					Height = 20,
					Background = transparentColorBrush
				};

				treeItem.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
				treeItem.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
				treeItem.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });

				// Column 0 holds the pre-icon, column 1 the icon and column 2 the label.
				treeItem.Children.Add(CreateIconImage(nameof(IconsAndLabelTreeItemViewModel.PreIcon), 0));
				treeItem.Children.Add(CreateIconImage(nameof(IconsAndLabelTreeItemViewModel.Icon), 1));
				treeItem.Children.Add(CreateLabelTextBlock(2));
				BindEventHandlers(treeItem);

				return Handler.SetupCell(treeItem, cell);
			}

			/// <summary>
			/// Freezes the four shared static brushes, checking only the first; frozen brushes
			/// can't change and may be shared across threads.
			/// </summary>
			static void FreezeBrushes()
			{
				if (!transparentColorBrush.CanFreeze)
				{
					return;
				}

				transparentColorBrush.Freeze();
				highlightBrush.Freeze();
				inactiveHighlightBrush.Freeze();
				highlightTextBrush.Freeze();
			}

			/// <summary>
			/// Walks visual parents from the cell until a DataGrid is found; a non-visual parent or
			/// the tree root leaves dataGrid null.
			/// </summary>
			void GetDataGrid(DataGridCell cell)
			{
				DependencyObject reference = cell;
				while (reference is Visual && !(reference is DataGrid))
				{
					reference = VisualTreeHelper.GetParent(reference);
				}

				dataGrid = reference as DataGrid;
			}

			/// <summary>
			/// One image per view-model property: the Eto image is converted for its source,
			/// ObjectToVisibilityConverter sets its visibility from the same value, and it drops to
			/// half opacity while the row's Excluded is true.
			/// </summary>
			static Image CreateIconImage(string propertyName, int columnIndex)
			{
				Image iconImage = new Image
				{
					Width = Styling.DEFAULT_ICON_SIZE,
					Height = Styling.DEFAULT_ICON_SIZE,
					Margin = new Thickness(2)
				};

				Binding etoImageBinding = new Binding(propertyName)
				{
					Converter = new EtoImageToWpfImageConverter()
				};

				iconImage.SetBinding(Image.SourceProperty, etoImageBinding);

				Binding visibilityBinding = new Binding(propertyName)
				{
					Converter = new ObjectToVisibilityConverter()
				};

				iconImage.SetBinding(UIElement.VisibilityProperty, visibilityBinding);

				var excludedBinding = new Binding(nameof(IconsAndLabelTreeItemViewModel.Excluded));
				var trigger = new DataTrigger
				{
					Binding = excludedBinding,
					Value = true,
					Setters =
					{
						new Setter(UIElement.OpacityProperty, 0.5),
					}
				};

				iconImage.Style = new Style(typeof(Image))
				{
					Triggers =
					{
						trigger,
					}
				};

				Grid.SetColumn(iconImage, columnIndex);

				return iconImage;
			}

			static TextBlock CreateLabelTextBlock(int columnIndex)
			{
				HighlightingTextBlock textBox = new HighlightingTextBlock()
				{
					Margin = new Thickness(0),
					Padding = new Thickness(2),
					FontSize = 12,
					FontFamily = SystemFonts.MessageFontFamily
				};

				// The order of these bindings fixes the converter's indexes: Label arrives as
				// values[0] and FilterText as values[1].
				MultiBinding binding = new MultiBinding()
				{
					Converter = new HighlightingInlinesConverter()
				};
				binding.Bindings.Add(new Binding(nameof(IconsAndLabelTreeItemViewModel.Label)));
				binding.Bindings.Add(new Binding(nameof(TreeItemViewModel.FilterText)));
				textBox.SetBinding(HighlightingTextBlock.HighlightingInlinesProperty, binding);

				// A selected cell gets the highlight background.
				Binding isSelectedBinding = new Binding
				{
					RelativeSource = new RelativeSource(RelativeSourceMode.FindAncestor, typeof(DataGridCell), 1),
					Path = new PropertyPath("IsSelected"),
				};

				var foregroundTrigger = new DataTrigger
				{
					Binding = isSelectedBinding,
					Value = true,
					Setters =
					{
						new Setter(TextBlock.BackgroundProperty, highlightBrush),
					}
				};

				Binding isCurrentBinding = new Binding
				{
					RelativeSource = new RelativeSource(RelativeSourceMode.FindAncestor, typeof(DataGridCell), 1),
					Path = new PropertyPath("IsSelected"),
				};

				Binding isSelectionActiveBinding = new Binding
				{
					RelativeSource = new RelativeSource(RelativeSourceMode.FindAncestor, typeof(Selector), 1),
					Path = new PropertyPath("IsSelectionActive")
				};

				// When the cell is selected but the enclosing Selector reports IsSelectionActive
				// false, this trigger adds light text and the inactive highlight background.
				var backgroundTrigger = new MultiDataTrigger
				{
					Conditions =
					{
						new Condition(isCurrentBinding, true),
						new Condition(isSelectionActiveBinding, false)
					},
					Setters =
					{
						new Setter(TextBlock.ForegroundProperty, highlightTextBrush),
						new Setter(TextBlock.BackgroundProperty, inactiveHighlightBrush),
					}
				};

				// Both triggers set Background, and WPF lets the later trigger win, so the
				// inactive colours override the active highlight when both conditions hold.
				textBox.Style = new Style(typeof(TextBlock))
				{
					Triggers =
					{
						foregroundTrigger,
						backgroundTrigger
					}
				};

				Grid.SetColumn(textBox, columnIndex);

				return textBox;
			}

			/// <summary>
			/// Downs and ups are marked handled so the matching bubbling mouse events stop at the
			/// item.
			/// </summary>
			void BindEventHandlers(TreeItemControl treeItem)
			{
				treeItem.MouseMove += (s, e) => InvokeMouseEvent(s, e, Handler.MouseMove);
				treeItem.MouseLeave += (s, e) => InvokeMouseEvent(s, e, Handler.MouseLeave);
				treeItem.PreviewMouseDown += (s, e) =>
				{
					// Subtree capture is taken only if nothing else holds the mouse, so the up
					// event still arrives here after dragging off the item; mouse-up releases it.
					if (Mouse.Captured == null)
					{
						Mouse.Capture(treeItem, CaptureMode.SubTree);
					}

					// A second click (ClickCount 2) raises MouseDoubleClick instead of MouseDown;
					// a third press counts 3 and raises MouseDown again.
					InvokeMouseEvent(s, e, e.ClickCount == 2 ? Handler.MouseDoubleClick : Handler.MouseDown);
					e.Handled = true;
				};
				treeItem.PreviewMouseUp += (s, e) =>
				{
					treeItem.ReleaseMouseCapture();
					// Mouse-up is reported only while the pointer is over the item and not at
					// exactly (0,0) relative to it; otherwise it is swallowed.
					if (treeItem.IsMouseOver && !e.GetPosition(treeItem).Equals(new Point(0, 0)))
					{
						InvokeMouseEvent(s, e, Handler.MouseUp);
					}
					e.Handled = true;
				};
			}

			void InvokeMouseEvent(object sender, MouseEventArgs mouseEventArgs, EventHandler<Eto.Forms.MouseEventArgs> mouseEvent)
			{
				// With no subscribers, nothing is converted or called.
				mouseEvent?.Invoke(sender, TransformMouseEventArgs(sender, mouseEventArgs));
			}

			/// <summary>
			/// Buttons and modifiers come from Eto's conversion, but the location is replaced with
			/// the grid-relative point; move and leave events carry no button state, so Pressed is
			/// passed for them.
			/// </summary>
			Eto.Forms.MouseEventArgs TransformMouseEventArgs(object sender, MouseEventArgs mouseEventArgs)
			{
				var uiElement = (UIElement)sender;
				var point = TransformMouseLocation(mouseEventArgs, uiElement);
				var mouseButtonEventArgs = (mouseEventArgs as MouseButtonEventArgs);
				var convertedMouseArgs =
					mouseButtonEventArgs != null
					? mouseButtonEventArgs.ToEto(uiElement, mouseButtonEventArgs.ButtonState)
					: mouseEventArgs.ToEto(uiElement, MouseButtonState.Pressed);

				return new Eto.Forms.MouseEventArgs(
					convertedMouseArgs.Buttons,
					convertedMouseArgs.Modifiers,
					point);
			}

			/// <summary>
			/// Example: a pointer at (5,3) inside an item whose origin sits at (40,100) in the
			/// DataGrid yields (45,103).
			/// </summary>
			Eto.Drawing.PointF TransformMouseLocation(MouseEventArgs e, UIElement uiElement)
			{
				var wpfPoint = e.GetPosition(uiElement);
				var wpfRelativePoint = uiElement.TranslatePoint(wpfPoint, dataGrid);
				return new Eto.Drawing.PointF((float)wpfRelativePoint.X, (float)wpfRelativePoint.Y);
			}

			/// <summary>
			/// Cells of this column are display-only; entering edit mode throws.
			/// </summary>
			protected override FrameworkElement GenerateEditingElement(DataGridCell cell, object dataItem)
			{
				throw new NotSupportedException();
			}
		}

		/// <summary>
		/// A plain Grid subtype that gives tree items a type of their own.
		/// </summary>
		internal class TreeItemControl : Grid
		{
		}

		/// <summary>
		/// TextBlock.Inlines can't be bound directly, so this dependency property takes a bound
		/// collection and copies it into Inlines whenever it changes.
		/// </summary>
		public class HighlightingTextBlock : TextBlock
		{
			public static readonly DependencyProperty HighlightingInlinesProperty = DependencyProperty.Register(
				nameof(HighlightingInlines),
				typeof(ObservableCollection<Inline>),
				typeof(HighlightingTextBlock),
				new UIPropertyMetadata(null, OnPropertyChanged)
			);

			[Zenranix.Common.UsedImplicitly]
			public ObservableCollection<Inline> HighlightingInlines
			{
				get => (ObservableCollection<Inline>)GetValue(HighlightingInlinesProperty);
				set => SetValue(HighlightingInlinesProperty, value);
			}

			private static void OnPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
			{
				var highlightingTextBlock = (HighlightingTextBlock)sender;
				// Replacing rather than merging means each new converter result fully redraws the
				// label.
				highlightingTextBlock.Inlines.Clear();
				highlightingTextBlock.Inlines.AddRange((ObservableCollection<Inline>)e.NewValue);
			}
		}

		class HighlightingInlinesConverter : IMultiValueConverter
		{
			private static readonly Brush highlightBrush = ((Eto.Drawing.Color) ColorScheme.Text.Highlight).ToWpfBrush();
			private static readonly Brush primaryTextColorBrush = ((Eto.Drawing.Color) ColorScheme.Text.Primary).ToWpfBrush();

			/// <summary>
			/// HighlightingTextPartHelper splits the label around the filter text, and each part
			/// becomes a Run; highlighted parts get the highlight background and the primary text
			/// colour.
			/// </summary>
			public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
			{
				var inlines = new ObservableCollection<Inline>();
				var label = values[0] as string;
				var filterText = values[1] as string;
				var textParts = HighlightingTextPartHelper.GetTextParts(label, filterText);

				foreach (var textPart in textParts)
				{
					switch (textPart.Mode)
					{
						case HighlightingTextPartMode.Normal:
							inlines.Add(new Run(textPart.Text));
							break;
						case HighlightingTextPartMode.Highlight:
							inlines.Add(new Run(textPart.Text)
							{
								Background = highlightBrush,
								Foreground = primaryTextColorBrush
							});
							break;
						// Any mode other than Normal or Highlight throws.
						default:
							throw new ArgumentOutOfRangeException();
					}
				}

				return inlines;
			}

			public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
			{
				throw new NotSupportedException();
			}
		}
	}
}
