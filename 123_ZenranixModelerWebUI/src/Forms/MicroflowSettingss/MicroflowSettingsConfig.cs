namespace Zenranix.Modeler.WebUI.Forms.MicroflowSettingss
{
	using System;
	using System.Collections.Generic;

	using Zenranix.Modeler.Common;
	using Zenranix.Modeler.DomainModels;
	using Zenranix.Modeler.UIFramework;
	using Zenranix.Modeler.Utility;
	using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.Grids.Common.ControlBars.ActionButtons;
	using Zenranix.Modeler.WebUI.Util;

	public class MicroflowSettingsConfig
	{
		public string PropertyName { get; }
		public string PropertyDescription { get; }
		public string RequiredMessage { get; set; }

		public bool SupportsValidation { get; set; }
		public bool SupportsWidgetValidation { get; set; }
		public bool SupportsProgress { get; set; }
		public bool SupportsAsynchronous { get; set; }
		public bool SupportsConfirmation { get; set; }
		public DataType ContextType { get; set; }
		/// <summary>
		/// These two types can only be changed through the AllPagesEntity and EnclosingEntity
		/// setters.
		/// </summary>
		public DataType AllPagesType { get; private set; }
		public DataType EnclosingContextType { get; private set; }
		public DataType ReturnType { get; set; }
		public GridActionButton GridActionButton { get; set; }

		public MicroflowSettingsConfig(string propertyName)
		{
			this.PropertyName = propertyName;
			// Only one trailing "nanoflow" or "microflow" is removed, then trailing spaces. For
			// example, "On click microflow" becomes "on click".
			this.PropertyDescription = StringUtil.RemoveSuffix(StringUtil.RemoveSuffix(StringUtil.LowerCaseFirst(propertyName), "nanoflow"), "microflow")
				.TrimEnd();
		}

		/// <summary>
		/// These setters are write-only. A null entity maps to DataType.Unknown. Entity and
		/// EnclosingEntity give object types, while AllPagesEntity gives a list type.
		/// </summary>
		public IEntity Entity
		{
			set
			{
				this.entity = value;
				UpdateContextType();
			}
		}

		/// <summary>
		/// The context is a list of the entity's objects (a grid with multiple selection) rather
		/// than one object.
		/// </summary>
		public bool EntityIsList
		{
			get { return this.entityIsList; }
			set
			{
				this.entityIsList = value;
				UpdateContextType();
			}
		}

		/// <summary>
		/// The call may be applied to all pages of a grid's objects, not just the selection.
		/// </summary>
		public bool AllowAllPages { get; set; }

		/// <summary>
		/// A call without a microflow is an error: RequiredMessage, or else that no microflow is
		/// selected for the property.
		/// </summary>
		public bool IsMicroflowRequired { get; set; }

		public string EffectiveRequiredMessage =>
			this.RequiredMessage ?? (this.IsMicroflowRequired ? "No microflow selected for " + this.PropertyDescription + "." : null);

		private IEntity entity;
		private bool entityIsList;

		private void UpdateContextType()
		{
			if (this.entity == null)
				this.ContextType = DataType.Unknown;
			else
				this.ContextType = this.entityIsList ? DataType.List(this.entity) : DataType.Object(this.entity);
		}

		public IEntity AllPagesEntity
		{
			set
			{
				this.AllPagesType = (value != null) ? DataType.List(value) : DataType.Unknown;
			}
		}

		public IEntity EnclosingEntity
		{
			set
			{
				this.EnclosingContextType = (value != null) ? DataType.Object(value) : DataType.Unknown;
			}
		}
	}
}
