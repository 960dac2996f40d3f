using System;
using System.Collections.Generic;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.ControlBars;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.Grids.Common.SearchBars.SingleSearchFields;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.Grids.Common.SortBars;
using Zenranix.Modeler.XPathConstraints;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.Grids.Common.SearchBars.DropDownSearchFields
{
	/// <summary>
	/// A search field the user fills by picking from a drop-down: the values of an enumeration or
	/// boolean, or the objects of the entity an association leads to (constrained by the XPath
	/// constraint and ordered by the sort bar).
	/// </summary>
	[ModelClass("Forms", "DropDownSearchField", SdkName = "Pages$DropDownSearchField")]
	public sealed class DropDownSearchField : SingleSearchField, IGridSortBarContainer, IXPathConstraintContextProvider
	{
		private static readonly Type[] allowedTypes = new[]
		{
			typeof(EnumerationAttributeType),
			typeof(BooleanAttributeType)
		};

		private readonly UndoAware<bool> _allowMultipleSelect;
		private readonly UndoAware<XPathConstraint> _xPathConstraint;
		private readonly UndoAware<GridSortBar> _sortBar;

		public DropDownSearchField(SearchBar searchBar, string languageCode) : this(searchBar)
		{
			UndoManager.JustDo(this, () => Init(languageCode));
		}

		private DropDownSearchField(IControlBar container) : base(container)
		{
			_allowMultipleSelect = new UndoAware<bool>(this, false);
			_xPathConstraint = new UndoAware<XPathConstraint>(this, null);
			_sortBar = new UndoAware<GridSortBar>(this, null);
			UndoManager.JustDo(this, () => SortBar = new GridSortBar(this));
		}

		[ModelProperty("AllowMultipleSelect", RetentionType.Persistent, SdkName = "allowMultipleSelect", IsPublic = true)]
		public bool AllowMultipleSelect
		{
			get { return _allowMultipleSelect.Value; }
			set { _allowMultipleSelect.Value = value; }
		}

		[ModelProperty("XPathConstraint", RetentionType.Hash, SdkName = "xPathConstraint", Optional = true)]
		public XPathConstraint XPathConstraint
		{
			get { return _xPathConstraint.Value; }
			set { _xPathConstraint.Value = value; }
		}

		[ModelProperty("SortBar", RetentionType.Owned, SdkName = "sortBar")]
		public GridSortBar SortBar
		{
			get { return _sortBar.Value; }
			set
			{
				_sortBar.Value = value;
				if (value != null)
					value.Container = this;
			}
		}

		/// <summary>
		/// The entity the drop-down lists objects of: where the attribute's associations lead.
		/// </summary>
		public EntityIdentifier EntityId
		{
			get { return AttributePath.Apply(p => p.EntityPath.EndPointId); }
		}

		/// <summary>
		/// The constraint narrows the objects the drop-down lists, those of EntityId.
		/// </summary>
		public IXPathConstraintContext GetXPathConstraintContext()
		{
			return new XPathConstraintContext(this, EntityId.ApplyResolve(this));
		}

		/// <summary>
		/// Over associations any attribute type can be listed; on the grid's own entity only
		/// enumerations and booleans have a fixed set of values to pick from.
		/// </summary>
		public override IEnumerable<Type> GetAllowedTypes(bool hasSteps)
		{
			return hasSteps ? new[] { typeof(AttributeTypeBase) } : allowedTypes;
		}

		public override string GetHelpPageName()
		{
			return "search-bar";
		}
	}
}
