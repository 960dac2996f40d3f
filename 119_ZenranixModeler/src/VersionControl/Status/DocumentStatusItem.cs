/*
 * Base for one row in the version-control status view: it exposes the document object the row
 * refers to, the per-object status items under it, and whether all of its changes are only visual,
 * while giving subclasses a shared way to pick an icon.
 */
using Eto.Drawing;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.Utility;
using System.Collections.Generic;
using DIContainer = Zenranix.Modeler.Utility.DIContainer; // DIContainer.ServiceLocator

namespace Zenranix.Modeler.VersionControl.Status
{
	public abstract class DocumentStatusItem
	{
		public abstract Option<IDocumentObject> ObjectOption { get; }

		public abstract IReadOnlyList<ObjectStatusItem> ObjectStatusItems { get; }

		public abstract bool IsPurelyVisual { get; }

		protected static Image GetElementIcon(IDocumentObject obj)
		{
			// The icon manager is looked up through the service locator on every call; when it has
			// no icon for the object, the generic object icon is used so callers never get null.
			return DIContainer.ServiceLocator.Resolve<IIconManager>().GetIcon(obj) ?? EtoIcons.GenericObject;
		}
	}
}
