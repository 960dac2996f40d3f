/*
 * Opens the association edit dialog by building an "edit" description from the association's type
 * and name, then showing an AssociationForm inside a transaction and returning that helper's
 * result.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Core.View.DomainModels
{
	internal static class AbstractAssociationView
	{
		public static bool EditAssociation(IAssociation association, string nameOverride = null)
		{
			string text = "edit " + Description.TypeAndName(association, true, true);
			AssociationForm form = new AssociationForm(association, false, nameOverride);
			return FormSpecUtil.ShowEtoDialogInTransaction(form, association, text);
		}
	}
}
