/*
 * Contract for getting the integration menu items that apply to one domain entity, returned as
 * menu item models.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Controls.Menus;
using DomainEntity = Zenranix.Modeler.DomainModels.IEntity;

namespace Zenranix.Modeler.Core.View.DomainModels.Entities
{
	public interface IRemoteEntityMenuItemsProvider
	{
		IEnumerable<MenuItemModel> GetIntegrationMenuItems(DomainEntity element);
	}
}
