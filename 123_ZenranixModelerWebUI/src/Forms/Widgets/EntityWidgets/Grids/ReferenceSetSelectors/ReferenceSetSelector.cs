using System;
using System.Collections.Generic;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.DomainModels.Paths;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.Elements;
using Zenranix.Modeler.WebUI.Forms.MicroflowSettingss;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.DataSources;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.Grids.ColumnGrids;
using Zenranix.Modeler.XPathConstraints;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.Grids.ReferenceSetSelectors
{
	using DataSource = Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.DataSources.DataSource;

	/// <summary>
	/// A grid that shows the objects a reference set of the context object refers to, as rows of
	/// columns; its control bar adds and removes references. The objects that can be added are
	/// limited by an XPath constraint and by the paths they are constrained by.
	/// </summary>
	[ModelClass("Forms", "ReferenceSetSelector", SdkName = "Pages$ReferenceSetSelector")]
	public sealed class ReferenceSetSelector : ColumnGrid
	{
		private readonly UndoAware<XPathConstraint> _xPathConstraint;
		private readonly UndoAwareList<EntityPath> constrainedBy;
		private MicroflowSettings onChangeMicroflowSettings;

		public ReferenceSetSelector(IWidgetContainer container) : base(container)
		{
			_xPathConstraint = new UndoAware<XPathConstraint>(this, null);
			constrainedBy = new UndoAwareList<EntityPath>(this);
			onChangeMicroflowSettings = new MicroflowSettings(this, null);
		}

		/// <summary>
		/// With init the selector gets its default data source, as a selector placed on a page does.
		/// </summary>
		public ReferenceSetSelector(IWidgetContainer container, bool init) : this(container)
		{
			if (init)
				UndoManager.JustDo(this, InitializeDataSource);
		}

		[ModelProperty("XPathConstraint", RetentionType.Persistent, SdkName = "xPathConstraint")]
		public XPathConstraint XPathConstraint
		{
			get { return _xPathConstraint.Value; }
			set { UndoManager.PropDo(this, "XPath constraint", () => _xPathConstraint.Value = value); }
		}

		[ModelProperty("ConstrainedBy", RetentionType.Storage, SdkName = "constrainedBy")]
		public UndoAwareList<EntityPath> ConstrainedBy
		{
			get { return constrainedBy; }
		}

		[ModelProperty("OnChangeMicroflowSettings", RetentionType.Normal)]
		public MicroflowSettings OnChangeMicroflowSettings
		{
			get { return onChangeMicroflowSettings; }
			set { onChangeMicroflowSettings = value; }
		}

		public override IList<Type> AllowedDataSources => new[] { typeof(ReferenceSetSource) };

		protected override DataSource GetDefaultDataSource() => new ReferenceSetSource(this, null);

		public override string GetNamePrefix() => "referenceSetSelector";

		public override string GetHelpPageName() => "reference-set-selector";
	}
}
