/*
 * Edits how a web service call action builds one request part, either its header or its body
 * depending on isHeader. The constructor keeps one handling object of each of the four kinds. Each
 * is the action's existing object when it is of that kind, or a new detached one otherwise.
 * Switching handling only changes which object the action points to. Simple and advanced parameter
 * rows live in working lists that are built from the stored mappings and rebuilt from the
 * operation's current parameters. CollectControls builds the tab for the handling in force at that
 * moment. BeforeCommit then writes the rows or the selected mapping back into the active handling
 * object.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Integration.WebServices;
using Zenranix.Modeler.Integration.XmlSchemas;
using Zenranix.Modeler.MicroFlows;
using Zenranix.Modeler.MicroFlows.Expressions;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Collections;
using Zenranix.Modeler.Utility.Forms;
using Zenranix.Modeler.Utility.Grids;
using Zenranix.Modeler.Utility.UIFramework;
using Zenranix.Modeler.WebServices;

namespace Zenranix.Modeler.Integration.MicroflowActions
{
	class CallWebServiceRequestPart
	{
		/// <summary>
		/// Supplies the edited action and FindOperation, which is called anew at each use so
		/// lookups follow the operation currently chosen on the form.
		/// </summary>
		private readonly CallWebServiceActionForm container;
		private readonly CallWebServiceAction action;
		private readonly bool isHeader;
		/// <summary>
		/// Also passed as the size of the table's second column in CollectControls, not only as a
		/// grid height.
		/// </summary>
		private const int PARAMETER_GRID_HEIGHT = 250;

		/// <summary>
		/// Exactly one of these four objects is the action's handling for this part at any time.
		/// The other three are kept so that switching back within the session restores their
		/// earlier edits.
		/// </summary>
		private readonly SimpleRequestHandling simpleHandling;
		private readonly ComplexRequestHandling complexHandling;
		private readonly CustomRequestHandling customHandling;
		private readonly MappingRequestHandling mappingHandling;

		private readonly MicroFlows.TemplateFormPart templateFormPart;

		/// <summary>
		/// Working copies shown in the grids; they reach simpleHandling and complexHandling only
		/// through BeforeCommit.
		/// </summary>
		private List<CallWebServiceSimpleParameterMappingItem> simpleItems;
		private List<CallWebServiceComplexParameterMappingItem> complexItems;
		private readonly XmlTemplateManager templateManager;
		/// <summary>
		/// Set when InitSimpleItems or InitComplexItems rebuilt rows because the stored mappings
		/// failed CheckParameters; OnShown reports it once the form is shown.
		/// </summary>
		private bool parametersUpdated;
		private readonly SelectXmlExportMappingForm selectXmlExportMappingForm;

		public CallWebServiceRequestPart(CallWebServiceActionForm container, bool isHeader)
		{
			this.container = container;
			this.action = container.Element;
			this.isHeader = isHeader;

			// The cast keeps the action's own object only if it is of that kind. For example, if
			// the body uses ComplexRequestHandling, complexHandling is that object and the other
			// three are fresh ones.
			simpleHandling = ActionRequestHandling as SimpleRequestHandling ?? new SimpleRequestHandling(action);
			complexHandling = ActionRequestHandling as ComplexRequestHandling ?? new ComplexRequestHandling(action);
			customHandling = ActionRequestHandling as CustomRequestHandling ?? new CustomRequestHandling(action);
			mappingHandling = ActionRequestHandling as MappingRequestHandling ?? new MappingRequestHandling(action);

			// The template form part is built on customHandling's template itself, so template
			// edits need no separate save step.
			templateFormPart = new TemplateFormPart(customHandling.Template);

		    selectXmlExportMappingForm = new SelectXmlExportMappingForm(action, mappingHandling.MappingId,
                mappingHandling.MappingVariableName, container.FindOperation, isHeader, XmlQualifiedName.Empty);

			templateManager = new XmlTemplateManager();

			// These calls must come after the handling fields are set, because both read the
			// stored mappings and the Handling property.
			InitSimpleItems();
			InitComplexItems();
		}

		private RequestHandling ActionRequestHandling
		{
			get { return isHeader ? action.RequestHeaderHandling : action.RequestBodyHandling; }
			set
			{
				if (isHeader)
					action.RequestHeaderHandling = value;
				else
					action.RequestBodyHandling = value;
			}
		}

		/// <summary>
		/// Decided by reference comparison with the four kept objects. Any other value, including
		/// null, is reported as Mapping.
		/// </summary>
		private RequestHandlingEnum Handling
		{
			get
			{
				if (ActionRequestHandling == simpleHandling)
					return RequestHandlingEnum.Simple;
				else if (ActionRequestHandling == complexHandling)
					return RequestHandlingEnum.Advanced;
				else if (ActionRequestHandling == customHandling)
					return RequestHandlingEnum.Custom;
				else
					return RequestHandlingEnum.Mapping;
			}
			// Assigns the matching kept object to the action; an enum value outside the four
			// throws.
			set
			{
				switch (value)
				{
					case RequestHandlingEnum.Mapping:
						ActionRequestHandling = mappingHandling;
						break;
					case RequestHandlingEnum.Simple:
						ActionRequestHandling = simpleHandling;
						break;
					case RequestHandlingEnum.Advanced:
						ActionRequestHandling = complexHandling;
						break;
					case RequestHandlingEnum.Custom:
						ActionRequestHandling = customHandling;
						break;
					default:
						throw new InvalidOperationException();
				}
			}
		}

		/// <summary>
		/// Shows the message only if a rebuild happened during construction; the text names header
		/// or body.
		/// </summary>
		public void OnShown()
		{
			if (parametersUpdated)
				Dialogs.Info(string.Format("The {0} parameter mappings have been updated because the web service operation was changed.", isHeader ? "header" : "body"));
		}

		/// <summary>
		/// Starts from Simple and falls back to Mapping when the operation cannot use simple
		/// mapping for this part. With no operation found it stays Simple. The rows are then
		/// rebuilt for the result.
		/// </summary>
		public void ResetHandling()
		{
			Handling = RequestHandlingEnum.Simple;

			OperationInfo operation = container.FindOperation();
            if (operation != null && !operation.CanUseSimpleRequestMapping(isHeader))
			    Handling = RequestHandlingEnum.Mapping;

			RefreshParameters();
		}

        /// <summary>
        /// Only simple and advanced handling have row lists; Mapping and Custom leave the rows
        /// alone.
        /// </summary>
        private void RefreshParameters()
        {
            if (ActionRequestHandling == simpleHandling)
                RefreshSimpleItems();
            else if (ActionRequestHandling == complexHandling)
                RefreshComplexItems();
        }

		/// <summary>
		/// Can change Handling as a side effect: a Simple setting is switched to Mapping when the
		/// operation disallows simple mapping. This happens before the switch below, which builds
		/// controls for the adjusted value.
		/// </summary>
		public void CollectControls(TabControlSpec tabControl)
		{
			var caption = isHeader ? "Request header" : "Request body";
			var tabPage = tabControl.AddTabPage(caption.TitleCase(), !isHeader);

			var table = tabPage.AddTable(23);
			var col1 = table.AddColumn(10);
			var col2 = table.AddColumn(PARAMETER_GRID_HEIGHT, true);

			var ignoredHandlingTypes = new HashSet<RequestHandlingEnum>();
			var operation = container.FindOperation();
            if (operation != null && !operation.CanUseSimpleRequestMapping(isHeader))
				{
					if (Handling == RequestHandlingEnum.Simple)
						Handling = RequestHandlingEnum.Mapping;

					ignoredHandlingTypes.Add(RequestHandlingEnum.Simple);
				}
		    // With no request element for this part, Simple, Advanced and Mapping are all hidden,
		    // leaving only Custom to choose.
		    if (operation != null && operation.GetRequestElement(isHeader) == null)
		    {
                ignoredHandlingTypes.Add(RequestHandlingEnum.Advanced);
                ignoredHandlingTypes.Add(RequestHandlingEnum.Simple);
                ignoredHandlingTypes.Add(RequestHandlingEnum.Mapping);
		    }

			// Choosing a radio button goes through SetHandling, so the rows are rebuilt for the
			// new handling.
			col1.AddRadioButtonsEnum(caption + " handling", false, ignoredHandlingTypes).ShowLabel(false)
				.Get(() => Handling)
				.Set(SetHandling);

			switch (Handling)
			{
				case RequestHandlingEnum.Mapping:
					tabPage.AddLabel("Build the request using a single domain-to-XML mapping. This is the recommended option.");
					selectXmlExportMappingForm.CollectControls(tabPage);
					break;
				case RequestHandlingEnum.Simple:
					// The conversion button only appears under Simple handling, since it works
					// from simpleItems.
					col2.AddButton("Convert to custom " + (isHeader ? "header" : "body"), ConvertSimpleItemsToCustomTemplate, 23);

					tabPage.AddLabel("Build the request by simply filling in values for each of the primitive parameters.");

					tabPage.AddGrid(caption + " simple parameters", () => simpleItems, InitSimpleParametersGrid, PARAMETER_GRID_HEIGHT)
						.ShowLabel(false)
						.Resizable(true);
					break;
				case RequestHandlingEnum.Advanced:
					tabPage.AddLabel("Build the request by filling in values or domain-to-XML mappings for each of the parameters.");

					tabPage.AddGrid(caption + " complex parameters", () => complexItems, InitComplexParametersGrid, PARAMETER_GRID_HEIGHT)
						.ShowLabel(false)
						.Resizable(true);
					break;
				case RequestHandlingEnum.Custom:
					tabPage.AddLabel("Build the request using a text template. You have to supply the complete XML text for the request part yourself.");

					// Header only: the first entry is a fixed prompt, and because the getter
					// always returns it, the box goes back to that prompt after each choice.
					if (isHeader)
					{
						List<string> options = new List<string>(new[] {"Insert template..."});
						options.AddRange(templateManager.Names);
						col2.AddComboBox(caption + " insert header template", options, v => v)
							.Get(() => "Insert template...")
							.Set(InsertTemplate)
							.ShowLabel(false);
					}

					templateFormPart.CollectControls(tabPage, true);
					break;
				default:
					throw new InvalidOperationException();
			}
		}

		private void SetHandling(RequestHandlingEnum v)
		{
			Handling = v;
			RefreshParameters();
		}

		/// <summary>
		/// Replaces the whole template. It clears the template, parses the chosen named template
		/// into text plus parameter names, and adds each name through templateFormPart.
		/// </summary>
		private void InsertTemplate(string templateText)
		{
			customHandling.Template.Clear();
			Tuple<string, List<string>> parseTemplate = templateManager.GetParsedTemplate(templateText);
			customHandling.Template.Text = parseTemplate.Item1;

			foreach (string parameter in parseTemplate.Item2)
			{
				templateFormPart.AddParameter(parameter);
			}
		}

		/// <summary>
		/// Custom has no case here; its template is changed in place, as InsertTemplate and
		/// ConvertSimpleItemsToCustomTemplate do.
		/// </summary>
		public void BeforeCommit()
		{
			switch (Handling)
			{
				case RequestHandlingEnum.Simple:
					SaveSimpleItems();
					break;
				case RequestHandlingEnum.Advanced:
					SaveComplexItems();
					break;
				case RequestHandlingEnum.Mapping:
					SaveMappingItems();
					break;
			}
		}

        /// <summary>
        /// Only the variable's name is stored; "" is the fallback value handed to Apply.
        /// </summary>
        private void SaveMappingItems()
        {
            mappingHandling.MappingId = selectXmlExportMappingForm.MappingId;
            mappingHandling.MappingVariableName = selectXmlExportMappingForm.MappingVariable.Apply(v => v.Name, "");
        }

		/// <summary>
		/// Replaces all mappings with one per row, in row order. Unchecked rows store no argument,
		/// mapping id or variable, so values left in an unchecked row are dropped on commit.
		/// </summary>
		private void SaveComplexItems()
		{
			complexHandling.ClearParameterMappings();

			foreach (var item in complexItems)
			{
				WebServiceOperationComplexParameterMapping mapping;
				if (item.IsChecked)
					mapping = new WebServiceOperationComplexParameterMapping(complexHandling, true, item.ParameterName.ToString(), item.Argument,
					                                                         item.MappingId, item.MappingVariableName);
				else
					mapping = new WebServiceOperationComplexParameterMapping(complexHandling, false, item.ParameterName.ToString(), null, null, "");

				complexHandling.AddParameterMapping(mapping);
			}
		}

		/// <summary>
		/// Like SaveComplexItems: every row is saved with its path, but only checked rows keep
		/// their argument.
		/// </summary>
		private void SaveSimpleItems()
		{
			simpleHandling.ClearParameterMappings();

			foreach (var item in simpleItems)
			{
				var mapping = new WebServiceOperationSimpleParameterMapping(simpleHandling, item.IsChecked, item.Path, item.IsChecked ? item.Argument : null);
				simpleHandling.AddParameterMapping(mapping);
			}
		}

		/// <summary>
		/// Looks up each stored path in the current operation for type and flags. Without an
		/// operation or a matching parameter, the type is Unknown and both optional and nillable
		/// are false.
		/// </summary>
		private void InitSimpleItems()
		{
			var operation = container.FindOperation();

			simpleItems = new List<CallWebServiceSimpleParameterMappingItem>();
			foreach (WebServiceOperationSimpleParameterMapping mapping in simpleHandling.ParameterMappings)
			{
				SimpleParameterInfo parameter = operation == null ? null : operation.FindSimpleParameter(mapping.ParameterPath, isHeader);
				DataType type = parameter == null ? DataType.Unknown : XmlSchemaUtil.ToDataType(parameter.Type);
				bool isOptional = parameter != null && parameter.IsOptional;
				bool isNillable = parameter != null && parameter.Nillable;
				CallWebServiceSimpleParameterMappingItem item = new CallWebServiceSimpleParameterMappingItem(mapping.IsChecked, mapping.ParameterPath, type,
				                                                                                             isOptional, isNillable, mapping.Argument);
				simpleItems.Add(item);
			}

		    // Rebuilds only when Simple is active, an operation exists, and CheckParameters
		    // rejects the stored mappings.
		    if (Handling != RequestHandlingEnum.Simple || operation == null || simpleHandling.CheckParameters(operation, isHeader))
		        return;
            RefreshSimpleItems();
            parametersUpdated = true;
		}

        /// <summary>
        /// The new list follows the operation's parameter order. A row whose path still exists
        /// keeps its checked state and argument. A new row starts checked, with the expression
        /// "empty" if nillable. Rows whose path is gone are dropped, and no operation gives an
        /// empty list.
        /// </summary>
        private void RefreshSimpleItems()
        {
            var newItems = new List<CallWebServiceSimpleParameterMappingItem>();
            var operation = container.FindOperation();

            if (operation != null)
            {
                foreach (var parameter in operation.GetSimpleParameters(isHeader))
                {
                    var existingItem = simpleItems.Find(p => p.Path.Equals(parameter.Path));

                    var isChecked = true;
                    var argument = parameter.Nillable ? MicroFlowExpression.FromString("empty") : null;
                    if (existingItem!= null)
                    {
                        isChecked = existingItem.IsChecked;
                        argument = existingItem.Argument;
                    }
                    var item = new CallWebServiceSimpleParameterMappingItem(isChecked, parameter.Path, XmlSchemaUtil.ToDataType(parameter.Type), parameter.IsOptional, parameter.Nillable, argument);
                    newItems.Add(item);
                }
            }
            simpleItems = newItems;
        }

		/// <summary>
		/// The checkbox can be edited only for optional rows, so required rows keep the state set
		/// by the refresh or by EditSimpleArgument.
		/// </summary>
		private void InitSimpleParametersGrid(GridConfig<CallWebServiceSimpleParameterMappingItem> config)
		{
			config.ReadOnlyCellMarkMode = ReadOnlyCellMarkMode.None;
			config.MultiSelect = true;

			config.AddToolEditButton(EditSimpleArgument, "Edit").Caption("Edit value");
			config.AddCheckBoxColumn("", 24, i => i.IsChecked)
				.Set((i, v) => i.IsChecked = v)
				.Editable(i => i.IsOptional)
				.FixedWidth(true);
			config.AddTextColumn("Name", 20, i => i.Name);
			config.AddTextColumn("Type", 10, i => i.Type.ToString());
			// string.Concat on a single null argument yields an empty string, so rows without an
			// argument show a blank cell.
			config.AddTextColumn("Argument", 20, i => string.Concat(i.Argument).Compactify());
		}

		/// <summary>
		/// Cancel leaves the row untouched. A non-null expression also checks the row, while a null
		/// result clears the argument but leaves the check state as it was.
		/// </summary>
		private void EditSimpleArgument(CallWebServiceSimpleParameterMappingItem item)
		{
			string title = string.Format("Argument for {0} parameter '{1}' ({2})", isHeader ? "header" : "body", item.Name, item.Type);
			var context = new MicroFlowExpressionContext(action, true, action.ScopeVariables, item.Type, DataType.String);
			using (EditExpressionForm form = new EditExpressionForm(title, context, item.Argument))
			{
				if (form.ShowDialog() != DialogResult.OK)
					return;
				item.Argument = form.Expression;
				if (form.Expression != null)
					item.IsChecked = true;
			}
		}

		/// <summary>
		/// Stored parameter names are parsed back into qualified names. Each row keeps its mapping
		/// id and variable even when the operation or parameter cannot be found, in which case the
		/// type is Unknown.
		/// </summary>
		private void InitComplexItems()
		{
			var operation = container.FindOperation();
			complexItems = new List<CallWebServiceComplexParameterMappingItem>();
			foreach (WebServiceOperationComplexParameterMapping mapping in complexHandling.ParameterMappings)
			{
				var qualifiedName = XmlSchemaUtil.CreateXmlQualifiedName(mapping.ParameterName);
				ComplexParameterInfo parameter = operation == null ? null : operation.FindComplexParameter(qualifiedName, XmlQualifiedName.Empty, isHeader);
				DataType type = parameter == null ? DataType.Unknown : XmlSchemaUtil.ToDataType(parameter.PrimitiveType);
				bool isOptional = parameter != null && parameter.IsOptional;
				bool isNillable = parameter != null && parameter.Nillable;
				ExportMappingIdentifier exportMappingId = mapping.MappingId;
				string exportMappingVariableName = mapping.MappingVariableName;
				CallWebServiceComplexParameterMappingItem item = new CallWebServiceComplexParameterMappingItem(mapping.IsChecked, qualifiedName, isHeader, type,
				                                                                                               isOptional, isNillable, mapping.Argument,
				                                                                                               exportMappingId, exportMappingVariableName);
				complexItems.Add(item);
			}

		    // Same rebuild rule as for simple rows, applied only when Advanced handling is active.
		    if (Handling != RequestHandlingEnum.Advanced || operation == null || complexHandling.CheckParameters(operation, isHeader))
		        return;
            RefreshComplexItems();
            parametersUpdated = true;
		}

        /// <summary>
        /// Rows are matched by qualified name; XmlQualifiedName's == compares both local name and
        /// namespace. Only primitive nillable parameters get "empty" as their starting argument.
        /// </summary>
        private void RefreshComplexItems()
        {
            var newItems = new List<CallWebServiceComplexParameterMappingItem>();
            var operation = container.FindOperation();
            if (operation != null)
            {
                var addedParameters = new HashSet<XmlQualifiedName>();
                foreach (var parameter in operation.GetComplexParameters(isHeader))
                {
                    // A complex parameter may show up in multiple places, we just show it one time.
                    if (addedParameters.Contains(parameter.ParameterName))
                        continue;
                    addedParameters.Add(parameter.ParameterName);

                    var isChecked = true;
                    var argument = parameter.IsPrimitive && parameter.Nillable ? MicroFlowExpression.FromString("empty") : null;
                    ExportMappingIdentifier mappingId = null;
                    String variable = "";
                    var existingItem = complexItems.Find(p => p.ParameterName == parameter.ParameterName);
                    if (existingItem != null)
                    {
                        isChecked = existingItem.IsChecked;
                        argument = existingItem.Argument;
                        mappingId = existingItem.MappingId;
                        variable = existingItem.MappingVariableName;
                    }
                    var item = new CallWebServiceComplexParameterMappingItem(isChecked, parameter.ParameterName, isHeader, XmlSchemaUtil.ToDataType(parameter.PrimitiveType),
                        parameter.IsOptional, parameter.Nillable, argument, mappingId, variable);
                    newItems.Add(item);
                }
            }
            complexItems = newItems;
        }

		/// <summary>
		/// Same layout as the simple grid, except that type and argument text come from the row's
		/// GridType and GridArgument.
		/// </summary>
		private void InitComplexParametersGrid(GridConfig<CallWebServiceComplexParameterMappingItem> config)
		{
			config.ReadOnlyCellMarkMode = ReadOnlyCellMarkMode.None;
			config.MultiSelect = true;

			config.AddToolEditButton(EditComplexArgument, "Edit").Caption("Edit value");
			config.AddCheckBoxColumn("", 24, i => i.IsChecked)
				.Set((i, v) => i.IsChecked = v)
				.Editable(i => i.IsOptional)
				.FixedWidth(true);
			config.AddTextColumn("Name", 20, i => i.Name);
			config.AddTextColumn("Type", 10, i => i.GridType);
			config.AddTextColumn("Argument", 20, i => i.GridArgument);
		}

		/// <summary>
		/// Rows with a known primitive type get an expression dialog, and unlike simple rows,
		/// saving does not check the row. Other rows get a domain-to-XML mapping picker bound to
		/// this parameter's name and part. On OK, both the variable name and the mapping id are
		/// written to the row.
		/// </summary>
		private void EditComplexArgument(CallWebServiceComplexParameterMappingItem item)
		{
			if (item.PrimitiveType.IsKnown)
			{
				string title = string.Format("Argument for {0} parameter '{1}' ({2})", isHeader ? "header" : "body", item.Name, item.PrimitiveType);
				var context = new MicroFlowExpressionContext(action, true, action.ScopeVariables, item.PrimitiveType, DataType.String);
				using (EditExpressionForm form = new EditExpressionForm(title, context, item.Argument))
				{
					if (form.ShowDialog() != DialogResult.OK)
						return;
					item.Argument = form.Expression;
				}
			}
			else
			{
				var exportMappingForm = new SelectXmlExportMappingForm(action, item.MappingId, item.MappingVariableName, container.FindOperation, item.IsHeaderParameter, item.ParameterName);
                PropertiesFormConfig config = new PropertiesFormConfig();
				config.HelpPageName = action.GetHelpPageName();

                using (FormsForm form = new FormsForm("Select Domain-to-XML Mapping", exportMappingForm, config))
				{
					form.Width = 480;
					if (form.ShowDialog() != DialogResult.OK)
						return;
			        item.MappingVariableName = exportMappingForm.MappingVariable.Apply(v => v.Name, "");
		            item.MappingId = exportMappingForm.MappingId;
				}
			}
		}

        /// <summary>
        /// Does nothing without an operation. The text comes from the operation's current simple
        /// parameters, while the template parameters come from simpleItems in row order.
        /// Placeholder {n} therefore pairs with the nth row only when both lists are in the same
        /// order, as they are after RefreshSimpleItems.
        /// </summary>
        private void ConvertSimpleItemsToCustomTemplate()
        {
			OperationInfo operation = container.FindOperation();
	        if (operation == null)
				return;

	        customHandling.Template.Clear();

	        string templateText = ExtractCustomRequestPart(operation.GetSimpleParameters(isHeader));
	        customHandling.Template.Text = templateText;
			foreach (var item in simpleItems)
	        {
				customHandling.Template.AddParameter(new TemplateParameter(customHandling.Template, item.Argument));
	        }

	        // Switches to Custom without calling RefreshParameters; the simple rows stay in memory
	        // unchanged.
	        Handling = RequestHandlingEnum.Custom;
        }

		/// <summary>
		/// Walks each parameter's path steps down from a root node through GetChild, then sets the
		/// final node's text to a numbered placeholder. The first parameter gets "{1}", the second
		/// "{2}", and so on, since the doubled braces in the format string are literal.
		/// </summary>
		private static string ExtractCustomRequestPart(IEnumerable<SimpleParameterInfo> parameters)
		{
			// Build a tree with our path information
			MXmlNode node = new MXmlNode();

			int i = 1;
			foreach (var parameter in parameters)
			{
				var currentNode = node;
				foreach (var step in parameter.Path.Steps)
				{
					var part = new XmlQualifiedName(step.QualifiedElementName.Name, step.QualifiedElementName.Namespace);

					currentNode = currentNode.GetChild(part);
				}
				currentNode.Text = string.Format("{{{0}}}", i++);
			}

			// Render the tree to a string
			var sb = new StringBuilder();
			// Only the root's children are rendered, so the root node itself adds nothing to the
			// resulting text.
			foreach (var child in node.Children)
			{
				child.Render(sb);
			}

			return sb.ToString();
		}
	}
}
