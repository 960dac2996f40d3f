/*
 * Draws and edits the search bar of a list view in the form editor, backed by the list view's
 * database source. Paint lists the descriptions of the source's SearchPaths in a header box.
 * EditProperties opens a SearchBarForm only once the list view's entity path resolves. As a
 * connector and drag-drop target, the view offers the entity's member tree limited to searchable
 * attribute types, accepts only AttributePath objects, and appends a dropped path to SearchPaths
 * as one undo step.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.DomainModels.Paths;
using Zenranix.Modeler.FormEditorControls;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Trees;
using Node = Zenranix.Modeler.Controls.Tree.Node;
using Zenranix.Modeler.WebUI.Forms.Common;
using Zenranix.Modeler.WebUI.Forms.Elements;
using Zenranix.Modeler.WebUI.Forms.Exporter;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.DataSources;
using Zenranix.Modeler.Undo;
using StyleSheet = Zenranix.Modeler.Theming.StyleSheet;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.ListViews
{
  internal class SearchBarView : FormsView<SearchBarView>, IDeterminesHeight, IFormsView, IConnectorTarget, IDragDropTarget
	{
		private const int TEXT_PADDING = 2;

        private static readonly Brush HeaderTextBrush = StyleSheet.BoundObjectTextBrush;
        private static readonly Font HeaderFont = StyleSheet.BoundObjectFont;

        /// <summary>
        /// Shared with SearchBarForm and with drops; its SearchPaths list is the only state this
        /// view changes.
        /// </summary>
        private readonly ListViewDatabaseSource source;

		public SearchBarView(ListViewView container, ListViewDatabaseSource source) : base(container)
		{
			this.source = source;
		}

		public override void Paint(Graphics graphics)
		{
			base.Paint(graphics);

			graphics.FillRectangle(StyleSheet.BoundObjectBackGroundBrush, Rectangle);
			graphics.DrawRectangle(FormsDraw.LinePen, Rectangle);

			// Example: two paths described as A and B give "Search on: [A, B]"; an empty list
			// gives "Search on: [...]".
			List<string> paths = source.SearchPaths.Select(p => p.GetDescription()).ToList(); 
			string text = string.Format("Search on: [{0}]", paths.Any() ? string.Join(", ", paths) : "...");
			graphics.DrawString(text, HeaderFont, HeaderTextBrush, Rectangle.X + 2, Rectangle.Y + 2);
		}

		/// <summary>
		/// Width takes all of maxWidth and height is one text box, so the bar does not grow with
		/// the number of paths.
		/// </summary>
		public Size CalculateSizeInner(Graphics graphics, int maxWidth)
		{
			return new Size(maxWidth, FormsDraw.ComputeTextBoxHeight(graphics));
		}

        /// <summary>
        /// Narrows the base container to ListViewView so that its Element can be read.
        /// </summary>
        private ListViewView ContainerView
        {
            get { return (ListViewView)base.ContainerView; }
        }

		protected override IDocumentObjectForm GetPropertiesFormObject()
		{
			return new SearchBarForm(source, this);
		}

		public override void EditProperties()
		{
			// Resolves the endpoint of the source's entity path against the list view's element. A
			// null result, whether from no path or from no resolved endpoint, shows a notice
			// instead of the form.
			if (((IEntityPathContainer)source).EntityPath.Apply(path => path.EndPointId.ApplyResolve(ContainerView.Element)) == null)
			{
				Dialogs.Info("Please select an entity for the list view first.");
			}
			else
			{
				base.EditProperties();
			}
		}

		public override string GetDescription(bool includeName, bool lower, bool includeContainer)
		{
			// Example: with includeContainer and lower set, the result is "search bar of "
			// followed by the list view's type and name.
			string text = "Search bar";
			if (includeContainer) text += " of " + Description.TypeAndName(ContainerView.Element, true, true);
			return lower ? text.LowerCaseFirst() : text;
		}

		/// <summary>
		/// Every search bar counts as equal in content, and the constant hash code below agrees
		/// with that.
		/// </summary>
		protected override bool ContentsEquals(SearchBarView other)
		{
			return true;
		}

		protected override int ContentsHashCode
		{
			get { return 0; }
		}

        int IFormsView.Width
        {
            get { return Width; }
            set { Width = value; }
        }

        int IFormsView.Height
        {
            get { return Height; }
            set { Height = value; }
        }

        /// <summary>
        /// Returns at most one root node: the entity's searchable attributes and any associations,
        /// then one level deeper the associated entity's searchable attributes and its
        /// associations. A list view with no entity yields an empty list, and disableReason is left
        /// as it was.
        /// </summary>
        public List<Node> GetConnectorNodes(ref string disableReason)
        {
            var nodes = new List<Node>();

            var entity = ContainerView.Element.GetEntity();
            if (entity != null)
            {
                nodes.Add(entity.GetMemberTree(null,
                    // Include the attribute and its associations
                    new MemberTreeConfig
                    {
                        IncludeAttributes = true,
                        AllowedAttributeTypes = ListViewDatabaseSource.AllowedSearchTypes,
                        AllowedAssociationTypes = AllowedAssociationType.All,
                        AllowArbitraryAssociations = true,
                        
                        // Include the second entity's attributes and subsequent associations
                        AssociatedConfig = new MemberTreeConfig
                        {
                            IncludeAttributes = true,
                            AllowedAttributeTypes = ListViewDatabaseSource.AllowedSearchTypes,
                            AllowedAssociationTypes = AllowedAssociationType.All,
                            AllowArbitraryAssociations = true
                        }
                    }));
            }

            return nodes;
        }

        /// <summary>
        /// Only attribute paths pass; any other object, and null, fails with the message.
        /// </summary>
        public Result Accepts(object obj)
        {
            var attributePath = obj as AttributePath;
            if (attributePath == null)
            {
                return Result.Failure("Search bar only accepts attribute paths.");
            }

            return Result.Success();
        }

        public void Drop(object obj, Point location)
        {
            // Drop repeats the type test, so any object that is not a path is ignored. Paths
            // already in the list are not checked for and are appended again.
            var attributePath = obj as AttributePath;
            if (attributePath != null)
            {
                // The add is one undoable step labelled "drop attribute".
                UndoManager.Do(this, "drop attribute", () =>
                {
                    source.SearchPaths.Add(attributePath);
                });
            }
        }
	}
}
