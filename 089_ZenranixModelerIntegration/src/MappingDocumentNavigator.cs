/*
 * Moves forward and backward through one mapping document's elements in depth-first pre-order,
 * stopping only at object mapping elements. The tree is flattened again on every call, starting
 * from the first root mapping element only.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Common;

namespace Zenranix.Modeler.Integration
{
	public class MappingDocumentNavigator
	{
		private readonly IMappingDocument mappingDocument;

		private IObjectMappingElement RootElement => mappingDocument.RootMappingElements.FirstOrDefault();

		private IEnumerable<IMappingElement> AllElements => Flatten(RootElement);

		public MappingDocumentNavigator([NotNull] IMappingDocument mappingDocument)
		{
			this.mappingDocument = mappingDocument;
		}

		public IObjectMappingElement Next(IMappingElement mappingElement)
		{
			if (mappingElement == null)
			{
				// With no current element, navigation starts at the root.
				return RootElement;
			}
			// If the element is not in the tree, SkipWhile consumes everything and the result is
			// null.
			return AllElements.SkipWhile((IMappingElement obj) => obj != mappingElement).Skip(1).OfType<IObjectMappingElement>()
				.FirstOrDefault();
		}

		public IObjectMappingElement Previous(IMappingElement mappingElement)
		{
			if (mappingElement == null)
			{
				return null;
			}
			// If the element is not in the tree, TakeWhile keeps the whole sequence, so the last
			// object element is returned.
			return AllElements.TakeWhile((IMappingElement obj) => obj != mappingElement).Reverse().OfType<IObjectMappingElement>()
				.FirstOrDefault();
		}

		private static IEnumerable<IMappingElement> Flatten(IMappingElement element)
		{
			// Each element comes before its children, and children are visited in list order.
			yield return element;
			if (element is IObjectMappingElement objectMappingElement)
			{
				foreach (IMappingElement child in objectMappingElement.Children)
				{
					foreach (IMappingElement item in Flatten(child))
					{
						yield return item;
					}
				}
			}
		}
	}
}
