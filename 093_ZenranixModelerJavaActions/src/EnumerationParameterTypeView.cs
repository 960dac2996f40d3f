/*
 * Builds the editor control for an enumeration parameter type: a selector that picks an
 * enumeration document from the Enumerations category and writes its identifier into the type.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Enumerations;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.JavaActions
{
	internal class EnumerationParameterTypeView : BasicParameterTypeView<EnumerationType>
	{
		public EnumerationParameterTypeView(BasicParameterType parameterType)
			: base(parameterType)
		{
		}

		public override void CollectControls(IGroup grp, IJavaAction javaAction)
		{
			// The default identifier counts as unset: the getter shows null for it, and validation
			// blocks saving until a real enumeration is picked.
			grp.AddIdentifierSelector<EnumerationIdentifier, Enumeration>(javaAction, "Enumeration", enumeration => SelectEnumeration(enumeration, javaAction)).Get(() => !MxTypeUtil.IsDefault(Type.EnumerationId) ? Type.EnumerationId : null).Set(v => { Type.EnumerationId = v; }).Validate(() => Validation.BlockingError(!MxTypeUtil.IsDefault(Type.EnumerationId), "Please select an enumeration."));
		}

		private static Option<Enumeration> SelectEnumeration(Enumeration currentEnumeration, IJavaAction javaAction)
		{
			return javaAction.SelectDocument(currentEnumeration, false, null, null, ModuleCategory.Enumerations);
		}
	}
}
