/*
 * Defines the shared base for data view control bar buttons, the cancel button, and the common
 * properties form. The base records tab index changes through the undo manager. It derives "is
 * close button" from the bar's single CloseButton pointer. Each subclass must turn itself into a
 * regular page button, using CopyCommonProperties for the shared fields. The form adds a tab index
 * spinner and a close-button Yes/No choice to the base control groups, and both write through the
 * button's properties.
 */
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.WebUI.Forms.Actions;
using Zenranix.Modeler.WebUI.Forms.ButtonBars;
using Zenranix.Modeler.WebUI.Forms.ControlBars;
using Zenranix.Modeler.WebUI.Forms.Common;
using Zenranix.Modeler.WebUI.Forms.ConditionSettings;
using Zenranix.Modeler.WebUI.Forms.Icons;
using Zenranix.Modeler.WebUI.Forms.MicroflowSettingss;
using Zenranix.Modeler.WebUI.Forms.Widgets.Buttons;
using Zenranix.Modeler.WebUI.Forms.Widgets.Buttons.ActionButtons;
using Zenranix.Modeler.WebUI.Forms.Widgets.Buttons.BackButtons;
using Zenranix.Modeler.WebUI.Forms.Widgets.Buttons.CancelButtons;
using Zenranix.Modeler.WebUI.Forms.Widgets.Buttons.SaveButtons;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.Grids.Common.ControlBars;
using Zenranix.Modeler.Common;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using Zenranix.Modeler.FormEditorControls;
using Zenranix.Modeler.Common.Tasks;
using Zenranix.Modeler.UIFramework;
using System.Diagnostics.CodeAnalysis;
using Zenranix.Modeler.Undo;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.DataViews.ControlBar
{
	[ModelClass("Forms", "DataViewControlBarButton")]
	[DefaultProperty("Caption")]
	public abstract class DataViewControlBarButton : ControlBarButton, ITabIndex
	{
		/// <summary>
		/// Starts at 0 and is read and written through TabIndex.
		/// </summary>
		private readonly UndoAware<int> _tabIndex;

		/// <summary>
		/// Each subclass builds its own regular button type inside the data view.
		/// </summary>
		public abstract Button ToNormalButton();

		protected DataViewControlBarButton(DataViewControlBar container, string englishCaption, string dutchCaption, bool init) : base(container, englishCaption, dutchCaption, init)
		{
			_tabIndex = new UndoAware<int>(this, 0);
		}

		public new DataViewControlBar Container { get { return (DataViewControlBar)base.Container; } }

		[ModelProperty("TabIndex", RetentionType.Move)]
		public int TabIndex
		{
			get { return _tabIndex.Value; }
			// Each change is wrapped in UndoManager.PropDo under the label "tab index".
			set { UndoManager.PropDo(this, "tab index", () => _tabIndex.Value = value); }
		}

		/// <summary>
		/// The data view that owns this button's control bar. It is used as the parent when
		/// converting to a regular button.
		/// </summary>
		[Browsable(false), UIContainer]
		public DataView UIContainer { get { return Container.Container; } }

		/// <summary>
		/// Reading always gives false. Writing true makes this button the bar's close button, and
		/// writing false does nothing.
		/// </summary>
		[ModelProperty("IsCloseButton", RetentionType.Remove)]
		public bool OldIsCloseButton { get { return false; } set { if (value) Container.CloseButton = this; } }

		/// <summary>
		/// Derived from the bar's single CloseButton pointer, so at most one button per bar reads
		/// true. Setting true takes the slot from any other button. Setting false clears the slot
		/// only if this button holds it, so it never unsets another button.
		/// </summary>
		public bool IsCloseButton
		{
			get { return Container.CloseButton == this; }
			set
			{
				if (value)
				{
					Container.CloseButton = this;
					return;
				}
				if (Container.CloseButton == this)
				{
					Container.CloseButton = null;
				}
			}
		}

		public override IEntity FindConditionEntity()
		{
			// Conditions are evaluated against the data view's entity.
			return Container.Container.GetEntity();
		}

		/// <summary>
		/// Copies shared state onto a newly created button: name, ID, caption and tooltip texts,
		/// style fields and tab index. Icon and conditional visibility are copied with the target
		/// as their owner. Render type is always set to Button, whatever the source had.
		/// </summary>
		protected void CopyCommonProperties(Button target)
		{
			target.Name = Name;
			target.ID = ID;
			target.Caption.MakeEqualTo(Caption);
			target.TooltipText.MakeEqualTo(TooltipText);
			target.Icon = Icon.Apply(i => Replicator.MakeCopy(i, target));
			target.RenderType = RenderType.Button;
			target.ButtonStyle = ButtonStyle;
			target.Class = Class;
			target.Style = Style;
			target.TabIndex = TabIndex;
			target.ConditionalVisibilitySettings = ConditionalVisibilitySettings.Apply(c => Replicator.MakeCopy(c, target));
		}
	}

	[ModelClass("Forms", "DataViewCancelButton"), UIName("Cancel button")]
	public class DataViewCancelButton : DataViewControlBarButton
	{
		public DataViewCancelButton(DataViewControlBar container, bool init) : base(container, "Cancel", "Annuleren", init)
		{
		}

		[StorageConstructor]
		public new static IStorageObject Construct(IStorageObject container)
		{
			return new DataViewCancelButton((DataViewControlBar)container, false);
		}

		public override string GetHelpPageName()
		{
			return "Data+View+Cancel+Button";
		}

		public override Button ToNormalButton()
		{
			// Creates a regular CancelButton in the data view, passing false as the second
			// argument, then copies the shared properties.
			var button = new Buttons.CancelButtons.CancelButton(UIContainer, false);
			CopyCommonProperties(button);
			return button;
		}

		public override string GetNamePrefix()
		{
			return "cancelButton";
		}
	}

	internal abstract class DataViewControlBarButtonForm<TButton> : ControlBarButtonForm<TButton> where TButton : DataViewControlBarButton
	{
		protected DataViewControlBarButtonForm(DataViewControlBarButtonView<TButton> view)
			: base(view)
		{ }

		protected override void CollectCommonControls(IGroup grp)
		{
			// The base controls come first. A tab index spinner follows, ranging from -1 to 65535
			// (0xffff) in steps of 1 and defaulting to 0, like the field's starting value.
			base.CollectCommonControls(grp);

			// Tab index
			grp.AddNumericUpDown("Tab index", -1, 0xffff, 1)
				.Get(() => Element.TabIndex)
				.Set(v => Element.TabIndex = v)
				.DefaultValue(0);
		}

		protected override void CollectGeneralControls(IGroup group)
		{
			// After the base general controls, adds a Yes/No choice bound to IsCloseButton.
			// Choosing Yes moves the close slot to this button. Choosing No clears the slot only
			// if this button held it.
			base.CollectGeneralControls(group);

			group.AddRadioButtonsBool("Is close button", "Yes", "No")
				 .Get(() => Element.IsCloseButton)
				 .Set(v => Element.IsCloseButton = v)
				 .DefaultValue(false);
		}
	}

	/// <summary>
	/// Cancel buttons use the shared form unchanged.
	/// </summary>
	internal class DataViewCancelButtonForm : DataViewControlBarButtonForm<DataViewCancelButton>
	{
		public DataViewCancelButtonForm(DataViewCancelButtonView view) : base(view) { }
	}
}
