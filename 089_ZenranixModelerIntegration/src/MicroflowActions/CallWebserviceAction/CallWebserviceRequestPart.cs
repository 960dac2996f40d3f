/*
 * Edits one request part of a web service call action, either the header or the body, inside the
 * call action dialog. The constructor reuses the action's current handling object for its kind and
 * creates new ones for the other kinds, so the four handling objects (Simple, Advanced, Custom,
 * Mapping) stay alive while the user switches between them. The radio buttons write the chosen
 * object straight into the action's header or body slot. Simple and complex parameter rows are
 * working copies: they are loaded from stored mappings, rebuilt against the container's current
 * operation when they no longer match, and written back only by BeforeCommit. CollectControls
 * builds a tab page whose contents depend on the current handling, and a simple parameter list can
 * be turned into a custom XML template with numbered placeholders.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Integration.ExportMappings;
using Zenranix.Modeler.Integration.ExternalElements;
using Zenranix.Modeler.Integration.MicroflowActions.CallWebserviceAction.RequestHandlings;
using Zenranix.Modeler.Integration.MicroflowActions.ExportXML;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Integration.WebServices.Call;
using Zenranix.Modeler.Integration.XmlSchemas;
using Zenranix.Modeler.MicroFlows;
using Zenranix.Modeler.MicroFlows.Expressions;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Collections;
using Zenranix.Modeler.Utility.Forms;
using Zenranix.Modeler.Utility.Grids;
using Zenranix.Modeler.WebServices;

namespace Zenranix.Modeler.Integration.MicroflowActions.CallWebserviceAction
{
	class CallWebServiceRequestPart
	{
		#region Members

		/// <summary>
		/// Used both as the initial height of the resizable table column and as the height of the
		/// simple and complex parameter grids.
		/// </summary>
		private const int PARAMETER_GRID_HEIGHT = 250;

		private readonly CallWebServiceAction action;
		private readonly ComplexRequestHandling complexHandling;
		private readonly CallWebServiceActionForm container;
		private readonly CustomRequestHandling customHandling;
		/// <summary>
		/// Chooses header or body for every lookup on the action and on the operation, so one
		/// instance never touches the other part.
		/// </summary>
		private readonly bool isHeader;
		private readonly MappingRequestHandling mappingHandling;
		private readonly SelectXmlExportMappingForm selectXmlExportMappingForm;
		private readonly SimpleRequestHandling simpleHandling;
		private readonly TemplateFormPart templateFormPart;
		/// <summary>
		/// Rows shown in the Advanced grid; RefreshComplexItems replaces the list rather than
		/// editing it, and only SaveComplexItems copies it into complexHandling.
		/// </summary>
		private List<CallWebServiceComplexParameterMappingItem> complexItems;
		/// <summary>
		/// Set by InitSimpleItems or InitComplexItems when stored mappings failed CheckParameters
		/// and were rebuilt; OnShown reads it to tell the user.
		/// </summary>
		private bool parametersUpdated;
		private List<CallWebServiceSimpleParameterMappingItem> simpleItems;
		private readonly XmlTemplateManager templateManager;
		#endregion

		#region Construction

		public CallWebServiceRequestPart( CallWebServiceActionForm container, bool isHeader )
		{
			this.container = container;
			this.action = container.Element;
			this.isHeader = isHeader;

			// The cast matching the action's current handling reuses that object with its stored
			// data; a kind whose cast fails gets a new handling bound to the action, so the
			// Handling getter can tell the active kind by comparing against these fields.
			this.simpleHandling = (ActionRequestHandling as SimpleRequestHandling) ?? new SimpleRequestHandling( this.action );
			this.complexHandling = (ActionRequestHandling as ComplexRequestHandling) ?? new ComplexRequestHandling( this.action );
			this.customHandling = (ActionRequestHandling as CustomRequestHandling) ?? new CustomRequestHandling( this.action );
			this.mappingHandling = (ActionRequestHandling as MappingRequestHandling) ?? new MappingRequestHandling( this.action );

			// The template form part works on customHandling.Template itself, so its edits need no
			// copy step at commit.
			this.templateFormPart = new TemplateFormPart( this.customHandling.Template );
			// Seeded from the stored mapping id and variable name; XmlQualifiedName.Empty is
			// passed here, while the per-parameter picker in EditComplexArgument passes a specific
			// parameter name.
			this.selectXmlExportMappingForm = new SelectXmlExportMappingForm( this.action, this.mappingHandling.MappingId, this.mappingHandling.MappingVariableName, this.container.FindOperation, this.isHeader, XmlQualifiedName.Empty );

			this.templateManager = new XmlTemplateManager();

			// Must follow the handling assignments above: both Init methods read the handling
			// fields and the Handling property compares against them.
			this.InitSimpleItems();
			this.InitComplexItems();
		}

		/// <summary>
		/// Routes reads and writes to the action's header slot or body slot according to isHeader.
		/// </summary>
		private RequestHandling ActionRequestHandling
		{
			get
			{
				if (this.isHeader)
				{
					return this.action.RequestHeaderHandling;
				}

				return this.action.RequestBodyHandling;
			}
			set
			{
				if (this.isHeader)
				{
					this.action.RequestHeaderHandling = value;
				}
				else
				{
					this.action.RequestBodyHandling = value;
				}
			}
		}

		/// <summary>
		/// Compares the action's current handling with the cached objects; when it matches none of
		/// the Simple, Advanced or Custom objects the getter reports Mapping. The setter only swaps
		/// which cached object the action holds and throws for a value outside the four cases.
		/// </summary>
		private RequestHandlingEnum Handling
		{
			get
			{
				if (this.ActionRequestHandling == this.simpleHandling)
				{
					return RequestHandlingEnum.Simple;
				}
				if (this.ActionRequestHandling == this.complexHandling)
				{
					return RequestHandlingEnum.Advanced;
				}
				if (this.ActionRequestHandling == this.customHandling)
				{
					return RequestHandlingEnum.Custom;
				}
				return RequestHandlingEnum.Mapping;
			}
			set
			{
				switch (value)
				{
					case RequestHandlingEnum.Mapping:
						this.ActionRequestHandling = this.mappingHandling;
						break;
					case RequestHandlingEnum.Simple:
						this.ActionRequestHandling = this.simpleHandling;
						break;
					case RequestHandlingEnum.Advanced:
						this.ActionRequestHandling = this.complexHandling;
						break;
					case RequestHandlingEnum.Custom:
						this.ActionRequestHandling = this.customHandling;
						break;
					default:
						throw new InvalidOperationException();
				}
			}
		}

		#endregion

		#region CallWebServiceActionForm Events

		/// <summary>
		/// parametersUpdated is not reset here, so the notice appears on every call while it stays
		/// true.
		/// </summary>
		public void OnShown()
		{
			if (this.parametersUpdated)
			{
				Dialogs.Info( String.Format( "The {0} parameter mappings have been updated because the web service operation was changed.", (this.isHeader ? "header" : "body") ) );
			}
		}

		/// <summary>
		/// Starts from Simple and falls back to Mapping only when an operation is found that cannot
		/// use simple mapping for this part. With no operation it stays Simple, and
		/// RefreshParameters then yields an empty row list.
		/// </summary>
		public void ResetHandling()
		{
			this.Handling = RequestHandlingEnum.Simple;
			OperationInfo operation = this.container.FindOperation();
			if (operation != null && !operation.CanUseSimpleRequestMapping( this.isHeader ))
			{
				this.Handling = RequestHandlingEnum.Mapping;
			}
			this.RefreshParameters();
		}

		/// <summary>
		/// Only the simple and complex rows are derived from the operation; Custom and Mapping have
		/// no rows to rebuild.
		/// </summary>
		private void RefreshParameters()
		{
			if (this.ActionRequestHandling == this.simpleHandling)
			{
				this.RefreshSimpleItems();
			}
			else if (this.ActionRequestHandling == this.complexHandling)
			{
				this.RefreshComplexItems();
			}
		}
		#endregion

		#region Controls

		public void CollectControls( TabControlSpec tabControl )
		{
			string header = (this.isHeader ? "Request header" : "Request body");
			TabPageSpec page = tabControl.AddTabPage( StringUtil.TitleCase( header ), !this.isHeader );

			var group = page.AddTable( 23 );
			ColumnSpec section1 = group.AddColumn( 10, false );
			ColumnSpec section2 = group.AddColumn( PARAMETER_GRID_HEIGHT, true ); // resizable

			// Set passed to the radio buttons. It gets Simple when the operation cannot use simple
			// mapping, and Advanced, Simple and Mapping when the operation has no request element
			// for this part, leaving Custom as the only kind outside the set. With no operation it
			// stays empty.
			HashSet<RequestHandlingEnum> handlings = new HashSet<RequestHandlingEnum>();

			OperationInfo operation = this.container.FindOperation();
			if (operation != null && !operation.CanUseSimpleRequestMapping( this.isHeader ))
			{
				// Changes the action's handling while building controls, so the page below is
				// never built for Simple when the operation rules it out.
				if (this.Handling == RequestHandlingEnum.Simple)
				{
					this.Handling = RequestHandlingEnum.Mapping;
				}

				handlings.Add( RequestHandlingEnum.Simple );
			}

			if (operation != null && operation.GetRequestElement( this.isHeader ) == null)
			{
				handlings.Add( RequestHandlingEnum.Advanced );
				handlings.Add( RequestHandlingEnum.Simple );
				handlings.Add( RequestHandlingEnum.Mapping );
			}

			// The setter goes through SetHandling, so choosing a kind also rebuilds that kind's
			// rows from the current operation.
			section1.AddRadioButtonsEnum<RequestHandlingEnum>( header + " handling", false, handlings )
					.ShowLabel( false )
					.Get( () => Handling )
					.Set( this.SetHandling );

			// Handling is read once here, so the page reflects the kind that was active when the
			// controls were collected.
			switch (this.Handling)
			{
				case RequestHandlingEnum.Mapping:

					(page as IGroup).AddLabel( "Build the request using a single domain-to-XML mapping. This is the recommended option." );
					this.selectXmlExportMappingForm.CollectControls( page );

					break;

				case RequestHandlingEnum.Simple:
					{
						(section2 as IGroup).AddButton( "Convert to custom " + (this.isHeader ? "header" : "body"), this.ConvertSimpleItemsToCustomTemplate );
						(page as IGroup).AddLabel( "Build the request by simply filling in values for each of the primitive parameters." );
						// The grid reads the rows through a lambda, so it gets the current
						// simpleItems field even after a refresh replaces the list.
						page.AddGrid( header + " simple parameters", () => this.simpleItems, this.InitSimpleParametersGrid, PARAMETER_GRID_HEIGHT )
							.ShowLabel( false )
							.Resizable( true );
					}
					break;

				case RequestHandlingEnum.Advanced:
					(page as IGroup).AddLabel( "Build the request by filling in values or domain-to-XML mappings for each of the parameters." );
					page.AddGrid( header + " complex parameters", () => this.complexItems, this.InitComplexParametersGrid, PARAMETER_GRID_HEIGHT )
						.ShowLabel( false )
						.Resizable( true );

					break;

				case RequestHandlingEnum.Custom:

					(page as IGroup).AddLabel( "Build the request using a text template. You have to supply the complete XML text for the request part yourself." );

					// The template picker is offered only for the header part.
					if (this.isHeader)
					{
						var templateList = new List<string> {"Insert template..."};
						templateList.AddRange( this.templateManager.Names );
						// The getter always returns the prompt entry, so the box shows the prompt
						// rather than the last template picked, and a pick is handed to
						// InsertTemplate.
						section2.AddComboBox( header + " insert header template", templateList, v => v )
						        .Get( () => "Insert template..." )
						        .Set( this.InsertTemplate )
						        .ShowLabel( false );
					}

					templateFormPart.CollectControls( page, true );

					break;

				default:
					throw new InvalidOperationException();
			}
		}

		private void SetHandling( RequestHandlingEnum v )
		{
			this.Handling = v;
			this.RefreshParameters();
		}

		/// <summary>
		/// Replaces the whole custom template: Item1 of the parsed tuple becomes the text, and each
		/// name in Item2 is added through templateFormPart so its controls see the new parameters.
		/// </summary>
		private void InsertTemplate(string templateText)
		{
			this.customHandling.Template.Clear();

			Tuple<string, List<string>> parsedTemplate = this.templateManager.GetParsedTemplate( templateText );

			this.customHandling.Template.Text = parsedTemplate.Item1;

			foreach (var parameter in parsedTemplate.Item2)
			{
				this.templateFormPart.AddParameter( parameter );
			}
		}

		#endregion

		#region Commit

		/// <summary>
		/// Custom has no case because templateFormPart and InsertTemplate write into
		/// customHandling.Template directly.
		/// </summary>
		public void BeforeCommit()
		{
			switch (this.Handling)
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

		private void SaveMappingItems()
		{
			this.mappingHandling.MappingId = this.selectXmlExportMappingForm.MappingId;
			// Falls back to an empty name when the form has no mapping variable.
			this.mappingHandling.MappingVariableName = this.selectXmlExportMappingForm.MappingVariable.Apply( v => v.Name, "" );
		}

		/// <summary>
		/// Rebuilds all complex mappings from the rows in row order, dropping what the handling
		/// held before.
		/// </summary>
		private void SaveComplexItems()
		{
			this.complexHandling.ClearParameterMappings();

			foreach (CallWebServiceComplexParameterMappingItem item in this.complexItems)
			{
				WebServiceOperationComplexParameterMapping newParameterMapping;
				if (item.IsChecked)
				{
					newParameterMapping = new WebServiceOperationComplexParameterMapping( this.complexHandling, true, item.ParameterName.ToString(), item.Argument, item.MappingId, item.MappingVariableName );
				}
				else
				{
					// An unchecked row keeps only its name; its argument, mapping id and variable
					// name are dropped at commit even if they were edited.
					newParameterMapping = new WebServiceOperationComplexParameterMapping( this.complexHandling, false, item.ParameterName.ToString(), null, null, "" );
				}
				this.complexHandling.AddParameterMapping( newParameterMapping );
			}
		}

		private void SaveSimpleItems()
		{
			this.simpleHandling.ClearParameterMappings();

			foreach (CallWebServiceSimpleParameterMappingItem item in this.simpleItems)
			{
				// As with complex rows, the argument is stored only for checked rows.
				WebServiceOperationSimpleParameterMapping newParameterMapping = new WebServiceOperationSimpleParameterMapping( this.simpleHandling, item.IsChecked, item.Path, (item.IsChecked ? item.Argument : null) );
				this.simpleHandling.AddParameterMapping( newParameterMapping );
			}
		}
		#endregion

		#region Simple Parameters

		/// <summary>
		/// Builds rows from the stored mappings. If no operation is found, or it lacks the
		/// parameter, the row gets DataType.Unknown and is neither optional nor nillable. The rows
		/// are checked against the operation only while Simple is the active kind.
		/// </summary>
		private void InitSimpleItems()
		{
			OperationInfo operation = this.container.FindOperation();

			this.simpleItems = new List<CallWebServiceSimpleParameterMappingItem>();
			foreach (WebServiceOperationSimpleParameterMapping parameterMapping in this.simpleHandling.ParameterMappings)
			{
				SimpleParameterInfo info = operation == null ? null : operation.FindSimpleParameter( parameterMapping.ParameterPath, this.isHeader );
				var type = info == null ? DataType.Unknown : XmlSchemaUtil.ToDataType( info.Type );
				var optional = info != null && info.IsOptional;
				var nillable = info != null && info.Nillable;

				var item = new CallWebServiceSimpleParameterMappingItem( parameterMapping.IsChecked, parameterMapping.ParameterPath, type, optional, nillable, parameterMapping.Argument );
				this.simpleItems.Add( item );
			}

			if (this.Handling == RequestHandlingEnum.Simple && operation != null)
			{
				if (!this.simpleHandling.CheckParameters( operation, this.isHeader ))
				{
					this.RefreshSimpleItems();
					this.parametersUpdated = true;
				}
			}
		}

		/// <summary>
		/// Makes the rows follow the operation's current parameter list. Old rows matched by path
		/// keep their check state and argument, and rows whose path the operation no longer has are
		/// dropped. For example, stored paths A and B against new parameters B and C give B as it
		/// was, plus C checked with a default argument. With no operation the list becomes empty.
		/// </summary>
		private void RefreshSimpleItems()
		{
			List<CallWebServiceSimpleParameterMappingItem> newItems = new List<CallWebServiceSimpleParameterMappingItem>();

			OperationInfo operation = this.container.FindOperation();
			if (operation != null)
			{
				foreach (SimpleParameterInfo parameter in operation.GetSimpleParameters( this.isHeader ))
				{
					CallWebServiceSimpleParameterMappingItem oldItem = this.simpleItems.Find( p => p.Path.Equals( parameter.Path ) );

					bool isChecked = true;
					// A new nillable parameter starts with the expression "empty"; any other new
					// parameter starts with no argument.
					MicroFlowExpression argument = parameter.Nillable ? MicroFlowExpression.FromString( "empty" ) : null;
					if (oldItem != null)
					{
						isChecked = oldItem.IsChecked;
						argument = oldItem.Argument;
					}

					CallWebServiceSimpleParameterMappingItem newItem = new CallWebServiceSimpleParameterMappingItem( isChecked, parameter.Path, XmlSchemaUtil.ToDataType( parameter.Type ), parameter.IsOptional, parameter.Nillable, argument );
					newItems.Add( newItem );
				}
			}

			this.simpleItems = newItems;
		}

		private void InitSimpleParametersGrid( GridConfig<CallWebServiceSimpleParameterMappingItem> config )
		{
			config.ReadOnlyCellMarkMode = ReadOnlyCellMarkMode.Never;
			config.MultiSelect = true;

			config.AddToolEditButton( EditSimpleArgument, "Edit" ).Caption( "Edit value" );
			// The check box can be toggled only for optional parameters.
			config.AddCheckBoxColumn( "", 24, ( CallWebServiceSimpleParameterMappingItem i ) => i.IsChecked ).Set( ( i, v ) => i.IsChecked = v ).Editable( i => i.IsOptional ).FixedWidth( true );
			config.AddTextColumn( "Name", 20, ( CallWebServiceSimpleParameterMappingItem i ) => i.Name );
			config.AddTextColumn( "Type", 10, ( CallWebServiceSimpleParameterMappingItem i ) => i.Type.ToString() );
			// string.Concat turns a null argument into an empty string before it is compacted for
			// display.
			config.AddTextColumn( "Argument", 20, ( CallWebServiceSimpleParameterMappingItem i ) => StringUtil.Compactify( string.Concat( i.Argument ) ) );
		}

		/// <summary>
		/// After OK the row gets the edited expression, and a non-null expression also checks the
		/// row. Clearing the expression leaves the check state as it was.
		/// </summary>
		private void EditSimpleArgument(CallWebServiceSimpleParameterMappingItem item)
		{
			string caption = String.Format( "Argument for {0} parameter '{1}' ({2})", (this.isHeader ? "header" : "body"), item.Name, item.Type );

			MicroFlowExpressionContext context = new MicroFlowExpressionContext( this.action, true, this.action.ScopeVariables, item.Type, DataType.String );
			using (EditExpressionForm editExpressionForm = new EditExpressionForm( caption, context, item.Argument ))
			{
				if (editExpressionForm.ShowDialog() == DialogResult.OK)
				{
					item.Argument = editExpressionForm.Expression;
					if (editExpressionForm.Expression != null)
					{
						item.IsChecked = true;
					}
				}
			}
		}
		#endregion

		#region Complex Parameters

		/// <summary>
		/// Mirrors InitSimpleItems for the Advanced grid: names are parsed into qualified names,
		/// the type comes from PrimitiveType, and the check against the operation runs only while
		/// Advanced is active.
		/// </summary>
		private void InitComplexItems()
		{
			OperationInfo operation = this.container.FindOperation();

			this.complexItems = new List<CallWebServiceComplexParameterMappingItem>();
			foreach (WebServiceOperationComplexParameterMapping parameterMapping in this.complexHandling.ParameterMappings)
			{
				XmlQualifiedName name = XmlSchemaUtil.CreateXmlQualifiedName( parameterMapping.ParameterName );
				ComplexParameterInfo info = operation == null ? null : operation.FindComplexParameter( name, XmlQualifiedName.Empty, this.isHeader );
				var type = info == null ? DataType.Unknown : XmlSchemaUtil.ToDataType( info.PrimitiveType );
				var optional = info != null && info.IsOptional;
				var nillable = info != null && info.Nillable;

				var item = new CallWebServiceComplexParameterMappingItem( parameterMapping.IsChecked, name, this.isHeader, type, optional, nillable, parameterMapping.Argument, parameterMapping.MappingId, parameterMapping.MappingVariableName );
				this.complexItems.Add( item );
			}

			if (this.Handling == RequestHandlingEnum.Advanced)
			{
				if (operation != null)
				{
					if (!this.complexHandling.CheckParameters( operation, this.isHeader ))
					{
						this.RefreshComplexItems();
						this.parametersUpdated = true;
					}
				}
			}
		}

		/// <summary>
		/// Like RefreshSimpleItems but keyed by qualified parameter name. When the operation lists
		/// a name more than once, only its first occurrence yields a row. New rows get no mapping
		/// id and an empty variable name.
		/// </summary>
		private void RefreshComplexItems()
		{
			var newItems = new List<CallWebServiceComplexParameterMappingItem>();

			OperationInfo info = this.container.FindOperation();
			if (info != null)
			{
				var parameterNames = new HashSet<XmlQualifiedName>();
				foreach (ComplexParameterInfo parameter in info.GetComplexParameters( this.isHeader ))
				{
					if (parameterNames.Contains( parameter.ParameterName ))
					{
						continue;
					}
					parameterNames.Add( parameter.ParameterName );

					var isChecked = true;
					// The "empty" default applies only to primitive nillable parameters, since
					// other parameters are given a mapping, not an expression.
					var argument = parameter.IsPrimitive && parameter.Nillable ? MicroFlowExpression.FromString( "empty" ) : null;
					var mappingId = (ExportMappingIdentifier)null;
					var mappingVariable = "";

					CallWebServiceComplexParameterMappingItem oldItem = this.complexItems.Find( p => p.ParameterName == parameter.ParameterName );
					if (oldItem != null)
					{
						isChecked = oldItem.IsChecked;
						argument = oldItem.Argument;
						mappingId = oldItem.MappingId;
						mappingVariable = oldItem.MappingVariableName;
					}

					// Rows built here pass this.isHeader for the header flag, like rows built in
					// InitComplexItems.
					CallWebServiceComplexParameterMappingItem newItem = new CallWebServiceComplexParameterMappingItem( isChecked, parameter.ParameterName, this.isHeader, XmlSchemaUtil.ToDataType( parameter.PrimitiveType ), parameter.IsOptional, parameter.Nillable, argument, mappingId, mappingVariable );
					newItems.Add( newItem );
				}
			}

			this.complexItems = newItems;
		}


		private void InitComplexParametersGrid( GridConfig<CallWebServiceComplexParameterMappingItem> config )
		{
			config.ReadOnlyCellMarkMode = ReadOnlyCellMarkMode.Never;
			config.MultiSelect = true;

			config.AddToolEditButton( this.EditComplexArgument, "Edit" ).Caption( "Edit value" );
			config.AddCheckBoxColumn( "", 24, ( CallWebServiceComplexParameterMappingItem i ) => i.IsChecked ).Set( ( i, v ) => i.IsChecked = v ).Editable( i => i.IsOptional ).FixedWidth( true );
			config.AddTextColumn( "Name", 20, ( CallWebServiceComplexParameterMappingItem i ) => i.Name );
			config.AddTextColumn( "Type", 10, ( CallWebServiceComplexParameterMappingItem i ) => i.GridType );
			config.AddTextColumn( "Argument", 20, ( CallWebServiceComplexParameterMappingItem i ) => i.GridArgument );
		}

		/// <summary>
		/// A parameter with a known primitive type gets the expression editor. Any other parameter
		/// gets a domain-to-XML mapping picker scoped to that parameter's name. Unlike the simple
		/// editor, neither path changes the check state, and cancelling the picker leaves the row
		/// untouched.
		/// </summary>
		private void EditComplexArgument(CallWebServiceComplexParameterMappingItem item)
		{
			if (item.PrimitiveType.IsKnown)
			{
				string caption = String.Format( "Argument for {0} parameter '{1}' ({2})", (this.isHeader ? "header" : "body"), item.Name, item.PrimitiveType );

				MicroFlowExpressionContext context = new MicroFlowExpressionContext( this.action, true, this.action.ScopeVariables, item.PrimitiveType, DataType.String );
				using (EditExpressionForm editExpressionForm = new EditExpressionForm( caption, context, item.Argument ))
				{
					if (editExpressionForm.ShowDialog() == DialogResult.OK)
					{
						item.Argument = editExpressionForm.Expression;
					}
				}
			}
			else
			{
				// The operation is passed as a lambda so the form looks it up when it needs it.
				SelectXmlExportMappingForm form = new SelectXmlExportMappingForm( this.action, item.MappingId, item.MappingVariableName, () => this.container.FindOperation(), item.IsHeaderParameter, item.ParameterName );

				PropertiesFormConfig propConfig = new PropertiesFormConfig();
				propConfig.HelpPageName = this.action.GetHelpPageName();
				using (FormsForm dlg = new FormsForm( "Select Domain-to-XML Mapping", form, propConfig ))
				{
					dlg.Width = 480; //The default width causes the templates grid to not show properly.

					if (dlg.ShowDialog() != DialogResult.OK)
					{
						return;
					}

					item.MappingVariableName = form.MappingVariable.Apply( a => a.Name, "" );
					item.MappingId = form.MappingId;
				}
			}
		}
		#endregion

		#region Convert To Template

		/// <summary>
		/// Does nothing without an operation. Otherwise it clears the template, writes an XML
		/// skeleton with {1}, {2}, ... placeholders in the order GetSimpleParameters returns, then
		/// adds one template parameter per row, checked or not. Placeholder n pairs with the n-th
		/// added parameter only while simpleItems lists the parameters in that same order, as
		/// RefreshSimpleItems builds it.
		/// </summary>
		private void ConvertSimpleItemsToCustomTemplate()
		{
			var operation = this.container.FindOperation();
			if (operation == null)
			{
				return;
			}

			this.customHandling.Template.Clear();

			string templateText = ExtractCustomRequestPart( operation.GetSimpleParameters( this.isHeader ) );
			this.customHandling.Template.Text = templateText;

			foreach (var simpleItem in this.simpleItems)
			{
				this.customHandling.Template.AddParameter( new TemplateParameter( this.customHandling.Template, simpleItem.Argument ) );
			}

			this.Handling = RequestHandlingEnum.Custom;
		}

		/// <summary>
		/// Builds a tree under an unnamed root by following each parameter's path steps, then puts
		/// the next counter value in the last node's text. For example, two parameters get "{1}"
		/// and "{2}", the doubled braces in the format being literal braces. Only the root's
		/// children are rendered, so the root itself adds no element to the text.
		/// </summary>
		private static string ExtractCustomRequestPart( IEnumerable<SimpleParameterInfo> parameters )
		{
			MXmlNode root = new MXmlNode();
			int counter = 1;
			foreach (var parameter in parameters)
			{
				MXmlNode cursor = root;
				foreach (ElementPathStep step in parameter.Path.Steps)
				{
					// Rebuilds the step's element name from its local name and namespace to use as
					// the child key.
					XmlQualifiedName oldTokerRef = new XmlQualifiedName( step.QualifiedElementName.Name, step.QualifiedElementName.Namespace );
					cursor = cursor.GetChild( oldTokerRef );
				}
				cursor.Text = string.Format( "{{{0}}}", counter++ );
			}

			StringBuilder builder = new StringBuilder();
			foreach (MXmlNode node in root.Children)
			{
				node.Render( builder );
			}
			return builder.ToString();
		}
		#endregion
	}
}
