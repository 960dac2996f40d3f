/*
 * Walks a form base's storage objects and reports the documents they refer to through
 * AddDependency: called layouts and snippets, enumerations behind radio button groups, image
 * collections behind image viewers and icons, menu documents and navigation documents. Layouts and
 * snippets are form bases themselves, so they are walked recursively with one shared seen set.
 * Identifiers are resolved with the current unit as context. Each null-conditional chain yields
 * null when a reference is missing.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Enumerations;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebEditors.ModelServer;
using Zenranix.Modeler.WebUI.Forms.Documents.Layouts;
using Zenranix.Modeler.WebUI.Forms.Documents.Snippets;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.ImageViewers;
using Zenranix.Modeler.WebUI.Forms.Widgets.AttributeWidgets.RadioButtonGroups;
using Zenranix.Modeler.WebUI.Forms.Widgets.MenuWidgets;
using Zenranix.Modeler.WebUI.Forms.Widgets.StaticImageViewers;
using Zenranix.Modeler.WebUI.Forms.Icons;
using Zenranix.Modeler.Images;
using Zenranix.Modeler.WebUI.Menus;
using Zenranix.Modeler.WebUI.Navigation;
using Zenranix.Modeler.Common;

namespace Zenranix.Modeler.WebUI.Gui.WebPageEditors
{
	[Service]
	public class FormBaseDependencyCollector : SdkDependencyCollector<Zenranix.Modeler.WebUI.Forms.Documents.Bases.FormBase>
	{
		protected override void CollectDependencies(Zenranix.Modeler.WebUI.Forms.Documents.Bases.FormBase unit)
		{
			// Uses a fresh set per top-level call, which the whole recursion then shares.
			CollectDependencies(unit, new HashSet<Zenranix.Modeler.WebUI.Forms.Documents.Bases.FormBase>());
		}

		private void CollectDependencies(Zenranix.Modeler.WebUI.Forms.Documents.Bases.FormBase unit, ISet<Zenranix.Modeler.WebUI.Forms.Documents.Bases.FormBase> seen)
		{
			// The seen check stops cycles, such as two snippets calling each other. It also stops
			// repeat walks of a layout reached through several units.
			if (unit == null || seen.Contains(unit))
			{
				return;
			}

			seen.Add(unit);

			foreach (LayoutCall layoutCall in unit.GetAllStorageObjects<LayoutCall>())
			{
				AddDependency(layoutCall.Layout, false);

				// Only layouts and snippets recurse; the other references are leaves. For example,
				// a page using layout A, which itself uses layout B, reports both A and B.
				CollectDependencies(layoutCall.Layout, seen);
			}

			foreach (SnippetCall snippetCall in unit.GetAllStorageObjects<SnippetCall>())
			{
				AddDependency(snippetCall.Snippet, false);

				CollectDependencies(snippetCall.Snippet, seen);
			}

			foreach (RadioButtonGroup radioButtonGroups in unit.GetAllStorageObjects<RadioButtonGroup>())
			{
				if (radioButtonGroups.AttributeType is EnumerationAttributeType type)
				{
					IEnumeration enumeration = type.EnumerationId?.Resolve<IEnumeration>(unit);

					AddDependency(enumeration, false);
				}
			}

			foreach (StaticImageViewer s in unit.GetAllStorageObjects<StaticImageViewer>())
			{
				// Image references pass true as AddDependency's second argument, and so does the
				// image collection of an icon; every other kind passes false.
				AddDependency(s.Image?.GetDocument(), true);
			}

			foreach (DynamicImageViewer i in unit.GetAllStorageObjects<DynamicImageViewer>())
			{
				AddDependency(i.DefaultImage?.GetDocument(), true);
			}

			foreach (ImageIcon icon in unit.GetAllStorageObjects<ImageIcon>())
			{
				ImageIdentifier imageId = icon.ImageId;
				MxImage image = imageId?.Resolve<MxImage>(unit);
				MxImageCollection imageCollection = image?.Container;

				AddDependency(imageCollection, true);
			}

			foreach (MenuDocumentSource menuDocumentSource in unit.GetAllStorageObjects<MenuDocumentSource>())
			{
				MenuDocumentIdentifier menuDocumentId = menuDocumentSource.MenuId;
				MenuDocument menuDocument = menuDocumentId?.Resolve<MenuDocument>(unit);

				AddDependency(menuDocument, false);
			}

			foreach (NavigationSource navigationSource in unit.GetAllStorageObjects<NavigationSource>())
			{
				NavigationProfileIdentifier navigationProfileId = navigationSource.NavigationProfileId;
				NavigationProfile navigationProfile = navigationProfileId?.ApplyResolve(unit) as NavigationProfile;
				NavigationDocument navigationDocument = navigationProfile?.Container;
				
				AddDependency(navigationDocument, false);
			}
		}
	}
}
