/*
 * Type view with a single enumeration selector. The placeholder default id is shown as no
 * selection, and a blocking validation message asks for an enumeration. Picking one stores its id
 * directly on the enumeration type.
 */
using Zenranix.Modeler.CodeActions.CallActions;
using Zenranix.Modeler.CodeGeneration;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Enumerations;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.CodeActions;

namespace Zenranix.Modeler.CodeActions
{
	internal class EnumerationParameterTypeView : BasicParameterTypeView<EnumerationType>
	{
		public EnumerationParameterTypeView(BasicParameterType parameterType)
			: base(parameterType)
		{
		}

		public override void CollectControls(IGroup grp, ICodeAction codeAction)
		{
			grp
				.AddIdentifierSelector<EnumerationIdentifier, Enumeration>(codeAction, "Enumeration", enumeration => SelectEnumeration(enumeration, codeAction))
				.Get(() => MxTypeUtil.IsDefault(this.Type.EnumerationId) ? null : this.Type.EnumerationId)
				.Set(v => this.Type.EnumerationId = v)
				.Validate(() => Validation.BlockingError(!MxTypeUtil.IsDefault(this.Type.EnumerationId), "Please select an enumeration."));
		}

		private static SelectorResult<Enumeration> SelectEnumeration(Enumeration currentEnumeration, ICodeAction javaAction)
		{
			// Only enumeration documents are offered.
			return CommonSelectors.SelectDocument(javaAction, currentEnumeration, false, null, null);
		}
	}
}
