/*
 * Compares a diffable document with its base version in one dialog. The left side holds a tree of
 * changed objects and the right side a property grid for the selected object. The tree nodes come
 * from the diffing nodes retriever. Property values are read by walking each object's registered
 * form specification into flat category, name and value records. Selecting a node, or toggling the
 * changed-only checkbox, goes through ShowProperties, which collects base and current values,
 * merges them and rebuilds the grid grouped by category, with the view model's CurrentNode keeping
 * track of which node is on show.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Eto.Drawing;
using Eto.Forms;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Controls.Tree;
using Zenranix.Modeler.Core.View.FormRegistry;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.UIFramework.PropertyGrid;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.VersionControl;
using Zenranix.Modeler.VersionControl.Status;
using Zenranix.Common;
using Zenranix.Modeler.Controls.Dialogs;
using HorizontalAlignment = Eto.Forms.HorizontalAlignment;
using VerticalAlignment = Eto.Forms.VerticalAlignment;

namespace Zenranix.Modeler.VersionControl.Diffing
{
    public class DiffingForm : DialogBase
    {
        public override bool CanBeOwner => true;

        public override bool SendAnalyticsEventOnOpen => false;

        [NotNull]
        private readonly IFormRegistry formRegistry;

        /// <summary>
        /// Storage objects of the base document, read once in the constructor. ShowProperties looks
        /// objects up here by ID to get their state before the change.
        /// </summary>
        [NotNull]
        private readonly IEnumerable<IDocumentObject> baseObjects;

        [NotNull]
        private readonly IPropertiesMerger propertiesMerger; 

        [NotNull]
        private readonly DiffingViewModel diffingViewModel;

        /// <summary>
        /// Cleared and refilled on every ShowProperties call, with one item per property category.
        /// </summary>
        [NotNull]
        private readonly StackLayout propertiesGrid = new StackLayout
        {
            BackgroundColor = Colors.White,
            VerticalContentAlignment = VerticalAlignment.Stretch,
            HorizontalContentAlignment = HorizontalAlignment.Stretch
        };

        [NotNull]
        private readonly TableLayout propertyGridContainer = new TableLayout();

        [NotNull]
        private readonly Panel headerRow;

        public DiffingForm([NotNull] IFormRegistry formRegistry, [NotNull] IDiffingNodesRetriever diffingNodesRetriever,
            [NotNull] IPropertiesMerger propertiesMerger, [NotNull] IDocumentComparerFactory documentComparerFactory,
            [NotNull] ISupportsTreeDiff diffable)
        {
            this.formRegistry = formRegistry;
            this.propertiesMerger = propertiesMerger;
            this.MinimumSize = new Size(940, 600);
            this.Resizable = true;

            var nodes = diffingNodesRetriever.GetDocumentNodes(diffable);
            // The comparer is asked here only for its base document; the tree nodes come
            // separately from the retriever.
            this.baseObjects = documentComparerFactory.Create(diffable).GetBaseDocument().GetAllStorageObjects<IDocumentObject>();

            this.diffingViewModel = new DiffingViewModel(nodes);
            this.diffingViewModel.SelectionChanged += DiffingViewModelOnSelectionChanged;

            // Grid parts take the changed-only flag when they are built, so toggling it has to
            // rebuild the grid for the node already shown.
            Binding.AddPropertyEvent<DiffingViewModel, bool>(
                this.diffingViewModel,
                vm => vm.ShowOnlyChangedProperties,
                ShowOnlyChangedPropertiesSelectionOnPropertyChanged
            );

            var tree = new Tree<IObjectDescriptor>(this.diffingViewModel);

            this.Title = diffable.ToString();
            this.headerRow = CreateHeaderRow();

            var onlyShowChangedPropsCheckbox = new CheckBox {Text = "Show only changed properties", Height = 30};
            onlyShowChangedPropsCheckbox.Bind(cb => cb.Checked, this.diffingViewModel, vm => vm.ShowOnlyChangedProperties);

            this.propertyGridContainer.Rows.Add(onlyShowChangedPropsCheckbox);
            this.propertyGridContainer.Rows.Add(this.headerRow);
            this.propertyGridContainer.Rows.Add(new Scrollable
            {
                Content = this.propertiesGrid,
                ExpandContentHeight = true,
                Border = BorderType.None
            });

            this.Content = new Splitter
            {
                Panel1 = tree,
                Panel1MinimumSize = 400,
                Panel2 = this.propertyGridContainer,
            };
            // Eto fires the abort button on Escape, so Escape closes the dialog.
            this.AbortButton = new Button((b, c) => this.Close());
        }

        private void ShowOnlyChangedPropertiesSelectionOnPropertyChanged(object sender, EventArgs e)
        {
            // CurrentNode stays null until some node has been shown, in which case ShowProperties
            // returns without touching the grid.
            ShowProperties(this.diffingViewModel.CurrentNode);
        }

        private void DiffingViewModelOnSelectionChanged([NotNull] IEnumerable<INode<IObjectDescriptor>> selectedNodes)
        {
            // Only the first selected node is displayed; an empty selection gives null and leaves
            // the grid as it was.
            ShowProperties(selectedNodes.FirstOrDefault());
        }

        private void ShowProperties([CanBeNull] INode<IObjectDescriptor> selectedNode)
        {
            var selectedObject = selectedNode?.Object;
            // Returning here leaves both the previous grid and CurrentNode unchanged.
            if (selectedObject == null)
            {
                return;
            }

            this.diffingViewModel.CurrentNode = selectedNode;

            // Empty arrays stand for a side with no object. In all three cases below,
            // mineProperties is filled only from baseObjects and baseProperties only from the
            // descriptor's own DocumentObject, and the merger receives them in that order.
            IList<PropertyData> mineProperties = new PropertyData[] { };
            IList<PropertyData> baseProperties = new PropertyData[] { };

            switch (selectedNode.Object)
            {
                case DeletedObjectDescriptor deleted:
                {
                    // SingleOrDefault throws if two base objects share the ID; if none matches,
                    // both lists stay empty and an empty pair is merged.
                    var baseObject = baseObjects.SingleOrDefault(bo => bo.ID == deleted.DocumentObject.ID);
                    if (baseObject != null)
                    {
                        mineProperties = this.GetObjectProperties(baseObject);
                    }
                    break;
                }
                case AddedObjectDescriptor added:
                {
                    // An added object has no base counterpart, so only its own values are
                    // supplied.
                    baseProperties = GetObjectProperties(added.DocumentObject);
                    break;
                }
                default:
                {
                    // Handles every other descriptor; an object missing from the base gets only
                    // its current values, the same as an added object.
                    var baseObject = this.baseObjects.SingleOrDefault(bo => bo.ID == selectedObject.DocumentObject.ID);

                    if (baseObject == null)
                    {
                        baseProperties = this.GetObjectProperties(selectedObject.DocumentObject);
                    }
                    else
                    {
                        baseProperties = this.GetObjectProperties(selectedObject.DocumentObject);
                        mineProperties = this.GetObjectProperties(baseObject);
                    }

                    break;
                }
            }

            var mergedProperties = propertiesMerger.MergeProperties(mineProperties, baseProperties);
            this.ResetPropertyGrid(mergedProperties, selectedNode);
        }

        private void ResetPropertyGrid([NotNull] [ItemNotNull] IEnumerable<IPropertyDescriptor> changedProperties,
            [NotNull] INode<IObjectDescriptor> selectedNode)
        {
            this.propertiesGrid.Items.Clear();
            // Replaces the whole grid, so collapsed or expanded state from the previous node is
            // not kept.
            this.propertiesGrid.Items.AddRange(this.CreateExpanderPropertiesGrid(
                changedProperties,
                selectedNode));
        }

        [NotNull]
        private static Panel CreateHeaderRow()
        {
            void AddHeaderItem(StackLayout row, [NotNull]string value)
            {
                row.Items.Add(new StackLayoutItem(
                    new Panel
                    {
                        Padding = new Padding(5, 0, 0, 0),
                        Content = new Label { Text = value }
                    }, true));
            }

            // Each header cell is added with expand set, so the three columns share the width
            // equally.
            var headerItems = new StackLayout {Style = "DiffingGridHeaderStyle"};
            AddHeaderItem(headerItems, "Property");
            AddHeaderItem(headerItems, "Original Value");
            AddHeaderItem(headerItems, "New Value");

            // The border is added by making a bigger black panel with the background colored child panel inside of it.   
            return new Panel
            {
                BackgroundColor = Color.Parse("#000000"),
                Padding = new Padding(0, 0, 0, 1),
                Content = new Panel {Content = headerItems}
            };
        }

        [NotNull]
        [ItemNotNull]
        private List<PropertyData> GetObjectProperties([NotNull] IDocumentObject selectedObject)
        {
            var document = this.formRegistry.GetForm(selectedObject);
            var controls = document.GetControls();
            var propertyData = new List<PropertyData>();
            // The walk starts with an empty category, so properties outside any tab page or group
            // box are filed under an empty category.
            HandleGroup(controls, string.Empty, propertyData);

            return propertyData;
        }

        [NotNull]
        [ItemNotNull]
        [Pure]
        private IEnumerable<StackLayoutItem> CreateExpanderPropertiesGrid(
            [NotNull] [ItemNotNull] IEnumerable<IPropertyDescriptor> properties,
            [NotNull] INode<IObjectDescriptor> selectedNode)
        {
            // One part per category, sorted by category name: properties in Size and General
            // become two parts with General first. The checkbox value at this moment is passed
            // into each part.
            return from d in properties.GroupBy(p => p.Category)
                orderby d.Key
                select new StackLayoutItem(
                    new PropertyGridFormPart(d.Key, d, selectedNode, diffingViewModel.ShowOnlyChangedProperties));
        }

        private static void HandleGroup([NotNull] IGroup grp, [NotNull] string currentCategory,
            [NotNull] [ItemNotNull] IList<PropertyData> properties)
        {
            // Reassigning the parameter affects only this group and what it contains; sibling
            // groups keep their caller's category.
            if (grp is TabPageSpec tabPageSpec)
            {
                currentCategory = tabPageSpec.Caption;
            }

            foreach (var formElement in grp.Elements)
            {
                HandleElement(formElement, currentCategory, properties);
            }
        }
        
        private static void HandleElement([NotNull] FormElement formElement, [NotNull] string currentCategory,
            [NotNull] [ItemNotNull] IList<PropertyData> properties)
        {
            // Web-only elements are skipped together with every group nested inside them.
            if (formElement.Target == Target.WebUI)
            {
                return;
            }

            if (formElement is IPropertyGridProperty pgp)
            {
                // Recorded under the category in force before any group-box caption below, so a
                // caption applies only to nested groups.
                var propertyData = pgp.ToPropertyInfo(currentCategory);
                var item = new PropertyData(currentCategory, propertyData.PropertyName, propertyData.GetUserValue());
                properties.Add(item);
            }

            // For example tab General, then group box Size, then property Width produces
            // PropertyData with category Size and name Width.
            if (formElement is GroupBoxSpec gbp)
            {
                currentCategory = gbp.Caption;
            }

            foreach (var currentGrp in formElement.Groups)
            {
                HandleGroup(currentGrp, currentCategory, properties);
            }
        }
    }
}
