/*
 * Edits how one request part of a web service call action is built, either the header or the body,
 * in one of four modes: simple per-path values, advanced per-parameter values or mappings, a
 * custom XML template, or one domain-to-XML mapping. The constructor holds one handling object per
 * mode, reusing the action's current one for its own mode, and switching mode only swaps which of
 * these objects the action refers to. Simple and advanced grid items are loaded from the stored
 * mappings and rebuilt against the current operation when they no longer match. CollectControls
 * builds the tab and may change the mode when the operation rules one out. BeforeCommit writes the
 * active mode's items back into its handling object.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Microflows.Actions;
using Zenranix.Modeler.Microflows.Expressions;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Grids;
using System.Xml;
using Zenranix.Modeler.Integration.MicroflowActions;

namespace Zenranix.Modeler.Integration.View
{
	internal class WebServiceCallRequestPart
	{
		/// <summary>
		/// Fixed height given to both the simple and the complex parameter grids.
		/// </summary>
		const int PARAMETER_GRID_HEIGHT = 250;

		/// <summary>
		/// Prompt entry shown first in the header template combo box; InsertTemplate ignores it.
		/// </summary>
		const string INSERT_TEMPLATE = "Insert template...";

        /// <summary>
        /// Replaced as a whole by RefreshSimpleItems, so the grid reads this field through a lambda
        /// and always sees the current list.
        /// </summary>
        List<CallWebServiceSimpleParameterMappingItem> simpleItems;

        List<CallWebServiceComplexParameterMappingItem> complexItems;

        /// <summary>
        /// Set when loading finds that the stored mappings no longer match the operation, so
        /// OnShown can tell the user.
        /// </summary>
        bool parametersUpdated;
		readonly XmlTemplateManager templateManager;


		readonly WebServiceCallAction action;
		readonly ComplexRequestHandling complexHandling;
		readonly WebServiceCallActionForm container;
		readonly CustomRequestHandling customHandling;
		readonly bool isHeader;
		/// <summary>
		/// Created fresh by the constructor when the action did not already use mapping handling.
		/// </summary>
		readonly MappingRequestHandling mappingHandling;
		/// <summary>
		/// Built once from the stored mapping id and variable name; SaveMappingItems reads its
		/// selection back.
		/// </summary>
		readonly SelectXmlExportMappingForm selectXmlExportMappingForm;
		readonly SimpleRequestHandling simpleHandling;
		/// <summary>
		/// Bound to the custom handling's Template object, which InsertTemplate and
		/// ConvertSimpleItemsToCustomTemplate change in place.
		/// </summary>
		readonly TemplateFormPart templateFormPart;

		public WebServiceCallRequestPart(WebServiceCallActionForm container, bool isHeader)
		{
			this.container = container;
			this.action = container.Element;

			this.isHeader = isHeader;

			// Each cast returns the action's current handling only if it has that type, and a new
			// object otherwise. For example, when the body already uses custom handling,
			// customHandling is that object and the other three are new and unattached.
			this.simpleHandling = ActionRequestHandling as SimpleRequestHandling ?? new SimpleRequestHandling(this.action);
			this.complexHandling = ActionRequestHandling as ComplexRequestHandling ?? new ComplexRequestHandling(this.action);
			this.customHandling = ActionRequestHandling as CustomRequestHandling ?? new CustomRequestHandling(this.action);
			this.mappingHandling = ActionRequestHandling as MappingRequestHandling ?? new MappingRequestHandling(this.action);
            // Depends on customHandling being assigned above.
            this.templateFormPart = new TemplateFormPart(this.customHandling.Template);

			this.selectXmlExportMappingForm = new SelectXmlExportMappingForm(
				this.action,
				this.mappingHandling.MappingId,
				this.mappingHandling.MappingVariableName,
				this.action.FindOperation,
				isHeader,
				XmlQualifiedName.Empty);

			this.templateManager = new XmlTemplateManager();

			// Both init steps read the handling fields and the Handling property, so they must run
			// after all handling objects exist.
			this.InitSimpleItems();
			this.InitComplexItems();
		}

		/// <summary>
		/// Routes reads and writes to the header or body handling on the action, as chosen by
		/// isHeader.
		/// </summary>
		RequestHandling ActionRequestHandling
		{
			get { return isHeader ? action.RequestHeaderHandling : action.RequestBodyHandling; }
			set
			{
				if (isHeader)
				{
					action.RequestHeaderHandling = value;
				}
				else
				{
					action.RequestBodyHandling = value;
				}
			}
		}

		RequestHandlingEnum Handling
		{
			// Compares references against the four held objects. Anything that is not the simple,
			// complex or custom object is reported as Mapping.
			get
			{
				if (ActionRequestHandling == simpleHandling) return RequestHandlingEnum.Simple;
				if (ActionRequestHandling == complexHandling) return RequestHandlingEnum.Advanced;
				if (ActionRequestHandling == customHandling) return RequestHandlingEnum.Custom;
				return RequestHandlingEnum.Mapping;
			}
			set
			{
				// Only assigns the chosen held object to the action; it does not rebuild any grid
				// items.
				switch (value)
				{
					case RequestHandlingEnum.Mapping: ActionRequestHandling = mappingHandling; break;
					case RequestHandlingEnum.Simple: ActionRequestHandling = simpleHandling; break;
					case RequestHandlingEnum.Advanced: ActionRequestHandling = complexHandling; break;
					case RequestHandlingEnum.Custom: ActionRequestHandling = customHandling; break;
					default: throw new InvalidOperationException();
				}
			}
		}

		public void OnShown()
		{
			// Shown only when InitSimpleItems or InitComplexItems had to rebuild items for the
			// active mode.
			if (parametersUpdated)
			{
				Dialogs.Info(string.Format("The {0} parameter mappings have been updated because the web service operation was changed.", isHeader ? "header" : "body"));
			}
		}

		/// <summary>
		/// Chooses Simple by default and falls back to Mapping when the operation cannot use simple
		/// mapping. When no operation is found, the mode stays Simple.
		/// </summary>
		public void ResetHandling()
		{
			Handling = RequestHandlingEnum.Simple;

			var operation = action.FindOperation();
			if (operation != null && !operation.CanUseSimpleRequestMapping(isHeader))
			{
				Handling = RequestHandlingEnum.Mapping;
			}

			RefreshParameters();
		}

		/// <summary>
		/// Only the simple and advanced modes keep grid items; custom and mapping modes need no
		/// refresh.
		/// </summary>
		private void RefreshParameters()
		{
			if (ActionRequestHandling == simpleHandling)
			{
				this.RefreshSimpleItems();
			}
			else if (ActionRequestHandling == complexHandling)
			{
				this.RefreshComplexItems();
			}
		}

		public void CollectControls(TabControlSpec tabControl)
		{
			var tabCaption = isHeader ? "Request header" : "Request body";
			var tab = tabControl.AddTabPage(StringUtil.TitleCase(tabCaption), !isHeader);
			var table = tab.AddTable();
		    var settingsColumn = table.AddColumn(10);
		    var valuesColumn = table.AddColumn(250, true);
			
			// Modes in this set are hidden from the radio buttons.
			var excluded = new HashSet<RequestHandlingEnum>();

			var operation = action.FindOperation();
			if (operation != null && !operation.CanUseSimpleRequestMapping(isHeader))
			{
				// Moves a part away from Simple before the buttons are built, so the selected mode
				// is never a hidden one.
				if (Handling == RequestHandlingEnum.Simple)
				{
                    this.Handling = RequestHandlingEnum.Mapping;
				}

				excluded.Add(RequestHandlingEnum.Simple);
			}

			// When the operation has no request element for this part, only Custom is left
			// selectable.
			if (operation != null && operation.GetRequestElement(isHeader) == null)
			{
				excluded.Add(RequestHandlingEnum.Advanced);
				excluded.Add(RequestHandlingEnum.Simple);
				excluded.Add(RequestHandlingEnum.Mapping);
			}

			// Reads go through Handling; writes go through SetHandling, so grid items are rebuilt
			// for the new mode.
			settingsColumn.AddRadioButtonsEnum(
				tabCaption + " handling",
				false,
				excluded)
				.ShowLabel(false)
				.Get(() => Handling)
                .Set(this.SetHandling);

			// Adds controls for the current mode only; changing the mode needs the controls to be
			// collected again to show the other mode's controls.
			switch (Handling)
			{
				case RequestHandlingEnum.Mapping: // Mapping
                    tab.AddLabel("Build the request using a single domain-to-XML mapping. This is the recommended option.");
					selectXmlExportMappingForm.CollectControls(tab);
					break;

				case RequestHandlingEnum.Simple: // Simple
                    // Disabled while there are no simple items to convert.
                    valuesColumn.AddButton("Convert to custom " + (isHeader ? "header" : "body"), this.ConvertSimpleItemsToCustomTemplate)
                        .Enabled(this.simpleItems.Any());

					tab.AddLabel("Build the request by simply filling in values for each of the primitive parameters.");
					tab.AddGrid(tabCaption + " simple parameters", () => this.simpleItems, this.InitSimpleParametersGrid, PARAMETER_GRID_HEIGHT)
						.ShowLabel(false)
						.Resizable(true);
					break;

				case RequestHandlingEnum.Advanced: // Complex (per parameter)
                    tab.AddLabel("Build the request by filling in values or domain-to-XML mappings for each of the parameters.");
					tab.AddGrid(tabCaption + " complex parameters", () => this.complexItems, this.InitComplexParametersGrid, PARAMETER_GRID_HEIGHT)
						.ShowLabel(false)
						.Resizable(true);
					break;

				case RequestHandlingEnum.Custom: // Custom
                    tab.AddLabel("Build the request using a text template. You have to supply the complete XML text for the request part yourself.");

					if (isHeader)
					{
						// The prompt comes first, followed by the names the template manager
						// provides.
						var controlTemplateItems = new List<string> { INSERT_TEMPLATE };
						controlTemplateItems.AddRange(this.templateManager.Names);

                        // The getter always returns the prompt, so the combo box goes back to it
                        // after each choice.
                        valuesColumn.AddComboBox(tabCaption + " insert header template", controlTemplateItems, (v => v))
							.Get(() => INSERT_TEMPLATE)
							.Set(this.InsertTemplate)
							.ShowLabel(false);
					}

					this.templateFormPart.CollectControls(tab, true);
					break;

				default:
					throw new InvalidOperationException();
			}
		}

		/// <summary>
		/// Refreshes after the switch so the new mode's items match the current operation.
		/// </summary>
		private void SetHandling(RequestHandlingEnum v)
		{
			this.Handling = v;
			this.RefreshParameters();
		}

		/// <summary>
		/// Replaces the whole custom template. The parsed result gives the template text as Item1
		/// and its parameters as Item2, and each parameter is added through the template form part.
		/// </summary>
		private void InsertTemplate(string templateText)
		{
			if (templateText == INSERT_TEMPLATE)
			{
				return;
			}

            this.customHandling.Template.Clear();
			var t = this.templateManager.GetParsedTemplate(templateText);
            this.customHandling.Template.Text = t.Item1;
			foreach (var p in t.Item2)
			{
                this.templateFormPart.AddParameter(p);
			}
		}

		public void BeforeCommit()
		{
			// Custom mode has no case because its template is edited in place and needs no
			// copying.
			switch (Handling)
			{
				case RequestHandlingEnum.Simple:
					this.SaveSimpleItems();
					break;

				case RequestHandlingEnum.Advanced:
					this.SaveComplexItems();
					break;

				case RequestHandlingEnum.Mapping:
					this.SaveMappingItems();
					break;
			}
		}

		/// <summary>
		/// Copies the form's selection into the mapping handling. A missing mapping variable is
		/// stored as an empty string, not null.
		/// </summary>
		private void SaveMappingItems()
		{
			mappingHandling.MappingId = selectXmlExportMappingForm.MappingId;
			if (selectXmlExportMappingForm.MappingVariable == null)
			{
				mappingHandling.MappingVariableName = string.Empty;
			}
			else
			{
				this.mappingHandling.MappingVariableName = this.selectXmlExportMappingForm.MappingVariable.Name;
			}
		}

		/// <summary>
		/// Clears all stored mappings and adds one per grid item in list order. Unchecked items are
		/// stored with no argument, no mapping id and an empty variable name, so values typed in
		/// earlier are dropped.
		/// </summary>
		private void SaveComplexItems()
		{
            complexHandling.ClearParameterMappings();
			foreach (var item in complexItems)
			{
				WebServiceOperationComplexParameterMapping m;
				if (item.IsChecked)
				{
					m = new WebServiceOperationComplexParameterMapping(
						complexHandling,
						true,
						item.ParameterName.ToString(),
						item.Argument,
						item.MappingId,
						item.MappingVariableName);
				}
				else
				{
					m = new WebServiceOperationComplexParameterMapping(
						complexHandling,
						false,
						item.ParameterName.ToString(),
						null,
						null,
						"");
				}
				complexHandling.AddParameterMapping(m);
			}
		}
		
		/// <summary>
		/// Clears all stored mappings and writes one per grid item in list order. An unchecked item
		/// keeps its path but loses its argument.
		/// </summary>
		private void SaveSimpleItems()
        {
            this.simpleHandling.ClearParameterMappings();
			foreach (var item in this.simpleItems)
			{
				var m = new WebServiceOperationSimpleParameterMapping(this.simpleHandling)
				{
					IsChecked = item.IsChecked,
					ParameterPath = item.Path,
					Argument = item.IsChecked ? item.Argument : null
				};
                this.simpleHandling.AddParameterMapping(m);
			}
		}

		/// <summary>
		/// Builds items from the stored mappings. A path the operation no longer has, or any path
		/// when no operation is found, gets an Unknown type and counts as neither optional nor
		/// nillable.
		/// </summary>
		private void InitSimpleItems()
		{
			var operation = this.action.FindOperation();

			simpleItems = new List<CallWebServiceSimpleParameterMappingItem>();
            foreach (var m in this.simpleHandling.ParameterMappings)
			{
                var parameter = operation == null ? null : operation.FindSimpleParameter(m.ParameterPath, this.isHeader);
                var type = parameter == null ? DataType.Unknown : parameter.PrimitiveType.ToDataType();
                var isOptional = parameter != null && parameter.IsOptional;
                var nillable = parameter != null && parameter.Nillable;
				var item = new CallWebServiceSimpleParameterMappingItem(m.IsChecked, m.ParameterPath, type, isOptional, nillable, m.Argument);
                simpleItems.Add(item);
			}

            // Only the active simple mode is checked and rebuilt here; an inactive mode is brought
            // in line by SetHandling when the user selects it.
            if (Handling == RequestHandlingEnum.Simple && operation != null && !this.simpleHandling.CheckParameters(operation))
			{
                RefreshSimpleItems();
				parametersUpdated = true;
			}
		}

        /// <summary>
        /// Rebuilds the items in the operation's parameter order and keeps the check state and
        /// argument of items whose path matches. Example: stored paths A and B, operation now has B
        /// and C, giving B with its old values, C checked with a default, and A dropped. With no
        /// operation, the list becomes empty.
        /// </summary>
        private void RefreshSimpleItems()
        {
            var newItems = new List<CallWebServiceSimpleParameterMappingItem>();
            var operation = this.action.FindOperation();
            if (operation != null)
            {
                var simpleParameters = operation.GetSimpleParameters(this.isHeader);
                foreach (var parameter in simpleParameters)
                {
                    var existingItem = simpleItems.Find(p => p.Path.Equals(parameter.Path));

                    // New parameters default to true:
                    bool isChecked = true;
                    MicroflowExpression argument =
                        parameter.Nillable ?
                            MicroflowExpression.FromString("empty") :
                            null;
                    // If this parameter was already specified for this operation, prefer its value:
                    if (existingItem != null)
                    {
                        isChecked = existingItem.IsChecked;
                        argument = existingItem.Argument;
                    }

                    // Add parameter to list:
                    var newItem = new CallWebServiceSimpleParameterMappingItem(
                        isChecked: isChecked,
                        path: parameter.Path,
                        type: parameter.PrimitiveType.ToDataType(),
                        isOptional: parameter.IsOptional,
                        nillable: parameter.Nillable,
                        argument: argument);
                    newItems.Add(newItem);
                }
            }
            simpleItems = newItems;
        }

        /// <summary>
        /// The check box can be changed only for optional parameters, so required ones keep the
        /// state they were given.
        /// </summary>
        private void InitSimpleParametersGrid(Controls.Grids.IEtoGridConfig<CallWebServiceSimpleParameterMappingItem> config)
        {
			config.ReadOnlyCellMarkMode = Controls.Grids.ReadOnlyCellMarkMode.Conditional;
			config.MultiSelect = true;
			config.AddToolEditButton(EditSimpleArgument).Caption("Edit value");
			config.AddCheckBoxColumn("", 24, i => i.IsChecked).Set((i, v) => i.IsChecked = v).Editable(i => i.IsOptional).FixedWidth(true);
			config.AddTextColumn("Name", 20, i => i.Name);
			config.AddTextColumn("Type", 10, i => i.Type.ToString());
			// Joining with an empty string shows a missing argument as blank text.
			config.AddTextColumn("Argument", 20, i => Utility.StringUtil.Compactify("" + i.Argument));
		}

		/// <summary>
		/// Opens the expression editor over the action's scope variables, typed by the item's data
		/// type. On OK, the returned expression is kept, and a non-null one also checks the item.
		/// </summary>
		private void EditSimpleArgument(CallWebServiceSimpleParameterMappingItem item)
		{
			var kind = isHeader ? "header" : "body";
			var caption = string.Format("Argument for {0} parameter '{1}' ({2})", kind, item.Name, item.Type);
			var context = new MicroflowExpressionContext(action, action.ScopeVariables, item.Type, DataType.String);
			using (var form = new EditExpressionForm(caption, context, item.Argument))
			{
				if (form.ShowDialog() == System.Windows.Forms.DialogResult.OK)
				{
					item.Argument = form.Expression;
					if (form.Expression != null)
					{
						item.IsChecked = true;
					}
				}
			}
		}

		/// <summary>
		/// Mirrors InitSimpleItems for the advanced mode. Stored parameter names are turned into
		/// qualified names, which are also the key that RefreshComplexItems matches on.
		/// </summary>
		private void InitComplexItems()
		{
            var operation = action.FindOperation();
			complexItems = new List<CallWebServiceComplexParameterMappingItem>();
            foreach (var m in this.complexHandling.ParameterMappings)
			{
				var name = XmlSchemaUtil.CreateXmlQualifiedName(m.ParameterName);
			    var parameter = operation == null ? null : operation.FindComplexParameter(m.ParameterName, isHeader);
			    var type = parameter == null ? DataType.Unknown : parameter.PrimitiveType.ToDataType();
			    var isOptional = parameter != null && parameter.IsOptional;
			    var nillable = parameter != null && parameter.Nillable;
				var item = new CallWebServiceComplexParameterMappingItem(m.IsChecked, name, isHeader, type, isOptional, nillable, m.Argument, m.MappingId, m.MappingVariableName);
				complexItems.Add(item);
			}

			// Only the active advanced mode is checked and rebuilt here, and it sets the same
			// update flag as the simple mode.
			if (this.Handling == RequestHandlingEnum.Advanced && operation != null && !complexHandling.CheckParameters(operation))
			{
				RefreshComplexItems();
				this.parametersUpdated = true;
			}
		}

        /// <summary>
        /// Rebuilds the items from the operation's complex parameters in order, skipping repeated
        /// qualified names so the first one wins. Items that match by qualified name keep their
        /// check state, argument, mapping id and variable name. New items are checked, and only
        /// nillable primitive ones get an "empty" argument.
        /// </summary>
        private void RefreshComplexItems()
        {
            var newItems = new List<CallWebServiceComplexParameterMappingItem>();
            var operation = this.action.FindOperation();
            if (operation != null)
            {
                var inserted = new HashSet<XmlQualifiedName>();
                foreach (var parameter in operation.GetComplexParameters(isHeader))
                {
                    var parameterName = XmlSchemaUtil.CreateXmlQualifiedName(parameter.ParameterName);
                    if (inserted.Contains(parameterName))
                    {
                        continue;
                    }
                    inserted.Add(parameterName);

                    bool check = true;
                    MicroflowExpression argument =
                        parameter.IsPrimitive && parameter.Nillable ?
                            MicroflowExpression.FromString("empty") :
                            null;
                    ExportMappingIdentifier mappingId = null;
                    string mappingVariableName = "";
                    var oldItem = complexItems.Find(p => p.ParameterName == parameterName);
                    if (oldItem != null)
                    {
                        check = oldItem.IsChecked;
                        argument = oldItem.Argument;
                        mappingId = oldItem.MappingId;
                        mappingVariableName = oldItem.MappingVariableName;
                    }

                    var newItem = new CallWebServiceComplexParameterMappingItem(
                        isChecked: check,
                        parameterName: parameterName,
                        isHeaderParameter: isHeader,
                        primitiveType: parameter.PrimitiveType.ToDataType(),
                        isOptional: parameter.IsOptional,
                        nillable: parameter.Nillable,
                        argument: argument,
                        mappingId: mappingId,
                        mappingVariableName: mappingVariableName);
                    newItems.Add(newItem);
                }
            }
            complexItems = newItems;
        }

		/// <summary>
		/// Type and argument text come from the item itself, so primitive and mapped parameters can
		/// show different text in the same column.
		/// </summary>
		private void InitComplexParametersGrid(Controls.Grids.IEtoGridConfig<CallWebServiceComplexParameterMappingItem> config)
		{
			config.ReadOnlyCellMarkMode = Controls.Grids.ReadOnlyCellMarkMode.Conditional;
			config.MultiSelect = true;
			config.AddToolEditButton(EditComplexArgument).Caption("Edit value");
			config.AddCheckBoxColumn("", 24, i => i.IsChecked).Set((i, v) => i.IsChecked = v).Editable(i => i.IsOptional).FixedWidth(true);
			config.AddTextColumn("Name", 20, i => i.Name);
			config.AddTextColumn("Type", 10, i => i.GridType);
			config.AddTextColumn("Argument", 20, i => i.GridArgument);
		}

		/// <summary>
		/// For a parameter with a known primitive type, opens the expression editor. Otherwise it
		/// opens a mapping selection limited to this parameter's qualified name. Cancelling either
		/// dialog leaves the item unchanged, and unlike the simple editor, neither dialog checks
		/// the item.
		/// </summary>
		private void EditComplexArgument(CallWebServiceComplexParameterMappingItem item)
		{
			if (item.PrimitiveType.IsKnown)
			{
				var kind = isHeader ? "header" : "body";
				var caption = string.Format("Argument for {0} parameter '{1}' ({2})", kind, item.Name, item.PrimitiveType);

				var context = new MicroflowExpressionContext(action, action.ScopeVariables, item.PrimitiveType, DataType.String);
				using (var form = new EditExpressionForm(caption, context, item.Argument))
				{
					if (form.ShowDialog() == System.Windows.Forms.DialogResult.OK)
					{
						item.Argument = form.Expression;
					}
				}
			}
			else
			{
				// Finds the operation again each time it is asked, rather than using one captured
				// instance.
				var form = new SelectXmlExportMappingForm(action, item.MappingId, item.MappingVariableName, () => action.FindOperation(), item.IsHeaderParameter, item.ParameterName);
				var propsFormConfig = new PropertiesFormConfig();
				propsFormConfig.HelpPageName = action.GetHelpPageName();
				{
					if (!new FormSpecFromFormObjectAndConfig(form, "Select Domain-to-XML Mapping", propsFormConfig, 480).ShowDialog())
					{
						return;
					}
					// Stores a missing mapping variable as an empty string, as SaveMappingItems
					// does.
					if (form.MappingVariable == null)
					{
						item.MappingVariableName = string.Empty;
					}
					else
					{
						item.MappingVariableName = form.MappingVariable.Name;
					}
					item.MappingId = form.MappingId;
				}
			}
		}

		/// <summary>
		/// Does nothing when no operation is found. Otherwise it replaces the custom template with
		/// text built from the operation's simple parameters, adds one template parameter per
		/// simple item in list order with that item's argument, and then switches to Custom mode.
		/// </summary>
		private void ConvertSimpleItemsToCustomTemplate()
		{
			var operation = this.action.FindOperation();
			if (operation == null)
			{
				return;
			}

            this.customHandling.Template.Clear();

            var simpleParameters = operation.GetSimpleParameters(this.isHeader);
			var text = action.ExtractCustomRequestPart(simpleParameters);
            this.customHandling.Template.Text = text;
			foreach (var item in this.simpleItems)
			{
				var p = new TemplateParameter(this.customHandling.Template, item.Argument);
                this.customHandling.Template.AddParameter(p);
			}

			// Set directly rather than through SetHandling, because custom mode has no grid items
			// to refresh.
			Handling = RequestHandlingEnum.Custom;
		}
	}
}
