using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.CallableDocument;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Controls.Grids;
using Zenranix.Modeler.Controls.TextEditors;
using Zenranix.Modeler.Core.View.Clipboard;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Url;
using Zenranix.Modeler.Utility.DIContainer;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Deployment;
using Zenranix.Modeler.Runners;
using Zenranix.Modeler.Settings;
using Zenranix.Modeler.UIFramework;
using MoreLinq;
using static Zenranix.Modeler.Internationalization.Localizations;

namespace Zenranix.Modeler.Core.View.UrlForm {
	/// <summary>
	/// A text box for the url and a list of all parameters.
	/// </summary>
	public abstract class UrlForm : DefaultFormSpec{
		private static readonly IClipboard clipboard = ServiceLocator.ObsoleteResolve<IClipboard>();
		private static readonly IRunProfileManager runProfileManager = ServiceLocator.ObsoleteResolve<IRunProfileManager>();
		private static readonly ILocalRunConfigurationsManager localRunConfigurationsManager = ServiceLocator.ObsoleteResolve<ILocalRunConfigurationsManager>();
		private String _parametersHintLabel;

		/// <summary>
		/// The title of this form.
		/// </summary>
		public override LocalizableString Title {
			get { return "Edit URL"; }
		}

		/// <summary>
		/// The description text that is shown above the parameters to explain the URL.
		/// </summary>
		protected abstract String GetDescription(String parametersHintLabel);

		/// <summary>
		/// The title for the parameter column.
		/// </summary>
		protected virtual String ParameterColumnTitle {
			get { return Localizations.I18n("Parameter"); }
		}

		private String ParametersHintLabel {
			// Computed lazily once, so the random pick is not repeated on each read.
			get { return _parametersHintLabel ?? (_parametersHintLabel = GetParametersHintLabel()); }
		}

		/// <summary>
		/// The URL you want to create.
		/// </summary>
		private TextEditorController TextEditor { get; }

		/// <summary>
		/// The document to edit the URL for
		/// </summary>
		private IHasUrl Document { get; }

		protected UrlForm(IHasUrl document) {
			Document = document;
			TextEditor = new TextEditorController(new UrlLanguage(document), true).SetMultiline(false);
		}

		/// <inheritdoc cref="DefaultFormSpec.CollectControls(IGroup, IUIFrameworkForm)" />
		public override void CollectControls(IGroup grp, IUIFrameworkForm uiForm){
			TableSpec tableSpecUrlRow = grp.AddTable();
			tableSpecUrlRow.AddColumn().AddLabel(GetUrlPrefix());
			// Surrounding whitespace is trimmed before the URL is stored on the document.
			tableSpecUrlRow.AddColumn(ColumnWidth.AutoExpand).AddFormControl("URL", TextEditor).ShowLabel(false).Get(() => Document.Url).Set(u => Document.Url = u.Trim());

			grp.AddLabel(GetDescription(ParametersHintLabel));
			
			TableSpec tableSpecHelpRow = grp.AddTable();
			tableSpecHelpRow.AddColumn().AddLabel(Localizations.I18n("Example: {0}", GenerateExampleUrl(true)));
			tableSpecHelpRow.AddColumn(ColumnWidth.Absolute(75)).AddLink("Copy URL", () => clipboard.SetText(GetBaseUrl() + GenerateExampleUrl(false))).Indent(4);

			grp.AddGrid("Microflow and URL parameter mapping", GetGridItems, InitGrid).Resizable();
		}

		private static string GetBaseUrl() {
			// In shared local mode the app URL comes from the run profile, otherwise from the
			// active local configuration; the trailing slash is trimmed because the example URL
			// starts with the prefix.
			return (runProfileManager.ActiveRunMode == ProjectRunMode.SHARED_LOCAL ? runProfileManager.AppUrl : localRunConfigurationsManager.ActiveConfiguration.ApplicationRootUrl).TrimEnd('/');
		}

		private void InitGrid(IEtoGridConfig<Tuple<ICallableDocumentParameter, string, bool>> config) {
			config.AddTextColumn(ParameterColumnTitle, 80, v => v.Item1.Name);
			config.AddTextColumn("Retrieve by", 200, v => String.IsNullOrWhiteSpace(v.Item2) ? (string)Localizations.I18n("[N/A]") : v.Item2);
			// The checkbox column is only added when the parsed URL supports query strings, so
			// Item3 is never shown otherwise.
			if(Document.ParsedUrlContainer.SupportsQueryStringParameters) {
				config.AddCheckBoxColumn("Query string", 50, t => t.Item3).Set((obj, value) => {
					if(value) {
						Document.ParsedUrlContainer.AddToQueryStringParameters(obj.Item1);
					} else {
						Document.ParsedUrlContainer.RemoveFromQueryStringParameters(obj.Item1);
					}
				}).Editable(obj => !String.IsNullOrEmpty(Document.Url) && obj.Item1.Type.IsPrimitive);
			}
		}

		/// <summary>
		/// Grid items are the parameters that are used in the URL and not used in the URL
		/// </summary>
		/// <returns> A list of tuples with the parameter, how it is retrieved, and whether it is a query string parameter </returns>
		private IEnumerable<Tuple<ICallableDocumentParameter,String, Boolean>> GetGridItems() {
			List<Tuple<ICallableDocumentParameter,string, Boolean>> items = new List<Tuple<ICallableDocumentParameter, string, bool>>();
			// A document without parameters gives an empty grid instead of failing in the loop
			// below.
			if (Document.GetParameters() == null) {
				return items;
			}
			
			List<IRouteSegment> parsedUrl = Document.ParsedUrlContainer.ParsedUrl;
			foreach (ICallableDocumentParameter param in Document.GetParameters()) {
				String referenceType;
				// Only the first route segment naming this parameter is used to describe how it is
				// retrieved; parameters absent from the route fall through to the default branch.
				switch (parsedUrl.OfType<IParameterRouteSegment>().FirstOrDefault(p => p.UrlParameter.Name == param.Name)) {
					case ParameterAttributeRouteSegment attributeRouteSegment:
						referenceType = attributeRouteSegment.AttributeName();
						break;
					case PrimitiveParameterRouteSegment primitiveRouteSegment:
						referenceType = primitiveRouteSegment.GenerateExampleValue();
						break;
					case IdParameterAttributeRouteSegment _:
						referenceType = "Id";
						break;
					default:
						// A primitive query-string parameter has no route segment, so its example
						// value comes from the parameter itself.
						if (param.Type.IsPrimitive && Document.ParsedUrlContainer.IsQueryStringParameter(param)) {
							referenceType = ParsedUrlContainer.CreateExampleValue(param);
						}
						else {
							referenceType = I18n("Nothing yet").ToString();
						}
						break;
				}
				// Item3 feeds the "Query string" checkbox column, matching what the container
				// currently holds.
				items.Add(new Tuple<ICallableDocumentParameter, string, bool>(param, referenceType, Document.ParsedUrlContainer.IsQueryStringParameter(param)));
			}
			return items;
		}

		private IEnumerable<IEnumerable<String>> GetExampleLabels() {
			if (Document.GetParameters() == null) {
				return Enumerable.Empty<IEnumerable<String>>();
			}
			return Document.GetParameters().Select(parameter => ExamplesForEntity(parameter.Type.EntityId.Resolve(parameter), parameter.Name));
		}
		
		private static IEnumerable<String> ExamplesForEntity(IEntity entity, string parameter) {
			// A null entity (the parameter type has no resolvable entity) yields a null list,
			// which the caller skips after flattening.
			List<String> examples = entity?.Attributes.Where(attr => ParsedUrlContainer.AllowedTypes.Contains(attr.Type.GetDataType().Kind)).Select(attr => $"{{{parameter}/{attr.Name}}}").ToList();
			// Every entity example also offers its Id, so an entity with no allowed attributes
			// still contributes one example.
			examples?.Add($"{{{parameter}/{I18n("Id")}}}");
			return examples;
		}

		private String GetParametersHintLabel() {
			// Now select any 2 of the available attributes and build a string that shows an example of the URL
			var items = GetExampleLabels().Flatten().Where(attr => attr != null).Shuffle().Take(2).ToList();
			switch (items.Count) {
				case 0:
					// With no entity parameters or attributes to sample, a fixed placeholder is
					// shown instead.
					return "{ExampleParameter/Id}";
				case 1:
					return items.Single().ToString();
				case 2:
					return I18n("{0} or {1}", items.ToArray());
				default:
					// Take(2) caps the count at two, so this branch cannot be reached.
					throw new ArgumentOutOfRangeException(nameof(items.Count));
			}
		}
		
		protected string GetUrlPrefix(){
			// Get WebUISettings url prefix
			return Document.GetProject().Settings.WebUISettings.GetNormalizedUrlPrefix();
		}

		/// <summary>
		/// Generate the example url with parameters
		/// </summary>
		private String GenerateExampleUrl(bool escapeForEto) {
			var s = Document.ParsedUrlContainer.GenerateExampleUrl(GetUrlPrefix());
			// A single "&" in Eto label text marks the following character as a mnemonic, so it is
			// doubled for display; the copy link passes false to keep the real ampersands.
			return escapeForEto ? s.Replace("&", "&&") : s;
		}
	}
}
