/*
 * Finds icons for objects and types from the injected providers, each lookup falling through in
 * order until one returns a non-null image. An object lookup tries the object providers registered
 * for its exact runtime type, then falls back to the type lookup. The type lookup tries the type
 * providers, then the document view providers for that exact type, then ImageRegistry. The same
 * chain exists twice: once for Eto images and once for legacy System.Drawing images.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Eto.Drawing;
using Zenranix.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Texts;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Common;

namespace Zenranix.Modeler
{
	[Service]
	internal class IconManager : IIconManager
	{
		private readonly IEnumerable<ITypeIconProvider> typeIconProviders;
		private readonly IEnumerable<IObjectIconProvider> objectIconProviders;
		private readonly IEnumerable<IDocumentViewProvider> documentViewProviders;

		public IconManager(
			IEnumerable<ITypeIconProvider> typeIconProviders,
			IEnumerable<IObjectIconProvider> objectIconProviders,
			IEnumerable<IDocumentViewProvider> documentViewProviders)
		{
			this.typeIconProviders = typeIconProviders;
			this.objectIconProviders = objectIconProviders;
			this.documentViewProviders = documentViewProviders;
		}

		private IEnumerable<ITypeIconProvider> GetTypeIconProviders()
		{
			// Lower Weight is tried first; OrderBy is stable, so ties keep the injection order.
			return this.typeIconProviders.OrderBy(p => p.Weight);
		}

		private IEnumerable<IObjectIconProvider> GetObjectIconProviders([NotNull] object obj)
		{
			// Exact type match only, so a provider for a base type never serves a subclass
			// instance.
			return this.objectIconProviders.Where(p => p.Type == obj.GetType()).OrderBy(p => p.Weight);
		}

		private IEnumerable<IDocumentViewProvider> GetDocumentIconProviders(Type type)
		{
			return this.documentViewProviders.Where(p => p.DocumentType == type);
		}

		public Image GetIcon(object obj)
		{
			// obj must not be null, because its GetType is called.
			return GetObjectIconProviders(obj).Select(p => p.GetIcon(obj)).FirstOrDefault(i => i != null) ?? GetIcon(obj.GetType());
		}

		public Image GetIcon(Type type)
		{
			return
				GetTypeIconProviders().Select(p => p.GetIcon(type)).FirstOrDefault(i => i != null) ??
				GetDocumentIconProviders(type).Select(p=>p.EtoIcon).FirstOrDefault(i => i != null) ??
				ImageRegistry.GetEto(type);
		}

		public System.Drawing.Image GetLegacyIcon(object obj, IconSize iconSize = IconSize.Normal)
		{
			// iconSize reaches only the type providers; object providers take no size.
			return GetObjectIconProviders(obj).Select(p => p.GetLegacyIcon(obj)).FirstOrDefault(i => i != null) ?? GetLegacyIcon(obj.GetType(), iconSize);
		}

		public System.Drawing.Image GetLegacyIcon(Type type, IconSize iconSize = IconSize.Normal)
		{
			return
				GetTypeIconProviders().Select(p => p.GetLegacyIcon(type, iconSize)).FirstOrDefault(i => i != null) ??
				GetDocumentIconProviders(type).Select(p=>p.Icon).FirstOrDefault(i => i != null) ??
				ImageRegistry.Get(type);
		}
	}
}
