/*
 * Shows an entity's attributes in a grid. Init must be called before use; it binds the grid and
 * rebuilds the owning form whenever the grid reports a change. A new attribute gets a unique
 * default name and is edited in a dialog. It is added to the entity only if that dialog returns
 * true.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility.Grids;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.DomainModels
{
	public partial class AttributesControl : UserControl
	{
		private IEntity entity;
		private IContainer components;
		private Grid grdAttributes;

		public AttributesControl()
		{
			InitializeComponent();
		}

		public void Init(IEntity _entity, IUIFrameworkForm uiForm)
		{
			entity = _entity;
			Text = String.Format("Attributes of '{0}'", entity.Name);
			// The grid gets a delegate, so the attribute list is re-read on every rebuild rather
			// than copied once.
			grdAttributes.Init(() => entity.Attributes.Cast<Attr>(), InitAttributesGrid);
            grdAttributes.SomethingChanged += uiForm.RebuildContents;
		}

		private Attr AddAttribute()
		{
			// create and edit it
			Attr a = new Attr(entity, entity.UniqueAttributeName("Attribute", false), null);
			bool ok = AttributeView.Edit(a, true);
			// this will invoke undo operation upon cancel
			if (ok)
			{
				// The attribute is added only after OK, so a cancelled dialog leaves the entity
				// unchanged. An index of -1 is also used below when there is no single selection.
				entity.AddAttribute(a, -1);
				return a;
			}
			return null;
		}

		private void AddAttributeBeforeSelection(List<Attr> selection)
		{
			// With exactly one selected row, the new attribute goes at that row's index. Otherwise
			// -1 is used, as in AddAttribute.
			var insertIndex = selection.Count == 1 ? entity.Attributes.IndexOf(selection[0]) : -1;
			Attr a = new Attr(entity, entity.UniqueAttributeName("Attribute", false), null);
			bool ok = AttributeView.Edit(a, true);
			// this will invoke undo operation upon cancel
			if (ok)
			{
				entity.AddAttribute(a, insertIndex);
				// The rebuild comes first, so the new attribute has a row before it is selected.
				grdAttributes.Rebuild();
				grdAttributes.SelectObject(a);
			}
		}

		private static void EditAttribute(Attr attribute)
		{
			AttributeView.Edit(attribute, false);
		}

		internal void CommitEditOperation()
		{
			grdAttributes.CommitEdit();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
				components.Dispose();
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			grdAttributes = new Grid();
			SuspendLayout();
			grdAttributes.Dock = DockStyle.Fill;
			grdAttributes.Location = new Point(0, 0);
			grdAttributes.Name = "grdAttributes";
			grdAttributes.Size = new Size(792, 366);
			grdAttributes.TabIndex = 0;
			AutoScaleDimensions = new SizeF(6F, 13F);
			AutoScaleMode = AutoScaleMode.Font;
			Controls.Add(grdAttributes);
			Name = "AttributesControl";
			Size = new Size(792, 366);
			ResumeLayout(false);
		}
	}
}
