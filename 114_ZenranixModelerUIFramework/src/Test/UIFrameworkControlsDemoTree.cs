/*
 * Builds a demo page with two trees over the same kind of node data and handles selection,
 * activation and drag-and-drop for them. The constructor fills the static node collections, and
 * CollectControls hands each tree a column factory and a lambda that returns one of those
 * collections. The tree framework turns each DemoTreeNode into a DemoTreeItemViewModel through
 * Init, and the columns bind to that view model's properties by name. Checked flows from the view
 * model back into its node. BeginDragDrop and DragDrop share the dragged item's name through an
 * instance field.
 */
using Zenranix.Modeler.Controls;
using Zenranix.Modeler.Controls.Tree;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.Utility;
using Eto.Forms;
using System.Linq.Expressions;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Zenranix.Modeler.UIFramework.Test
{
    public class UIFrameworkControlsDemoTree : IComponentTest
    {
        private readonly IDialogs dialogs;

        /// <summary>
        /// Index 0 is used for containers, 1 for children and 2 for grandchildren in GetNodes. The
        /// lazy nodes cycle through all three using lazyIconIndex.
        /// </summary>
        private static readonly Eto.Drawing.Image[] icons = new[]
        {
            EtoIcons.Action,
            EtoIcons.Activity,
            EtoIcons.ArrowDiagonal
        };

        /// <summary>
        /// Carries no data. Each node gets a fresh instance, so elements differ only by reference
        /// and serve as the typed Object that selection reads and writes.
        /// </summary>
        private class DemoTreeElement
        {
        }

        /// <summary>
        /// Adds typed wrappers over the untyped Node API by casting to and from
        /// INode&lt;object&gt;, and keeps the display values in its own properties.
        /// </summary>
        private class DemoTreeNode : Node, INode<DemoTreeElement>
        {
            /// <summary>
            /// The display text is kept in Text rather than passed to the base constructor. The
            /// view model and the columns read Text.
            /// </summary>
            public DemoTreeNode(DemoTreeElement element, string text, Eto.Drawing.Image icon, string customLabel, bool isReadOnly = false, string toolTip = null) : base(element, "", icon, true, false)
            {
                Text = text;
                CustomLabel = customLabel;
                IsReadOnly = isReadOnly;
                ToolTip = toolTip;
            }

            public string Text { get; }
            public string CustomLabel { get; }
            /// <summary>
            /// This is the only mutable value. DemoTreeItemViewModel.Checked writes it when the
            /// check state changes, and Init reads it when a view model is built.
            /// </summary>
            public bool Checked { get; set; }

            public bool IsReadOnly { get; }

            public string ToolTip { get; }

            /// <summary>
            /// This hides the base Object member and returns the element that was passed to the
            /// constructor.
            /// </summary>
            public new DemoTreeElement Object => (DemoTreeElement)base.Object;

            public new INode<DemoTreeElement> AddRange(IEnumerable<INode<DemoTreeElement>> nodes)
            {
                // Cast is lazy, so an element that is not an INode<object> throws
                // InvalidCastException only when base.AddRange enumerates it.
                base.AddRange(nodes.Cast<INode<object>>());
                return this;
            }
            public new ReadOnlyList<INode<DemoTreeElement>> GetChildNodes()
            {
                // ToList takes a snapshot, so later changes to the children are not reflected in
                // the returned list. Any child that is not an INode<DemoTreeElement> makes Cast
                // throw.
                return base.GetChildren().Cast<INode<DemoTreeElement>>().ToList().ReadOnly();
            }

            public bool IsEquivalent(INode<DemoTreeElement> otherNode) => base.IsEquivalent((INode<object>)otherNode);
            /// <summary>
            /// Unlike GetChildNodes, the 'as' cast yields null for a child of another node type
            /// instead of throwing.
            /// </summary>
            public new INode<DemoTreeElement> this[int i] => base[i] as DemoTreeNode;
        }

        /// <summary>
        /// Its values are copied from a DemoTreeNode in Init. Each setter goes through SetField,
        /// whose boolean result reports whether the value changed.
        /// </summary>
        private class DemoTreeItemViewModel : TreeItemViewModel
        {
            private string text;
            private Eto.Drawing.Image icon;
            private string customLabel;
            private bool @checked;
            private int clickCount;
            private string textValue;
            private bool isReadOnly;
            private string toolTip;

            public string CustomLabel
            {
                get => customLabel;
                set => SetField(ref customLabel, value);
            }
            public bool Checked
            {
                get => @checked;
                set
                {
                    // The change is pushed to the node only when SetField reports one. Init also
                    // runs this setter with the node's own value, so that write leaves the node
                    // unchanged. The cast throws if the view model is attached to a node of
                    // another type.
                    if (SetField(ref @checked, value))
                    {
                        ((DemoTreeNode)Node).Checked = @checked;
                    }
                }
            }

            public string Text
            {
                get => text;
                set => SetField(ref text, value);
            }

            public Eto.Drawing.Image Icon
            {
                get => icon;
                set => SetField(ref icon, value);
            }

            public int ClickCount
            {
                get => clickCount;
                set => SetField(ref clickCount, value);
            }
            /// <summary>
            /// Root rows show a plain label with a null command, while all other rows get link text
            /// and a command.
            /// </summary>
            public string LinkText => IsRootItem ? "Just a label" : "This is a link";
            public System.Windows.Input.ICommand LinkCommand => IsRootItem ? null : CreateLinkButtonCommand();
            public string TextValue
            {
                get => textValue;
                set => SetField(ref textValue, value);
            }
            public bool IsReadOnly
            {
                get => isReadOnly;
                set => SetField(ref isReadOnly, value);
            }
            public string ToolTip
            {
                get => toolTip;
                set => SetField(ref toolTip, value);
            }
            private System.Windows.Input.ICommand CreateLinkButtonCommand()
            {
                // The can-execute check repeats the root test. Text is read when the command runs,
                // but the Editable Text column edits TextValue, so editing there does not change
                // this message.
                return new RelayCommand(() => DialogsServiceLocator.ObsoleteInstance.Info(Localizations.NotI18n("Link '" + Text + "' clicked.")), () => !IsRootItem);
            }

            /// <summary>
            /// The cast throws for any node that is not a DemoTreeNode. Text and TextValue both
            /// start from the node's Text. Only TextValue is bound to the editable column, so the
            /// read-only columns keep the original text.
            /// </summary>
            public override void Init(INode<object> node)
            {
                var demoTreeNode = (DemoTreeNode)node;

                CustomLabel = demoTreeNode.CustomLabel;
                Checked = demoTreeNode.Checked;
                Text = demoTreeNode.Text;
                Icon = demoTreeNode.Icon;
                TextValue = demoTreeNode.Text;
                IsReadOnly = demoTreeNode.IsReadOnly;
                ToolTip = demoTreeNode.ToolTip;
            }
        }

        /// <summary>
        /// Builds the same coloured layout for every row and ignores the passed view model. The
        /// label and the image get their values through data-context bindings to CustomLabel and
        /// Icon.
        /// </summary>
        private class StaticDemoCustomTreeColumn : CustomTreeColumn
        {
            protected override Eto.Forms.Control CreateTreeItem(ITreeItemViewModel treeItemViewModel)
            {
                var stackLayout = new StackLayout
                {
                    Orientation = Eto.Forms.Orientation.Horizontal,
                    VerticalContentAlignment = Eto.Forms.VerticalAlignment.Center
                };
                stackLayout.Items.Add(new Panel { BackgroundColor = Eto.Drawing.Colors.LightCoral, Width = 16, Height = 16 });
                var label = new Label();
                label.BackgroundColor = Eto.Drawing.Colors.LightBlue;
                label.TextColor = Eto.Drawing.Colors.Black;
                // The property is named through nameof, so renaming CustomLabel keeps this binding
                // in step.
                label.TextBinding.BindDataContext(nameof(DemoTreeItemViewModel.CustomLabel), DualBindingMode.TwoWay);
                stackLayout.Items.Add(label);
                var image = new ImageView { Width = 16, Height = 16, BackgroundColor = Eto.Drawing.Colors.White };
                image.BindDataContext(iv => iv.Image, (DemoTreeItemViewModel tvm) => tvm.Icon, DualBindingMode.TwoWay);
                stackLayout.Items.Add(image);
                return new Panel
                {
                    BackgroundColor = Eto.Drawing.Colors.Gray,
                    Padding = 1,
                    Content = stackLayout
                };
            }
        }

        private class InteractiveDemoCustomTreeColumn : CustomTreeColumn
        {
            protected override Eto.Forms.Control CreateTreeItem(ITreeItemViewModel treeItemViewModel)
            {
                // Rows whose view model is not a DemoTreeItemViewModel get no control at all.
                if (!(treeItemViewModel is DemoTreeItemViewModel viewModel))
                {
                    return null;
                }

                var stackLayout = new StackLayout
                {
                    Orientation = Eto.Forms.Orientation.Horizontal,
                    VerticalContentAlignment = Eto.Forms.VerticalAlignment.Center,
                };
                // Root rows get a button and every other row gets a check box. The check box
                // binding is two-way, so toggling it goes through the Checked setter and into the
                // node.
                if (viewModel.IsRootItem)
                {
                    stackLayout.Items.Add(new StackLayoutItem(new Button(Click) { Text = "Click me", Width = 80, Height = 20 }, Eto.Forms.HorizontalAlignment.Center));
                }
                else
                {
                    var checkBox = new CheckBox { Text = "Toggle me" };
                    checkBox.CheckedBinding.BindDataContext((DemoTreeItemViewModel tvm) => tvm.Checked, DualBindingMode.TwoWay);
                    stackLayout.Items.Add(new StackLayoutItem(checkBox, Eto.Forms.HorizontalAlignment.Center));
                }

                return new ClickableTreeColumnPanel
                {
                    Content = stackLayout,
                    Padding = new Eto.Drawing.Padding(4, 0, 0, 0),
                };
            }

            /// <summary>
            /// Gives only two identifier strings, "True" for root rows and "False" for the rest.
            /// These match the two layouts that CreateTreeItem builds.
            /// </summary>
            protected override string OnGetIdentifier(CellEventArgs args)
            {
                return ((DemoTreeItemViewModel)args.Item).IsRootItem.ToString();
            }

            /// <summary>
            /// The view model comes from the button's DataContext, so each root row keeps its own
            /// ClickCount. For example, a second click on one row shows "Click count: 2". The
            /// handler does nothing if the DataContext is another type.
            /// </summary>
            private static void Click(object sender, EventArgs e)
            {
                if (((Eto.Forms.Button)sender).DataContext is DemoTreeItemViewModel viewModel)
                {
                    viewModel.ClickCount++;
                    DialogsServiceLocator.ObsoleteInstance.Info(Localizations.NotI18n($"Click count: {viewModel.ClickCount}"));
                }
            }
        }

        /// <summary>
        /// Both trees get and set this one property, so they read and write the same selection
        /// value.
        /// </summary>
        private DemoTreeElement SelectedItem { get; set; }

        /// <summary>
        /// Only Tree2 reads these options. IsLazy is checked inside the node lambda each time that
        /// lambda runs, whereas the Show* values are passed as plain booleans while CollectControls
        /// builds the tree.
        /// </summary>
        bool IsLazy { get; set; }
        bool ShowToolBar { get; set; }
        bool ShowExpandAll { get; set; } = true;
        bool ShowCollapseAll { get; set; } = true;
        bool ShowFilter { get; set; } = true;
        /// <summary>
        /// Written by BeginDragDrop and read by DragDrop, because DragDrop takes the name from here
        /// and not from the data object.
        /// </summary>
        private string draggedItemName;

        /// <summary>
        /// InitializeTreeNodes assigns static fields, so each new instance replaces the collections
        /// that the node lambdas of earlier instances return.
        /// </summary>
        public UIFrameworkControlsDemoTree(IDialogs dialogs)
        {
            this.dialogs = dialogs;
            InitializeTreeNodes();
        }
        public void CollectControls(IGroup grp)
        {
            grp.AddLabel("Tree with fixed height, default settings and built-in column types. The default column width is to size to content.");
            grp.AddLabel("Note that the 'Editable Text' column is configured to allow editing only odd root nodes and their children.");
            // The lambda reads nodes1 when called, so it returns whatever collection the last
            // constructor built.
            grp.AddTree<DemoTreeElement, DemoTreeItemViewModel>("Tree1", GetColumns1, () => nodes1)
                .Get(() => SelectedItem)
                .Set(value => SelectedItem = value)
                .OnBeginDragDrop(BeginDragDrop)
                .OnDragOver(DragOver)
                .OnDragDrop(DragDrop)
                .OnActivated(nodes => dialogs.Info("Tree items activated: " + EnumerableUtil.CommaSeparated(nodes.Select(node => ((DemoTreeNode)node).Text))));

            grp.AddLabel("Resizable tree with custom column types with absolute and relative widths.");
            var settings = grp.AddTable();
            settings.AddColumn(ColumnWidth.SizeToContent).AddCheckBox("Lazy nodes").Get(() => IsLazy).Set(v => IsLazy = v);
            settings.AddSpacing();
            settings.AddColumn(ColumnWidth.SizeToContent).AddCheckBox("Show toolbar").Get(() => ShowToolBar).Set(v => ShowToolBar = v);
            settings.AddSpacing();
            settings.AddColumn(ColumnWidth.SizeToContent).AddCheckBox("Show expand all").Get(() => ShowExpandAll).Set(v => ShowExpandAll = v);
            settings.AddSpacing();
            settings.AddColumn(ColumnWidth.SizeToContent).AddCheckBox("Show collapse all").Get(() => ShowCollapseAll).Set(v => ShowCollapseAll = v);
            settings.AddSpacing();
            settings.AddColumn(ColumnWidth.SizeToContent).AddCheckBox("Show filter").Get(() => ShowFilter).Set(v => ShowFilter = v);
            // The choice between lazyNodes and nodes2 is made when the framework calls the lambda,
            // not when this line runs.
            grp.AddTree<DemoTreeElement, DemoTreeItemViewModel>("Tree2", GetColumns2, () => IsLazy ? lazyNodes : nodes2)
                .ShowToolBar(ShowToolBar)
                .ShowExpandAll(ShowExpandAll)
                .ShowCollapseAll(ShowCollapseAll)
                .ShowFilter(ShowFilter)
                .Get(() => SelectedItem)
                .Set(value => SelectedItem = value)
                .Resizable(true)
                .OnBeginDragDrop(BeginDragDrop)
                .OnDragOver(DragOver)
                .OnDragDrop(DragDrop)
                .OnActivated(nodes => dialogs.Info("Tree items activated: " + EnumerableUtil.CommaSeparated(nodes.Select(node => ((DemoTreeNode)node).Text))));
        }

        private void BeginDragDrop(object sender, TreeMouseEventArgs<DemoTreeElement, DemoTreeItemViewModel> e)
        {
            var dataObject = new DataObject();
            if (e.Node is DemoTreeNode node)
            {
                // A null Text is stored as empty text, so the drop message never formats a null
                // name.
                draggedItemName = node.Text ?? "";
                // The data is keyed by the node type's full name.
                dataObject.SetObject(node, node.GetType().ToString());
                ((Eto.Forms.Control)sender).DoDragDrop(dataObject, Eto.Forms.DragEffects.Copy | Eto.Forms.DragEffects.Move);
            }
            // The event is marked handled even when the node is not a DemoTreeNode and no drag
            // starts.
            e.Handled = true;
        }

        private void DragOver(object sender, TreeDragEventArgs<DemoTreeElement, DemoTreeItemViewModel> e)
        {
            // Move is requested over every target, whatever the item under the pointer.
            e.Effects = Eto.Forms.DragEffects.Move;
        }

        private void DragDrop(object sender, TreeDragEventArgs<DemoTreeElement, DemoTreeItemViewModel> e)
        {
            // A message appears only when the drop target is a DemoTreeItemViewModel. The source
            // name comes from the most recent BeginDragDrop.
            if (e.DragInfo.Item is DemoTreeItemViewModel targetVM)
            {
                Zenranix.Modeler.Utility.DialogsServiceLocator.ObsoleteInstance.Info(Localizations.NotI18n(
                    $"Item {draggedItemName} has been dropped on item {targetVM.Text}."));
            }
        }

        /// <summary>
        /// GetNodes is called twice, so Tree1 and Tree2 get separate node objects and their Checked
        /// states do not affect each other.
        /// </summary>
        private static void InitializeTreeNodes()
        {
            nodes1 = GetNodes();
            nodes2 = GetNodes();
            lazyNodes = GetLazyNodes();
        }

        /// <summary>
        /// Two check-box columns bind to the same Checked property, and only the first one is
        /// editable. Several columns, including Editable Text, take IsReadOnly, which GetNodes sets
        /// for even root indexes. That leaves odd roots and their children editable, as the Tree1
        /// label states.
        /// </summary>
        private static IEnumerable<ITreeColumn> GetColumns1()
        {
            return new ITreeColumn[]
            {
                new TextTreeColumn(nameof(DemoTreeItemViewModel.Text), toolTipPropertyName: nameof(DemoTreeItemViewModel.ToolTip)) { HeaderText = "Text", Resizable = true },
                new IconTreeColumn(nameof(DemoTreeItemViewModel.Icon), toolTipPropertyName: nameof(DemoTreeItemViewModel.ToolTip)) { HeaderText = "Icon" },
                new CheckBoxTreeColumn(nameof(DemoTreeItemViewModel.Checked), nameof(DemoTreeItemViewModel.IsReadOnly), toolTipPropertyName: nameof(DemoTreeItemViewModel.ToolTip)) { HeaderText = "CheckBox", Width = TreeColumnWidth.Absolute(24), Resizable = false },
                new CheckBoxTreeColumn(nameof(DemoTreeItemViewModel.Checked), nameof(DemoTreeItemViewModel.IsReadOnly), toolTipPropertyName: nameof(DemoTreeItemViewModel.ToolTip)) { HeaderText = "CheckBox", Width = TreeColumnWidth.Absolute(24), Resizable = false, Editable = false },
                new IconTextTreeColumn(nameof(DemoTreeItemViewModel.Icon), nameof(DemoTreeItemViewModel.Text), toolTipPropertyName: nameof(DemoTreeItemViewModel.ToolTip)) { HeaderText = "Icon+Text", Resizable = true },
                new CheckBoxIconTextTreeColumn(nameof(DemoTreeItemViewModel.Checked), nameof(DemoTreeItemViewModel.Icon), nameof(DemoTreeItemViewModel.Text), nameof(DemoTreeItemViewModel.IsReadOnly), toolTipPropertyName: nameof(DemoTreeItemViewModel.ToolTip)) { HeaderText = "CheckBox+Icon+Text", Resizable = true, Wrap = false },
                new LinkTreeColumn(nameof(DemoTreeItemViewModel.LinkText), nameof(DemoTreeItemViewModel.LinkCommand), toolTipPropertyName: nameof(DemoTreeItemViewModel.ToolTip)) { HeaderText = "Link", Resizable = true, Width = TreeColumnWidth.Absolute(100) },
                new TextTreeColumn(nameof(DemoTreeItemViewModel.TextValue), nameof(DemoTreeItemViewModel.IsReadOnly), toolTipPropertyName: nameof(DemoTreeItemViewModel.ToolTip)) { HeaderText = "Editable Text", Resizable = true, Editable = true, Width = TreeColumnWidth.Absolute(100) },
            };
        }

        /// <summary>
        /// The first column has a fixed 200 width. The two custom columns carry relative weights of
        /// 2 and 1.
        /// </summary>
        private static IEnumerable<ITreeColumn> GetColumns2()
        {
            return new ITreeColumn[] {
                new TextTreeColumn(nameof(DemoTreeItemViewModel.Text)) { HeaderText = "Absolute Width", Resizable = true, Width = TreeColumnWidth.Absolute(200) },
                new StaticDemoCustomTreeColumn { HeaderText = "Static Custom Column", Resizable = true, Width = TreeColumnWidth.Relative(2) },
                new InteractiveDemoCustomTreeColumn { HeaderText = "Interactive Custom Column", Resizable = true, Width = TreeColumnWidth.Relative(1) },
            };
        }

        /// <summary>
        /// Builds 20 containers with three children each. Child 1 gets two grandchildren when i % 3
        /// == 0, which happens for i = 0, 3, … 18, so 7 containers, 94 nodes in all. Every
        /// descendant copies its container's read-only flag and tooltip. For example, i = 3 gives
        /// an editable container that has grandchildren.
        /// </summary>
        private static IEnumerable<DemoTreeNode> GetNodes()
        {
            var result = new List<DemoTreeNode>();
            for (var i = 0; i < 20; i++)
            {
                var isReadOnly = i % 2 == 0;
                var toolTip = isReadOnly ? "Read only tree item" : "Editable tree item";
                var node = new DemoTreeNode(new DemoTreeElement(), $"Container {i}", icons[0], "Custom label", isReadOnly, toolTip);
                node.Add(new DemoTreeNode(new DemoTreeElement(), $"Child {i}-0", icons[1], "Custom child label", isReadOnly, toolTip));
                var childNode1 = new DemoTreeNode(new DemoTreeElement(), $"Child {i}-1", icons[1], "Custom child label", isReadOnly, toolTip);
                if ((i % 3) == 0)
                {
                    childNode1.Add(new DemoTreeNode(new DemoTreeElement(), $"Grandchild {i}-1-0", icons[2], "Custom grandchild label", isReadOnly, toolTip));
                    childNode1.Add(new DemoTreeNode(new DemoTreeElement(), $"Grandchild {i}-1-1", icons[2], "Custom grandchild label", isReadOnly, toolTip));
                }
                node.Add(childNode1);
                node.Add(new DemoTreeNode(new DemoTreeElement(), $"Child {i}-2", icons[1], "Custom child label", isReadOnly, toolTip));
                result.Add(node);
            }
            return result;
        }

        /// <summary>
        /// The reset makes each call restart the icon cycle. All four roots use icons[0], and each
        /// lazy node can expand into four more lazy nodes without limit.
        /// </summary>
        private static IEnumerable<DemoTreeNode> GetLazyNodes()
        {
            lazyIconIndex = 0;
            var result = new List<DemoTreeNode>();
            for (var i = 0; i < 4; i++)
            {
                var node = new DemoTreeNode(new DemoTreeElement(), $"Lazy container {i}", icons[lazyIconIndex], "Custom label");
                node.MakeLazy(GetLazyChildNodes);
                result.Add(node);
            }

            return result;

            // The index is advanced before use and wraps after the last icon. Successive calls use
            // icons 1, 2, 0, 1 and so on, and all four children of one call share the same icon.
            List<INode> GetLazyChildNodes()
            {
                if (++lazyIconIndex > icons.Length - 1)
                {
                    lazyIconIndex = 0;
                }

                var result = new List<INode>();
                for (var i = 0; i < 4; i++)
                {
                    var node = new DemoTreeNode(new DemoTreeElement(), $"Lazy child {i}", icons[lazyIconIndex], "Custom label");
                    node.MakeLazy(GetLazyChildNodes);
                    result.Add(node);
                }
                return result;
            }
        }

        /// <summary>
        /// This is static and shared by every lazy node of every instance, so the icon order
        /// follows the order in which nodes are expanded.
        /// </summary>
        private static int lazyIconIndex;

        /// <summary>
        /// These are static and are reassigned by each constructor through InitializeTreeNodes.
        /// </summary>
        private static IEnumerable<INode<DemoTreeElement>> nodes1;
        private static IEnumerable<INode<DemoTreeElement>> nodes2;
        private static IEnumerable<INode<DemoTreeElement>> lazyNodes;
    }
}
