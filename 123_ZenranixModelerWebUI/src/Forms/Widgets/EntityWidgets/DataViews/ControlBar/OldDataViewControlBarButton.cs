/*
 * Abstract base for data view control bar buttons, adding a stored tab index and typed access to
 * the owning control bar.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.ButtonBars;
using Zenranix.Modeler.WebUI.Forms.ControlBars;
using Zenranix.Modeler.WebUI.Forms.Exporter;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.DataViews.ControlBar
{
	[ModelClass("Forms", "DataViewControlBarButton")]
	public abstract class OldDataViewControlBarButton : ControlBarButton, ITabIndex
	{
		protected OldDataViewControlBarButton(IControlBar container) : base(container)
		{
		}

		/// <summary>
		/// Hides the base Container with a cast, so reading it throws InvalidCastException if the
		/// button's container is any other kind of control bar.
		/// </summary>
		public new OldDataViewControlBar Container
		{
			get
			{
				return (OldDataViewControlBar)base.Container;
			}
		}

		[ModelProperty("TabIndex", RetentionType.Container)]
		public int TabIndex { get; set; }

		public override string GetNamePrefix()
		{
			return "unused";
		}

		public override IEntity FindConditionEntity()
		{
			// Visibility conditions resolve against the entity of the data view that owns this
			// button's control bar.
			return this.Container.Container.GetEntity();
		}
	}
}
