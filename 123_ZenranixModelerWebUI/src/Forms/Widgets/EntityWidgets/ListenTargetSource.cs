/*
 * Provides a data source that takes its object from another widget on the same page, which it
 * identifies by that widget's name. The name is stored undo-aware and persisted with the file. An
 * empty name means no target. ListenTargetWidget looks the name up in the document. EntityId,
 * Check and the combo box in CollectControls all depend on that lookup, and WriteProperties
 * exports the name for the runtime to resolve.
 */
using System;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.Common;
using Zenranix.Modeler.WebUI.Forms.Documents.Bases;
using Zenranix.Modeler.WebUI.Forms.Exporter;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.DataSources;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.Grids.Common;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.ListViews;
using Zenranix.Common;
using Newtonsoft.Json;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets {
	[ModelClass("Forms", "ListenTargetSource")]
	[UIName("Listen to widget")]
	class ListenTargetSource : DataSource
	{
		private readonly UndoAware<string> _listenTarget;

		[UsedImplicitly]
		public ListenTargetSource(EntityWidget container)
			: this(container, "")
		{
		}

		public ListenTargetSource(EntityWidget container, string listenTarget)
			: base(container)
		{
			_listenTarget = new UndoAware<string>(this, listenTarget);
		}

		[ModelProperty("ListenTarget", RetentionType.File)]
		public string ListenTarget
		{
			get { return _listenTarget.Value; }
			set { _listenTarget.Value = value; }
		}

		[ModelProperty("NewListenTarget", RetentionType.Not)]
		public string OldListenTargetId { get; set; }

		/// <summary>
		/// Returns false for every info passed in.
		/// </summary>
		public bool CheckSecurity(ISecurityCheckInfo info)
		{
			return false;
		}

		public override EntityIdentifier EntityId
		{
			// The entity is not stored here. It follows whatever entity the target widget
			// currently has.
			get { return ListenTargetWidget.Apply(grid => grid.EntityId); }
		}

		public override bool Check(IProblems problems)
		{
			// The checks stop at the first failure, in this order: empty name, no matching widget,
			// target inside the container, target without an entity. The last case adds no problem
			// of its own.
			if (ListenTarget =="")
			{
				problems.LegacyAddError("No listen target specified.").At(this);
				return false;
			}

			var w = ListenTargetWidget;
			if (w == null)
			{
				problems.LegacyAddError("Listen target '{0}' is not a grid, a reference set selector or a list view.", ListenTarget).AtProperty(this, "Listen target");
				return false;
			}

			// Listening to a widget inside the data view's own container is rejected. The combo
			// box in CollectControls leaves such widgets out for the same reason.
			if (w.IsContainedBy(Container))
			{
				problems.LegacyAddError("Data view cannot listen to a control inside itself.").AtProperty(this, "Listen target");
				return false;
			}

			if (w.GetEntity() == null)
				return false;

			return true;
		}

		internal EntityWidget ListenTargetWidget
		{
			get
			{
				var doc = GetDocument();
				// With an empty name or no document there is nothing to look up. Otherwise the
				// first EntityWidget with that name wins, and same-named widgets of other kinds
				// are skipped.
				if (ListenTarget == "" || doc == null)
					return null;
				return ((FormBase)doc).GetWidgets(ListenTarget).OfType<EntityWidget>().FirstOrDefault();
			}
		}

		protected override LocalizableString GetDescriptionDetails()
		{
			// For example, the name "customerGrid" gives ", listens to widget 'customerGrid'". An
			// empty name gives empty text.
			return ListenTarget == "" ? LocalizableString.Empty : Localizations.NotI18n(String.Format(", listens to widget '{0}'", ListenTarget));
		}

		/// <summary>
		/// No widget is listened to while the target name is empty.
		/// </summary>
		public override bool IsEmpty => ListenTarget == "";

		/// <summary>
		/// The runtime finds the widget listened to by its name.
		/// </summary>
		public override void WriteProperties(IExportContext context, JsonWriter writer)
		{
			writer.WriteProperty("type", "listen");
			writer.WriteProperty("listenTarget", ListenTarget);
		}

		public override object GetConnectorObject()
		{
			return null;
		}

		public override void CollectControls(IGroup grp)
		{
			// Offers only list views and grids from the whole document, minus every entity widget
			// under this source's container. A null entry is added and shown as "(none)"; choosing
			// it stores an empty name, which IsEmpty treats as no target. The getter shows the
			// first candidate whose name equals ListenTarget.
			var containedWidgets = ((StorageObject)Container).GetAllStorageObjects<EntityWidget>();
			var candidates = ((StorageObject)Container.GetDocument()).GetAllStorageObjects<EntityWidget>()
				.Where(e => e is ListView || e is Grids.Common.Grid)
				.Where(e => !containedWidgets.Contains(e));
			var widgets = candidates.Append(null).ToList();
			grp.AddComboBox("Listen target", widgets, widget => widget.Apply(g => g.TypeAndName(), "(none)"))
				.Get(() => widgets.FirstOrDefault(widget => widget.Apply(g => g.Name == ListenTarget)))
				.Set(widget => ListenTarget = widget.Apply(g => g.Name, ""));
		}
	}
}
