/*
 * Turns a JSON string into an implicit mapping body. The JSON is parsed into an element tree and
 * renamed, then converted into a legacy node tree that is fully expanded and checked, and finally
 * mapping elements are generated from it into a new body whose test value is the original JSON
 * text.
 */
using System.Linq;
using Zenranix.Common;
using Zenranix.Common.Util;

namespace Zenranix.Modeler.Integration
{
	public static class ImplicitMappingBodyFactory
	{
		public static ImplicitMappingBody From(string jsonContent) => ToImplicitMappingBody(jsonContent, ToElementNode(UpdateNaming(JsonElementFactory.ReadJsonString(jsonContent))));

		private static JsonElement UpdateNaming(JsonElement rootElement)
		{
			rootElement.ExposedName = "Root";

			var elements = rootElement.FlattenRecursively(element => element.Children.OfType<JsonElement>());
			foreach (var childElement in elements)
			{
				// Items inside an array take the singular form of the array's name, while all
				// other elements keep their names.
				childElement.ExposedName = childElement.Container is JsonElement jsonElement && jsonElement.IsArray
					? Zenranix.Modeler.Utility.StringUtil.Singularize(jsonElement.ExposedName)
					: childElement.ExposedName;
			}

			return rootElement;
		}

		private static LegacyElementNode ToElementNode(JsonElement rootElement)
		{
			var rootNode = rootElement.LegacyCreateElementNode(false);
			rootNode.ExpandRecursively();
			// Every node is expanded and checked, so mapping elements are generated for the whole
			// JSON structure.
			rootNode.CheckAll();
			return rootNode;
		}

		private static ImplicitMappingBody ToImplicitMappingBody(string jsonContent, LegacyElementNode jsonElementNode)
		{
			var implicitMappingBody = new ImplicitMappingBody(null);
			implicitMappingBody.TestValue = new StringValue(implicitMappingBody, jsonContent);

			var mappingElementGenerator = new MappingElementGenerator(implicitMappingBody);
			mappingElementGenerator.LegacyCreateMappingElements(jsonElementNode);

			return implicitMappingBody;
		}
	}
}
