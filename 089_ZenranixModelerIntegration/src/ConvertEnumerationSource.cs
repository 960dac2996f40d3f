/*
 * A one-time conversion that gives an OData remote source to each enumeration used by an
 * OData-backed entity. The source names the consuming service and the remote enumeration's full
 * name. Entities are collected from every module, app store modules included. Convert is a lazy
 * iterator that assigns each source as it yields. ToArray therefore forces every assignment to run
 * before FixIDs is called once per distinct enumeration identifier.
 */
using static MoreLinq.Extensions.DistinctByExtension; // DistinctBy on net48
using System.Collections.Generic;
using Zenranix.Common.Util;
using Zenranix.Modeler.Utility;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Enumerations;
using Zenranix.Modeler.Integration.DataContract.Schema;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Projects.Conversions;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Core;
using Enumeration = Zenranix.Modeler.Enumerations.Enumeration;

namespace Zenranix.Modeler.Integration
{
	internal class ConvertEnumerationSource : OneTimeConversionBase
	{
		public override string Name => "ConvertEnumerationSource";

		public override void Convert(IProject project)
		{
			project
				.GetModules(ModuleTypeFilter.All, AppStoreModuleFilter.Both)
				.SelectMany(m => m.DomainModel.Entities)
				.Select(e => e.Source)
				.OfType<ODataRemoteEntitySource>()
				.SelectMany(Convert)
				.ToArray()
				.DistinctBy(enumeration => enumeration.Identifier)
				.ForEach(FixIDs);
		}

		private static IEnumerable<Enumerations.Enumeration> Convert(ODataRemoteEntitySource entitySource)
		{
			var attributes = entitySource.Container.Attributes;
			foreach (var attribute in attributes)
			{
				if (attribute.Type is EnumerationAttributeType enumerationType)
				{
					// The enumeration is skipped when the attribute has no enumeration id, or when
					// that id does not resolve to an Enumeration.
					var enumeration = enumerationType.EnumerationId
						?.Resolve(entitySource) as Enumeration;
					if (enumeration != null)
					{
						// A source is assigned only when the attribute's value is a mapped value
						// whose schema attribute has an enumeration type. The RemoteName comes
						// from that type's full name.
						if (attribute.Value is ODataMappedValue mappedValue &&
							mappedValue.SchemaAttribute?.ZenranixType is EnumerationZenranixType zenranixType)
						{
							enumeration.RemoteSource = new ODataRemoteEnumerationSource(enumeration)
							{
								ConsumedODataServiceId = entitySource.SourceDocumentId,
								RemoteName = zenranixType.EnumerationFullName
							};
							yield return enumeration;
						}
					}
				}
			}
		}
	}
}
