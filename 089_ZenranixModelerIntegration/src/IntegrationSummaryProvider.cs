/*
 * Provides summary text for value and object mapping elements, naming each by the last step of its
 * element path. The path is read from the stored XmlPath property. When that is null or empty it
 * falls back to JsonPath, then it is parsed with ElementPath.FromStorage.
 */
using System.Collections.Generic;
using System.Linq;
using Zenranix.Common;
using Zenranix.Modeler.Main;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Storage.Caches;
using static Zenranix.Modeler.Storage.Database;
using Zenranix.Modeler.Storage.Mpr;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Integration
{
	[Service]
	internal class IntegrationSummaryProvider : ISummaryProvider
	{
		public IEnumerable<SummaryEntry> GetSummaries()
		{
			yield return new SummaryEntry(typeof(ValueMappingElement), o => "Value mapping element '" + GetMappingElementName(o) + "'");
			yield return new SummaryEntry(typeof(ObjectMappingElement), o => "Object mapping element '" + GetMappingElementName(o) + "'");
		}
		
		private static string GetMappingElementName(MprObject obj)
		{
			var path = GetModelPropertyAtributeValue(obj, "XmlPath");
			if (string.IsNullOrEmpty(path))
			{
				path = GetModelPropertyAtributeValue(obj, "JsonPath");
			}

			return XmlElementPathStepUtil.GetElementName(ElementPath.FromStorage(path).LastStep);
		}

		private static string GetModelPropertyAtributeValue(MprObject obj, string propertyName)
		{
			// Finds the storage attribute name of the MappingElement model property with this .NET
			// name; First throws if none matches.
			var property = Database.TypeCache.GetCachedType(typeof(MappingElement)).GetProperties(StoragePropertyType.ModelProperty, StorageMoment.Always, true).First(p => p.Property.Name == propertyName);
			return (string) obj.GetValue(property.Attribute.Name);
		}
	}
}
