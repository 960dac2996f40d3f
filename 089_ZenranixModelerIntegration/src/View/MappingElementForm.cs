/*
 * Builds the dialog for editing one object mapping element: its entity and parent association, how
 * an object is obtained and what happens when none is found, plus a grid mapping value elements to
 * attributes. IsImport switches the options, captions and columns between the two directions. The
 * constructor keeps a working microflow call, creating one when the element has none. That call is
 * edited through a separate dialog and attached to the element only in OnOKPressed, and only when
 * handling is Custom.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.MicroFlows;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Collections;
using Zenranix.Modeler.Utility.Collections.WindowsForms;
using Zenranix.Modeler.Utility.Forms;
using Zenranix.Modeler.Utility.Grids;
using Zenranix.Modeler.Utility.UIFramework.Controls;
using Zenranix.Modeler.Utility.UIFramework.Forms;

using Action = System.Action;
using Attribute = Zenranix.Modeler.DomainModels.Attribute;

namespace Zenranix.Modeler.Integration.View
{
	internal class MappingElementForm : DefaultFormSpec
	{
		private readonly IObjectMappingElement mappingElement;
		private readonly IEntity entity;
		private readonly IMappingMicroflowCall mappingMicroflowCall;

		public MappingElementForm(IObjectMappingElement mappingElement)
		{
			this.mappingElement = mappingElement;
			this.entity = mappingElement.Entity;
			// A new call is not attached to the element here; OnOKPressed decides whether it is
			// kept.
			this.mappingMicroflowCall = this.mappingElement.MappingMicroflowCall ?? new MappingMicroflowCall(mappingElement);
		}

		public override int Width
		{
			get { return 800; }
		}

		public override string Title
		{
			get
			{
				// Three captions, for example an export Choice element with entity Customer gives
				// "Map Entity 'Customer' to Choice".
				if (mappingElement.IsImport)
					return String.Format("Map Object Element '{0}' to Entity '{1}'", mappingElement.Name, entity.Name);
				if (mappingElement.ElementType == ElementType.Choice)
					return String.Format("Map Entity '{0}' to Choice", entity.Name);
				return String.Format("Map Entity '{0}' to Object Element '{1}'", entity.Name, mappingElement.Name);
			}
		}

		public override void CollectControls(IGroup grp, IUIFrameworkForm uiForm)
		{
			var objectHandlingGroup = grp.AddGroupBox("Object Mapping");
			objectHandlingGroup.AddTextBox("Entity").Get(() => mappingElement.EntityId.ToString());

			// The leading null lets the user pick no association, shown as "-".
			var associations = new List<IAssociation> {null};
			associations.AddRange(mappingElement.GetAllowedAssociations());
			objectHandlingGroup.AddComboBox("Association to parent", associations, a => a == null ? "-" : a.Identifier.ToString()).Get(() => mappingElement.Association).Set(v => { mappingElement.Association = v; });

			var getObjectGroup = grp.AddGroupBox("To obtain an object");
			var table = getObjectGroup.AddTable(0);
			var firstColumn = table.AddColumn(500, true);
			// Create is offered only for import; export elements choose between Find and Custom.
			var options = new List<ObjectHandlingEnum>();
			if (mappingElement.IsImport)
				options.Add(ObjectHandlingEnum.Create);
			options.Add(ObjectHandlingEnum.Find);
			options.Add(ObjectHandlingEnum.Custom);
			firstColumn.AddRadioButtons("Find method", options, GetEnumCaption, false)
					   .Get(() => mappingElement.ObjectHandling).Set(v => { mappingElement.ObjectHandling = v; });

			var backupOptions = new List<ObjectHandlingBackupEnum>();
			if (mappingElement.IsImport)
				backupOptions.Add(ObjectHandlingBackupEnum.Create);
			backupOptions.Add(ObjectHandlingBackupEnum.Ignore);
			backupOptions.Add(ObjectHandlingBackupEnum.Error);
			// Editability is fixed when the form is built from the current ObjectHandling, so with
			// Create selected the not-found choice is locked.
			firstColumn.AddRadioButtons("If no object was found", backupOptions, GetBackupEnumCaption, false)
					   .Get(() => mappingElement.ObjectHandlingBackup).Set(v => { mappingElement.ObjectHandlingBackup = v; }).Editable(mappingElement.ObjectHandling != ObjectHandlingEnum.Create);
			// True for import, or for an export element with a non-Choice parent. A top-level
			// export element (Parent null) gets false, which also makes both groups read-only
			// below.
			var retrieveViaMicroflow = mappingElement.IsImport || (mappingElement.ParentElementType != ElementType.Choice && mappingElement.Parent != null);
			var secondColumn = table.AddColumn(100, false);
			// string.Concat shows an empty text when no microflow is set.
			secondColumn.AddTextBoxAndButton("Get object microflow", "Select...", SelectHandlerMicroflow, retrieveViaMicroflow).ShowLabel(false)
						.Get(() => string.Concat(mappingMicroflowCall.MicroflowId));
			if (!retrieveViaMicroflow)
			{
				objectHandlingGroup.SetChildrenEditable(false);
				getObjectGroup.SetChildrenEditable(false);
			}
			// Export choice elements have no attribute grid, so the form ends here.
			if (!mappingElement.IsImport && mappingElement.ElementType == ElementType.Choice)
				return;

			var attributeGroupTitle = mappingElement.IsImport ? "Value element to attribute mapping" : "Attribute to value element mapping";
			var attributeGroup = grp.AddGroupBox(attributeGroupTitle);
			attributeGroup.AddGrid("Grid", () => mappingElement.ValueChildren, config => InitGrid(config, uiForm), 260);
		}

		private string GetEnumCaption(ObjectHandlingEnum handlingEnum)
		{
			// Only the export Find option gets its own caption; everything else uses the enum
			// caption.
			if (!mappingElement.IsImport && handlingEnum == ObjectHandlingEnum.Find)
				return "Retrieving associated object(s)";

			return handlingEnum.GetCaption();
		}

		private string GetBackupEnumCaption(ObjectHandlingBackupEnum backupEnum)
		{
			if (mappingElement.IsImport)
				return backupEnum.GetCaption();
			// For export, any option other than Error gets the Ignore caption.
			if (backupEnum == ObjectHandlingBackupEnum.Error)
				return "Error";
			return "Ignore (only if minimum occurrence is 0)";
		}

		private void InitGrid(GridConfig<IValueMappingElement> config, IUIFrameworkForm uiForm)
		{
			var entityAttributes = entity.GetAttributes(true, true, false);
			// Import mappings write to attributes, so only attributes whose CanWrite succeeds are
			// offered.
			if (mappingElement.IsImport)
				entityAttributes = entityAttributes.Where(a => a.CanWrite().Successful).ToList();

			var entityAttributeList = new KeyValueList<IAttr>();
			// The null entry shown as "-" lets a row be left unmapped.
			entityAttributeList.Add(new KeyValuePair<string, IAttr>("-", null));
			foreach (var attribute in entityAttributes)
				entityAttributeList.Add(new KeyValuePair<string, IAttr>(attribute.NameAndType, attribute));

			// Row number column: IndexOf plus one, so the first value child shows "1", formatted
			// with the invariant culture.
			config.AddTextColumn(string.Empty, 24, element => (mappingElement.ValueChildren.IndexOf(element) + 1).ToString(CultureInfo.InvariantCulture)).FixedWidth(true);
			// Column order follows the data direction; export also shows Occurrence, and only
			// import adds the Key column below.
			if (mappingElement.IsImport)
			{
				config.AddTextColumn("From value element", 100, child => string.Format("{0} ({1})", child.Name, child.XmlType)).ToolTip(child => child.DisplayPath);
				config.AddDropDownColumn("To attribute", 100, entityAttributeList, v => v.Attribute).Set((v, a) => v.Attribute = a);
			}
			else
			{
				config.AddDropDownColumn("From attribute", 100, entityAttributeList, v => v.Attribute).Set((v, a) => v.Attribute = a);
				config.AddTextColumn("To value element", 100, child => string.Format("{0} ({1})", child.Name, child.XmlType)).ToolTip(child => child.DisplayPath);
				config.AddTextColumn("Occurrence", 30, v => v.Occurrence);
			}
			config.AddTextColumn("Convert using", 100, v => string.Concat(v.ConverterId));
			config.AddButtonColumn("", 60, v => "Select...", e => { SelectMicroflow(e, uiForm); }).FixedWidth(true);
			if (!mappingElement.IsImport)
				return;
			config.AddCheckBoxColumn("Key", 40, v => v.IsKey).Set((v, isKey) => v.IsKey = isKey).FixedWidth(true);
		}

		private void SelectMicroflow(IValueMappingElement valueElement, IUIFrameworkForm uiForm)
		{
			var currentAttribute = valueElement.Attribute;
			var currentConverterMicroflow = valueElement.Converter;
			var input = new List<NameAndType>();
			DataType dataType;
			// For import, the converter takes the XML value and returns the attribute's type, or
			// Void with no attribute. For export, it takes the attribute (if any) and returns the
			// XML type.
			if (valueElement.IsImport)
			{
				input.Add(new NameAndType(valueElement.Name, valueElement.XmlType));
				dataType = currentAttribute != null ? DataType.FromAttribute(currentAttribute) : DataType.Void;
			}
			else
			{
				if (currentAttribute != null)
					input.Add(new NameAndType(currentAttribute.Name, DataType.FromAttribute(currentAttribute)));
				dataType = valueElement.XmlType;
			}
			var selectedMicroflow = CommonSelectors.SelectMicroflow(mappingElement, currentConverterMicroflow, input, dataType, ModuleCategory.Utility);
			// Cancelling the selector leaves the current converter untouched.
			if (!selectedMicroflow.HasValue)
				return;
			valueElement.Converter = selectedMicroflow.Value;
			// Rebuilding refreshes the "Convert using" column with the new converter.
			uiForm.RebuildContents();
		}

		private void SelectHandlerMicroflow()
		{
			var possibleArguments = mappingElement.GetAllowedArguments();

			// The dialog edits the shared call in place. If a microflow is set afterwards,
			// handling switches to Custom whatever the dialog returned.
			using (var form = new MappingMicroflowCallForm(mappingMicroflowCall, possibleArguments))
			{
				form.ShowDialog();
				if (mappingMicroflowCall.MicroflowId != null)
					mappingElement.ObjectHandling = ObjectHandlingEnum.Custom;
			}
		}

		public override bool OnOKPressed()
		{
			// Base validation runs first, and a failure there keeps the dialog open.
			if (!base.OnOKPressed())
				return false;

			// Custom handling without a microflow is rejected and the dialog stays open.
			if (mappingElement.ObjectHandling == ObjectHandlingEnum.Custom && mappingMicroflowCall.MicroflowId == null)
			{
				Dialogs.Error("Please select a custom object handler.");
				return false;
			}
			// For any handling other than Custom, the element's call is cleared and the edited
			// call is discarded.
			mappingElement.MappingMicroflowCall = mappingElement.ObjectHandling == ObjectHandlingEnum.Custom ? mappingMicroflowCall : null;
			return true;
		}
	}
}
