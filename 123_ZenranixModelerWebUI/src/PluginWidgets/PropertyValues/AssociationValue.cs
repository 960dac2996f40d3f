/*
 * Describes a plugin widget property bound to an association and writes it to the client as an
 * AssociationProperty object. The constructor looks up the on-change action's config once and
 * keeps its own copy of any validation. Write then emits the association parameters, scope,
 * validation and on-change action, plus editability and the restrict flag when set.
 * GetValueDataType maps the association kind to an object or list type of the association's end
 * point.
 */
namespace Zenranix.Modeler.WebUI.PluginWidgets.PropertyValues {
	using System.Collections.Generic;
	using Common;
	using DomainModels;
	using Forms.Actions;
	using Forms.Common;
	using Forms.Elements;
	using Forms.Widgets;
	using Forms.Widgets.Validations;
	using Zenranix.Common;
	using Zenranix.Modeler.Common;
	using Zenranix.Modeler.DomainModels.Paths;
	using Zenranix.Modeler.Microflows;
	using Zenranix.Modeler.Microflows.Expressions;
	using Zenranix.Modeler.Utility;
	using Zenranix.Modeler.WebUI.Forms.Common.Expressions;
	using Zenranix.Modeler.WebUI.Forms.Widgets.MemberWidgets;
	using Zenranix.Modeler.WebUI.Pages;
	using Zenranix.Modeler.WebUI.PluginWidgets.Export;
	[Zenranix.Modeler.Storage.ModelClass("PluginWidgets", "AssociationValue")]
	public class AssociationValue : BaseAssociationValue, IActionContainer, IHasValueDataType {
		private readonly ClientAction onChange;
		private readonly ActionConfig onChangeConfig;

		[CanBeNull]
		public IEnumerable<MicroflowExpression> EditabilityExpressions { get; set;	}

		[CanBeNull]
		public PageVariable CustomSource { get; set; }
		public bool RestrictToDataSource { get; set; }

		[CanBeNull]
		private readonly WidgetValidation validation;

		public AssociationValue(
			IDocumentObject container, 
			EntityPath associationPath,
			string selectableObjectsId,
			ClientAction onChange,
			WidgetValidation validation = null
		) : base(container, associationPath, selectableObjectsId) {
			this.onChange = onChange;
			// The config is read once at construction, and the explicit IActionContainer
			// implementation returns this same config for whatever action it is asked about.
			onChangeConfig = onChange.Container.GetActionConfig(onChange);
			if (validation != null) {
				// The validation is copied with this value as its owner and then postprocessed, so
				// later writes use this value's own copy rather than the caller's instance.
				var copy = Replicator.MakeCopy(validation, this);
				copy.Postprocess();
				this.validation = copy;
			}
		}

		public override void Write(IJsWriter writer, Forms.Exporter.IExportContext context) {
			writer.WriteProperty(
				"AssociationProperty",
				paramWriter => {
					WriteAssociationParameters(paramWriter);
					paramWriter
						.Property("scope")
						.WriteValue(CustomSource?.GetExportId(context) ?? GetWidgetScope(context));
					validation?.Write(paramWriter.JsonProperty("validation"), context);
					onChange.WriteProperties(paramWriter.JsonProperty("onChange"), context);
					if (EditabilityExpressions != null) {
						ParameterisedExpressionWriter.Write(
							EditabilityExpressions,
							paramWriter.JsonProperty("isEditable"),
							context
						);
					}
					// The flag is written only when true, so a false value is left out of the
					// output entirely.
					if (RestrictToDataSource) {
						paramWriter.Property("restrictToDataSource").WriteValue(true);
					}
				}
			);
		}

		ActionConfig IActionContainer.GetActionConfig(ClientAction clientAction) {
			return onChangeConfig;
		}

		public Common.DataType GetValueDataType() {
			// A Reference yields an object type of the end point and a ReferenceSet a list of it;
			// any other association kind throws InvalidOperationException.
			return AssociationType switch {
				Zenranix.Modeler.DomainModels.AssociationType.Reference =>
					Common.DataType.Object(associationPath.EndPointId),
				Zenranix.Modeler.DomainModels.AssociationType.ReferenceSet =>
					Common.DataType.List(associationPath.EndPointId),
				_ => throw new System.InvalidOperationException()
			};
		}
	}
}
