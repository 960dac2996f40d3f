/*
 * Actions behind the developer model menu: list elements, save the metamodel as JSON, find by id.
 */
namespace Zenranix.Modeler.Core.View.Menus.DevMenu
{
	public interface IDevModelMenuProvider
	{
		void ShowElementsInModel();

		void SaveMetaModelInJson();

		void FindElementById();
	}
}
