/*
 * Declares three shared named document categories, each pairing a label with a number: Common has
 * 1, Page resources 101 and Resources 102.
 */
using Zenranix.Modeler.Internationalization;

namespace Zenranix.Modeler.Common
{
	public static class Categories
	{
		public static readonly INamedDocumentCategory CommonCategory = new NamedDocumentCategory("Common", 1.0f);
		public static readonly INamedDocumentCategory PageResourcesCategory = new NamedDocumentCategory("Page resources", 101);
		public static readonly INamedDocumentCategory ResourcesCategory = new NamedDocumentCategory("Resources", 102);
	}
}
