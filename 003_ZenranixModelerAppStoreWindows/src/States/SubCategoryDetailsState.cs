/*
 * Page state for one subcategory. SubCategoryDetails receives the subcategory and the state's
 * privacy type as it stands when the control is first created. Since this class never assigns that
 * type, it holds the enum's default unless SetPrivacyType ran earlier.
 */
using System.Windows.Controls;

using Zenranix.Modeler.AppStore.Windows.Controls;
using Zenranix.Modeler.AppStoreConnector.Proxies;
using Zenranix.Modeler.WindowsShell;

namespace Zenranix.Modeler.AppStore.Windows.States
{
	public class SubcategoryDetailsState : AppStoreState
	{
		private readonly MxSubcategory subCategory;

		public SubcategoryDetailsState(AppStoreGuiManager guiManager, MxSubcategory subCategory)
			: base(guiManager)
		{
            this.subCategory = subCategory;
		}

        protected override UserControl CreateContentControl()
		{
			return new SubCategoryDetails(GuiManager, subCategory, this.privacyType);
		}
	}
}
