/*
 * Models a template grid together with its contents element. The grid owns one
 * TemplateGridContents, created in the private constructor, and stores the number of rows and
 * columns per page; with the defaults that is 3 rows of 2. The contents element owns the widget
 * list shown for each object, and its Widget property treats that list as a single slot. Check
 * requires at least one row and one column. Removing the contents child leaves Contents null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels.Paths;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.Elements;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.DataSources;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.Grids.Common;
using Zenranix.Modeler.WebUI.Forms.Common;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.Grids.TemplateGrids
{
	using DataSource = Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.DataSources.DataSource;

	/// <summary>
	/// A grid that shows each object with the same widgets (its contents), laid out in a number of
	/// columns and rows per page.
	/// </summary>
	[ModelClass("Forms", "TemplateGrid", SdkName = "Pages$TemplateGrid")]
	public sealed class TemplateGrid : Grid
	{
		public const int DEFAULT_NUMBER_OF_ROWS = 3;
		public const int DEFAULT_NUMBER_OF_COLUMNS = 2;

		private readonly UndoAware<TemplateGridContents> _contents;
		private readonly UndoAware<int> _numberOfRows;
		private readonly UndoAware<int> _numberOfColumns;

		/// <summary>
		/// Contents is created through its setter so that the new element's Container is this grid.
		/// </summary>
		private TemplateGrid(IWidgetContainer container) : base(container)
		{
			_contents = new UndoAware<TemplateGridContents>(this, null);
			_numberOfRows = new UndoAware<int>(this, DEFAULT_NUMBER_OF_ROWS);
			_numberOfColumns = new UndoAware<int>(this, DEFAULT_NUMBER_OF_COLUMNS);
			Contents = new TemplateGridContents(this);
		}

		/// <summary>
		/// With init the grid gets its default data source, as a grid placed on a page does.
		/// </summary>
		public TemplateGrid(IWidgetContainer container, bool init) : this(container)
		{
			// init runs the base class's InitializeDataSource inside UndoManager.JustDo; without
			// init no data source is set here.
			if (init)
				UndoManager.JustDo(this, InitializeDataSource);
		}

		[ModelProperty("Contents", RetentionType.Owned, SdkName = "contents")]
		public TemplateGridContents Contents
		{
			get { return _contents.Value; }
			set
			{
				_contents.Value = value;
				if (value != null)
					value.Container = this;
			}
		}

		[ModelProperty("NumberOfRows", RetentionType.Persistent, SdkName = "numberOfRows", IsPublic = true)]
		public int NumberOfRows
		{
			get { return _numberOfRows.Value; }
			set { _numberOfRows.Value = value; }
		}

		[ModelProperty("NumberOfColumns", RetentionType.Persistent, SdkName = "numberOfColumns", IsPublic = true)]
		public int NumberOfColumns
		{
			get { return _numberOfColumns.Value; }
			set { _numberOfColumns.Value = value; }
		}

		/// <summary>
		/// A new array on each read. Unlike a data view, a template grid also accepts an
		/// AssociationSource.
		/// </summary>
		public override IList<Type> AllowedDataSources => new[] { typeof(GridXPathSource), typeof(MicroflowSource), typeof(NanoflowSource), typeof(AssociationSource) };

		/// <summary>
		/// The default source is a GridXPathSource with no further setting (null second argument).
		/// </summary>
		protected override DataSource GetDefaultDataSource() => new GridXPathSource(this, null);

		public override string GetNamePrefix() => "templateGrid";

		public override void RemoveChild(IFormsElement child)
		{
			// Base removal runs first; then, if the child is the contents element, Contents
			// becomes null, and readers of Contents must expect that.
			base.RemoveChild(child);
			if (child == Contents)
				Contents = null;
		}

		/// <summary>
		/// Values of 0 or below are errors, and both errors can be reported together, each at its
		/// own property.
		/// </summary>
		public override void Check(IProblems problems)
		{
			base.Check(problems);
			if (NumberOfRows < 1)
				problems.LegacyAddError("The number of rows of the template grid must be at least 1.").AtProperty(this, "Number of rows");
			if (NumberOfColumns < 1)
				problems.LegacyAddError("The number of columns of the template grid must be at least 1.").AtProperty(this, "Number of columns");
		}

		public override string GetHelpPageName() => "template-grid";
	}

	/// <summary>
	/// The widgets a template grid shows for each of its objects.
	/// </summary>
	[ModelClass("Forms", "TemplateGridContents", SdkName = "Pages$TemplateGridContents")]
	public sealed class TemplateGridContents : FormsElement<TemplateGrid>, IWidgetContainer
	{
		/// <summary>
		/// Owned widgets shown for every object of the grid.
		/// </summary>
		private readonly UndoAwareList<Widget> widgets;

		public TemplateGridContents(TemplateGrid container) : base(container)
		{
			widgets = new UndoAwareList<Widget>(this);
		}

		[ModelProperty("Widgets", RetentionType.Owned, SdkName = "widgets", Mergeable = true, IsPublic = true)]
		public IList<Widget> Widgets => widgets;

		/// <summary>
		/// The one widget of the contents; setting it replaces all widgets.
		/// </summary>
		public Widget Widget
		{
			// Returns the first widget, or null when the list is empty.
			get { return widgets.FirstOrDefault(); }
			set
			{
				// All widgets are cleared first, so setting a widget on contents holding three
				// leaves one, and setting null leaves none.
				widgets.Clear();
				if (value != null)
				{
					widgets.Add(value);
					value.Container = this;
				}
			}
		}

		public void RemoveChild(IFormsElement child)
		{
			// Only widgets are removed; other child kinds are ignored.
			if (child is Widget widget)
				widgets.Remove(widget);
		}

		public void ReplaceChild(IWidget child, IEnumerable<IWidget> replacements, bool fix = true)
		{
			ElementUtil.ReplaceChild(this, widgets, child, replacements);
		}
	}
}
