/*
 * Extension methods that walk an object's chain of containers. They find the nearest selectable
 * element, find containers of a given type, test containment, and build a localized description of
 * an object.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Common
{
	public static class DocumentObjectUtil
	{
		/// <summary>
		/// The search starts at obj itself, so a selectable obj returns itself. If no object in the
		/// chain is selectable, the topmost object reached is returned instead.
		/// </summary>
		public static IDocumentObject GetSelectableElement(this IDocumentObject obj)
		{
			IDocumentObject item = obj;
			while (true)
			{
				if (IsSelectableElement(item))
					return item;

				var c = item.GetUntypedContainer();
				// Stopping when an object is its own container keeps the loop from running
				// forever.
				if (c == null || ReferenceEquals(c, item))
					return item;

				item = c;
			}
		}

		public static bool IsSelectableElement(this IDocumentObject obj)
		{
			// The attribute is looked up with inheritance. A type that also implements
			// ISometimesSelectableElement can still turn selection off through IsSelectable.
			if (!obj.GetType().HasAttribute<SelectableElementAttribute>(true))
				return false;
			var result = obj as ISometimesSelectableElement;
			return result == null || result.IsSelectable;
		}

		public static T? FindContaining<T>(this IDocumentObject obj)
		{
			return obj.FindAllContaining<T>().FirstOrDefault();
		}

		public static IEnumerable<T> FindAllContaining<T>(this IDocumentObject obj)
		{
			return obj.GetAllContainers().OfType<T>();
		}

		/// <summary>
		/// The object itself counts, so x.IsContainedBy(x) is true.
		/// </summary>
		public static bool IsContainedBy(this IDocumentObject obj, IDocumentObject potentialContainer)
		{
			return obj.Singleton().Concat(obj.GetAllContainers()).Contains(potentialContainer);
		}

		/// <summary>
		/// The result excludes obj itself. It starts at the direct container and follows
		/// GetUntypedContainer until a null container is reached.
		/// </summary>
		public static IEnumerable<IDocumentObject> GetAllContainers(this IDocumentObject obj)
		{
			return obj
				.GetUntypedContainer()
				.Repeat(o => o.GetUntypedContainer())
				.TakeWhile(o => o != null);
		}

		public static LocalizableString GetDescription(this IDocumentObject obj, DescriptionType descriptionType = DescriptionType.Instance, bool toLower = false, bool terminateWithDot = false)
		{
			var description = Describe(obj, descriptionType, toLower);
			// The dot is added to both the original and the localized text. For example, "Page"
			// becomes "Page.".
			return terminateWithDot
				? new LocalizableString(description.OriginalValue + ".", description.LocalizedValue + ".")
				: description;
		}

		private static LocalizableString Describe(IDocumentObject obj, DescriptionType descriptionType, bool toLower)
		{
			switch (descriptionType)
			{
				case DescriptionType.Type:
					return LocalizableDescription.Type(obj, toLower);
				case DescriptionType.Instance:
					return LocalizableDescription.TypeAndName(obj, toLower);
				case DescriptionType.Detailed:
					return LocalizableDescription.Detailed(obj, toLower);
				default:
					throw new ArgumentOutOfRangeException(nameof(descriptionType), descriptionType, null);
			}
		}
	}
}
