/*
 * Extension methods that add selector properties to a property group, where the stored value is an
 * identifier but the user picks the object itself. The select step resolves the identifier to an
 * object, runs the supplied selector or the image selector, and maps the choice back to an
 * identifier. The show step resolves the identifier again and opens the element in its document's
 * editor, or reports why it cannot.
 */
using System;
using System.Linq;
using Zenranix.Modeler.Images;
using Zenranix.Modeler.Integration.Api.Services;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Microflows.Element;
using Zenranix.Modeler.Microflows.Interfaces;
using Zenranix.Modeler.Microflows.Object;
using Zenranix.Modeler.Microflows.Parameter;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.UIFramework.Properties;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Common
{
	public static class GroupBaseUtil
	{
		public static TypedControlSpec<TIdentifier> AddIdentifierSelector<TIdentifier, TObject>(this IGroup groupBase, IHasContext context, LocalizableString name, Func<TObject, SelectorResult<TObject>> select) where TIdentifier : class, IIdentifier where TObject : class, IIdentifiable, IDocumentObject
		{
			// A null choice stays null when mapped back to an identifier, and an identifier that
			// does not resolve to a TObject reaches select as null.
			return groupBase.AddSelector(name, (TIdentifier id) => select(id.ResolveUnchecked(context) as TObject).Select((TObject d) => (TIdentifier)d?.Identifier), delegate(TIdentifier id)
			{
				ShowElement<TIdentifier, TObject>(id, context);
			});
		}

		public static SelectorSpec<ImageIdentifier> AddImageIdentifierSelector(this IGroup groupBase, IHasContext context, LocalizableString name)
		{
			return groupBase.AddSelector(name, new SelectorSpec<ImageIdentifier>(name, (ImageIdentifier id) => CommonSelectors.SelectImage(context, id), delegate(ImageIdentifier id)
			{
				ShowElement<ImageIdentifier, MxImage>(id, context);
			}, null, PropertyKind.Image));
		}

		private static void ShowElement<TIdentifier, TObject>(TIdentifier id, IHasContext context) where TIdentifier : class, IIdentifier where TObject : class, IIdentifiable, IDocumentObject
		{
			if (id != null)
			{
				// On a failed resolution, the message names the identifier's resolved type, its
				// text and the resolution error.
				Result<IIdentifiable> result = id.ResolveUntypedUncached(context);
				if (result.Successful)
				{
					// On success, the element's document is opened with focus on the element
					// itself.
					TObject selectedObject = (TObject)result.Value;
					((IDocumentObject)selectedObject).GetDocument().ObsoleteEdit(new FocusInfo(selectedObject));
					return;
				}
				LocalizableString message = ProblemDescriptions.CE1613__SELECTED__USAGE_CHECK(((object)id.ResolvedType).Type(), ((object)id).ToString(), result.ErrorMessage).Message;
				DialogsServiceLocator.ObsoleteInstance.Info(message);
			}
			else
			{
				DialogsServiceLocator.ObsoleteInstance.Info("Nothing has been selected.");
			}
		}
	}
}
