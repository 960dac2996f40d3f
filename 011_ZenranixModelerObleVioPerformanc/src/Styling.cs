/*
 * Builds WPF cell styles for Eto tree grids and registers them under three style names, so that a
 * grid named with one of them gets selection, inactive-selection, suppressed-item and link
 * colouring plus stretched columns. Init freezes the shared brushes, registers the styles and then
 * runs the shared theming initializer. Each registered style attaches a Load handler that builds
 * the triggers, wraps them in per-element styles, nests those as type-keyed resources of one
 * DataGridCell style and assigns it to the native grid. The "Panel" variant skips the selection
 * backgrounds on the text and instead shades the whole cell when the grid loses focus.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Media;
using Eto.Forms;
using Eto.Wpf;
using Eto.Wpf.Forms.Controls;
using Zenranix.Modeler.Controls.Windows.Buttons;
using Zenranix.Modeler.Theming;
using Binding = System.Windows.Data.Binding;

namespace Zenranix.Modeler.ObleVio.PerformanceBot.View.Windows
{
    internal static class PerformanceBotColorScheme
    {
        /// <summary>
        /// Source colour for highlightBrush, the background behind selected text in the non-panel
        /// style. It is a mutable static field, so it is read once when Styling builds its brushes.
        /// </summary>
        public static System.Windows.Media.Color HighlightColor = System.Windows.Media.Color.FromRgb(12, 171, 249);
    }
    [StylesInitializer]
    public static class Styling
    {
        /// <summary>
        /// Each brush is made once from the shared colour scheme and reused by every grid that
        /// these styles are applied to.
        /// </summary>
        private static readonly Brush transparentBrush = WpfConversions.ToWpfBrush(ColorScheme.Background.Transparent);
        private static readonly Brush highlightBrush = new SolidColorBrush(PerformanceBotColorScheme.HighlightColor);
        private static readonly Brush inactiveHighlightBrush = WpfConversions.ToWpfBrush(ColorScheme.Background.InactiveHighlight);
        private static readonly Brush highlightTextBrush = WpfConversions.ToWpfBrush(ColorScheme.Text.Light);
        private static readonly Brush linkBrush = WpfConversions.ToWpfBrush(ColorScheme.Text.Link);
        private static readonly Brush suppressedRecommendationBrush = WpfConversions.ToWpfBrush(ColorScheme.Text.SuppressedPerformanceBotRecommendation);

        public static void Init()
        {
            // Brushes are frozen before any grid loads, so that every style built later shares the
            // same frozen instances.
            FreezeBrushes();

            // The panel styles take a padding of 0.6 on every side of each TextBlock. The second
            // panel style also draws thin cell borders.
            Eto.Style.Add<TreeGridView>(
                "ObleVioStaticAssistPanelTreeStyle",
                treeGridView => StylePanelTreeGridView(treeGridView, 0.6));
            Eto.Style.Add<TreeGridView>(
                "ObleVioStaticAssistTreeStyleWithCellBorder",
                treeGridView => StylePanelTreeGridView(treeGridView, 0.6, addCellBorder: true));
            Eto.Style.Add<TreeGridView>(
                "ObleVioStaticAssistTreeStyle",
                treeGridView => StyleTreeGridView(treeGridView, 0.6));

            // The shared theming styles are set up after this module's own styles have been
            // registered.
            Zenranix.Modeler.Theming.Styling.Init();
        }

        private static void FreezeBrushes()
        {
            // Only the transparent brush is checked: if it cannot be frozen, none of the six
            // brushes is frozen.
            if (!transparentBrush.CanFreeze)
            {
                return;
            }

            transparentBrush.Freeze();
            highlightBrush.Freeze();
            inactiveHighlightBrush.Freeze();
            highlightTextBrush.Freeze();
            linkBrush.Freeze();
            suppressedRecommendationBrush.Freeze();
        }

        /// <summary>
        /// Style used when a cell's text paints its own background. When the cell is selected its
        /// text gets highlightBrush, or inactiveHighlightBrush if the grid has lost focus. The cell
        /// itself is made transparent.
        /// </summary>
        private static void StyleTreeGridView(TreeGridView etoTreeGridView, double textBlockPadding = 2, bool addCellBorder = false)
        {
            // Controls that lack a WPF TreeGridViewHandler are left unstyled, and no Load handler
            // is attached to them.
            if (!(etoTreeGridView.Handler is TreeGridViewHandler gridViewHandler))
            {
                return;
            }

            // The work waits for Load so that the native DataGrid and its columns exist when the
            // widths are adjusted.
            etoTreeGridView.Load += (sender, args) =>
            {
                if (etoTreeGridView.ToNative() is System.Windows.Controls.DataGrid dataGrid)
                {
                    SetGridColumnWidth(dataGrid);
                }

                var selectionBinding = SelectionBinding();
                var suppressTrigger = SuppressTrigger();
                var selectionTrigger = SelectionTrigger(selectionBinding);
                // Background setters are added to the trigger objects after they are made, and
                // those objects are shared by the AccessText and hyperlink styles. The setters
                // therefore apply to both styles.
                selectionTrigger.Setters.Add(new Setter(AccessText.BackgroundProperty, highlightBrush));
                var inactiveSelectionMultiTrigger = InactiveSelectionMultiTrigger(selectionBinding);
                inactiveSelectionMultiTrigger.Setters.Add(new Setter(AccessText.BackgroundProperty, inactiveHighlightBrush));

                var accessTextStyle = StyleAccessText(suppressTrigger, selectionTrigger, inactiveSelectionMultiTrigger);
                var textBlockStyle = StyleTextBlock(textBlockPadding);
                var hyperlinkStyle = StyleHyperlinkLabel(inactiveSelectionMultiTrigger, selectionTrigger);

                var cellStyle = StyleDataGridCell(accessTextStyle, textBlockStyle, hyperlinkStyle, true);

                if (addCellBorder)
                {
                    AddCellBorder(etoTreeGridView, cellStyle);
                }

                // The cell style is assigned last. It must be complete here, because WPF seals a
                // style once it is in use and later setter additions would throw.
                gridViewHandler.Control.CellStyle = cellStyle;
            };
        }

        /// <summary>
        /// Same pipeline as StyleTreeGridView, but the selection triggers change only the text
        /// colour. The cell style then adds the grid-level inactive-selection background to the
        /// whole cell.
        /// </summary>
        private static void StylePanelTreeGridView(TreeGridView etoTreeGridView, double textBlockPadding = 2, bool addCellBorder = false)
        {
            if (!(etoTreeGridView.Handler is TreeGridViewHandler gridViewHandler))
            {
                return;
            }

            etoTreeGridView.Load += (sender, args) =>
            {
                if (etoTreeGridView.ToNative() is System.Windows.Controls.DataGrid dataGrid)
                {
                    SetGridColumnWidth(dataGrid);
                }

                var selectionBinding = SelectionBinding();
                var selectionTrigger = SelectionTrigger(selectionBinding);
                var suppressTrigger = SuppressTrigger();

                var inactiveSelectionMultiTrigger = InactiveSelectionMultiTrigger(selectionBinding);
                var accessTextStyle = StyleAccessText(suppressTrigger, selectionTrigger, inactiveSelectionMultiTrigger);
                var textBlockStyle = StyleTextBlock(textBlockPadding);
                var hyperlinkStyle = StyleHyperlinkLabel(inactiveSelectionMultiTrigger, selectionTrigger);

                var cellStyle = StyleDataGridCell(accessTextStyle, textBlockStyle, hyperlinkStyle);

                if (addCellBorder)
                {
                    AddCellBorder(etoTreeGridView, cellStyle);
                }

                gridViewHandler.Control.CellStyle = cellStyle;
            };
        }
        /// <summary>
        /// Gives the grid a 0.3-unit outline and every cell a 0.3-unit border in the system
        /// active-border colour. It must run before the cell style is assigned to the grid.
        /// </summary>
        private static void AddCellBorder(TreeGridView etoTreeGridView, Style cellStyle)
        {
            var brush = SystemColors.ActiveBorderBrush;
            if (etoTreeGridView.ToNative() is System.Windows.Controls.DataGrid dataGrid)
            {
                dataGrid.BorderBrush = brush;
                dataGrid.BorderThickness = new Thickness(0.3);
            }

            cellStyle.Setters.Add(new Setter(System.Windows.Controls.Control.BorderThicknessProperty, new Thickness(0.3)));
            cellStyle.Setters.Add(new Setter(System.Windows.Controls.Control.BorderBrushProperty, brush));
        }

        /// <summary>
        /// Binds to IsSelected of the nearest enclosing DataGridCell. The text therefore reacts to
        /// the cell's own selection, not to that of its row.
        /// </summary>
        private static Binding SelectionBinding()
        {
            var relativeSource = new RelativeSource
            {
                Mode = RelativeSourceMode.FindAncestor,
                AncestorType = typeof(DataGridCell)
            };

            return new Binding
            {
                RelativeSource = relativeSource,
                Path = new PropertyPath("IsSelected")
            };
        }

        /// <summary>
        /// While the enclosing cell is selected, the text uses the light highlight colour.
        /// </summary>
        private static DataTrigger SelectionTrigger(Binding selectionBinding) => new DataTrigger
        {
            Binding = selectionBinding,
            Value = true,
            Setters =
            {
                new Setter(AccessText.ForegroundProperty, highlightTextBrush)
            }
        };

        /// <summary>
        /// Fires only when both conditions hold: the cell is selected and the nearest ancestor
        /// Selector reports that selection is not active. For example, a selected row in a grid
        /// that has lost keyboard focus matches this trigger.
        /// </summary>
        private static MultiDataTrigger InactiveSelectionMultiTrigger(Binding selectionBinding)
        {
            var parentSelector = new RelativeSource
            {
                Mode = RelativeSourceMode.FindAncestor,
                AncestorType = typeof(Selector)
            };

            var selectorActiveBinding = new Binding
            {
                RelativeSource = parentSelector,
                Path = new PropertyPath("IsSelectionActive")
            };

            return new MultiDataTrigger
            {
                Conditions =
                {
                    new Condition
                    {
                        Binding = selectionBinding,
                        Value = true
                    },
                    new Condition
                    {
                        Binding = selectorActiveBinding,
                        Value = false
                    }
                }
            };
        }

        /// <summary>
        /// The binding has no source, so it reads Node.Object.Suppressed from the element's
        /// DataContext. Suppressed items get a dimmed text colour.
        /// </summary>
        private static DataTrigger SuppressTrigger()
        {
            var suppressBinding = new Binding
            {
                Path = new PropertyPath("Node.Object.Suppressed")
            };

            return new DataTrigger
            {
                Binding = suppressBinding,
                Value = true,
                Setters =
                {
                    new Setter(AccessText.ForegroundProperty, suppressedRecommendationBrush)
                }
            };
        }

        /// <summary>
        /// The selected-state test reads the row's IsSelected, while highlightTrigger watches the
        /// cell's own IsSelected property.
        /// </summary>
        private static Style StyleDataGridCell(Style accessTextStyle, Style textBlockStyle, Style hyperlinkLabelStyle, bool useBackground = false)
        {
            var parentRow = new RelativeSource
            {
                Mode = RelativeSourceMode.FindAncestor,
                AncestorType = typeof(DataGridRow)
            };

            var isSelectedBinding = new Binding
            {
                RelativeSource = parentRow,
                Path = new PropertyPath("IsSelected")
            };

            var parentSelector = new RelativeSource
            {
                Mode = RelativeSourceMode.FindAncestor,
                AncestorType = typeof(Selector)
            };

            var selectorActiveBinding = new Binding
            {
                RelativeSource = parentSelector,
                Path = new PropertyPath("IsSelectionActive")
            };

            // When useBackground is false, this trigger has no setters.
            var highlightTrigger = new Trigger
            {
                Property = DataGridCell.IsSelectedProperty,
                Value = true
            };

            var inactiveHighlightTrigger = new MultiDataTrigger();
            inactiveHighlightTrigger.Conditions.Add(new Condition
            {
                Binding = isSelectedBinding,
                Value = true
            });
            inactiveHighlightTrigger.Conditions.Add(new Condition
            {
                Binding = selectorActiveBinding,
                Value = false
            });
            inactiveHighlightTrigger.Setters.Add(new Setter(DataGridCell.BackgroundProperty, inactiveHighlightBrush));

            var datagridCellStyle = new Style(typeof(DataGridCell));
            datagridCellStyle.Setters.Add(new Setter(DataGridCell.BorderThicknessProperty, new Thickness(0)));
            datagridCellStyle.Triggers.Add(highlightTrigger);

            // With useBackground, selected cells turn transparent so that the text's own selection
            // background shows through. Without it, the cell is shaded with inactiveHighlightBrush
            // only while its row is selected and the grid is not focused.
            if (useBackground)
            {
                highlightTrigger.Setters.Add(new Setter(DataGridCell.BackgroundProperty, transparentBrush));
            }
            else
            {
                datagridCellStyle.Triggers.Add(inactiveHighlightTrigger);
            }

            // Resources keyed by type act as implicit styles, so every matching element inside a
            // cell picks up these styles without naming them.
            datagridCellStyle.Resources.Add(typeof(AccessText), accessTextStyle);
            datagridCellStyle.Resources.Add(typeof(TextBlock), textBlockStyle);
            datagridCellStyle.Resources.Add(typeof(HandledEtoLabel), hyperlinkLabelStyle);

            return datagridCellStyle;
        }

        /// <summary>
        /// Uniform padding on every side. For example, 0.6 gives Thickness(0.6, 0.6, 0.6, 0.6).
        /// </summary>
        private static Style StyleTextBlock(double textBlockPadding)
        {
            return new Style(typeof(System.Windows.Controls.TextBlock))
            {
                Setters =
                {
                    new Setter(System.Windows.Controls.TextBlock.PaddingProperty, new Thickness(textBlockPadding))
                }
            };
        }

        /// <summary>
        /// When triggers set the same property, the later one wins. A cell that is both suppressed
        /// and selected therefore shows the selection text colour, not the dimmed one.
        /// </summary>
        private static Style StyleAccessText(DataTrigger suppressTrigger, DataTrigger selectionTrigger, MultiDataTrigger inactiveSelectionMultiTrigger)
        {
            return new Style(typeof(AccessText))
            {
                Triggers =
                {
                    suppressTrigger,
                    selectionTrigger,
                    inactiveSelectionMultiTrigger
                }
            };
        }

        /// <summary>
        /// The link colour is a plain setter, so the selection triggers replace it while the cell
        /// is selected.
        /// </summary>
        private static Style StyleHyperlinkLabel(MultiDataTrigger inactiveSelectionMultiTrigger, DataTrigger selectionTrigger)
        {
            return new Style(typeof(HandledEtoLabel))
            {
                Triggers =
                {
                    inactiveSelectionMultiTrigger,
                    selectionTrigger
                },
                Setters =
                {
                    new Setter(AccessText.ForegroundProperty, linkBrush)
                }
            };
        }

        /// <summary>
        /// Columns that are sized Auto and cannot be resized by the user become 1* star columns.
        /// They then split the leftover width equally: for example, two such columns in 400 spare
        /// units get 200 each. All other columns keep their widths.
        /// </summary>
        private static void SetGridColumnWidth(System.Windows.Controls.DataGrid wpfDataGrid)
        {
            foreach (var column in wpfDataGrid.Columns)
            {
                var width = column.Width;
                if (width == DataGridLength.Auto && !column.CanUserResize)
                {
                    column.Width = new DataGridLength(1, DataGridLengthUnitType.Star);
                }
            }
        }
    }
}
