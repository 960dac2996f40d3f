/*
 * Edits an enumeration type inside the Java action type form. The view holds one EnumerationType,
 * creating one with the default identifier when none is passed in. It binds the selector to that
 * object's identifier and hands the same instance back from Create.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Enumerations;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.UIFramework;

namespace Zenranix.Modeler.JavaActions
{
	internal class EnumerationTypeView: MxTypeView<EnumerationType>
	{
		public EnumerationTypeView(EnumerationType enumerationType)
		{
			this.enumerationType = enumerationType ?? new EnumerationType(null, MxTypeUtil.DefaultEnumerationId);
		}

		public override EnumerationType Create()
		{
			return enumerationType;
		}

		public override void CollectControls(IJavaAction javaAction, IGroup grp)
		{
			// While the type still carries the default identifier, the selector shows no value.
			// GetValidation reports a blocking error until a real enumeration is chosen.
			grp.AddIdentifierSelector<EnumerationIdentifier, Enumeration>(
					javaAction,
					"Enumeration",
					enumeration => SelectEnumeration(javaAction, enumeration)
				)
				.Get(() => MxTypeUtil.IsDefault(enumerationType) ? null : enumerationType.EnumerationId)
				.Set(v => enumerationType.EnumerationId = v)
				.Validate(GetValidation);
		}

		private Validation GetValidation()
		{
			if (MxTypeUtil.IsDefault(enumerationType))
				return Validation.BlockingError("Please select an enumeration.");
			return null;
		}

		private Option<Enumeration> SelectEnumeration(IJavaAction javaAction, Enumeration currentEnumeration)
		{
			return javaAction.SelectDocument(
				currentEnumeration,
				category: ModuleCategory.Enumeration
		  	);
		}

		private readonly EnumerationType enumerationType;
	}
}
