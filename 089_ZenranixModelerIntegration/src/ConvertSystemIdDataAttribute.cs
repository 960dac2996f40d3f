/*
 * Replaces the attribute named ID in the data entity of each resource of each published OData
 * service. The replacement is a SystemIdDataAttribute that keeps the old key, nillable and exposed
 * name settings.
 */
using System;
using System.Collections.Generic;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Projects.Conversions;
using System.Linq;
using Zenranix.Modeler.Storage;

namespace Zenranix.Modeler.Integration
{
	/// <summary>
	/// Converts the System.ID data attribute to a SystemIdDataAttribute
	/// </summary>
	public class ConvertSystemIdDataAttribute : OneTimeConversionBase
	{
		public override string Name
		{
			get { return "ConvertSystemIdDataAttribute"; }
		}

		public override void Convert(IProject project)
		{
			var publishedOdataServicesList = project.GetDocuments<IPublishedODataServiceBase>(false, true).ToList();
			foreach (var publisedOdataService in publishedOdataServicesList)
			{
				PerformConvert(publisedOdataService);
				FixIDs(publisedOdataService);
			}
		}

		private void PerformConvert(IPublishedODataServiceBase publishedOdataService)
		{
			foreach (var resource in publishedOdataService.Resources)
			{
				ConvertSystemIdAttributes(resource.DataEntity);
			}
		}

		private void ConvertSystemIdAttributes(IDataEntityBase dataEntityBase)
		{
			// Only the first attribute whose AttributeId name is exactly "ID" is replaced; an
			// entity without one is left as it is.
			var systemIdAttribute = dataEntityBase.ChildMembers.OfType<IDataAttribute>().ToList().FirstOrDefault(d => d.AttributeId.Name == "ID");
			if (systemIdAttribute != null)
			{
				var newAttribute = new SystemIdDataAttribute(dataEntityBase, dataEntityBase.EntityId)
				{
					IsKey = systemIdAttribute.IsKey,
					IsNillable = systemIdAttribute.IsNillable,
					ExposedName = systemIdAttribute.ExposedName
				};
				// Removing and then inserting at index 0 moves the new attribute to the front. For
				// example, members Name, ID, Age become the system ID attribute, Name, Age.
				dataEntityBase.ChildMembers.Remove(systemIdAttribute);
				dataEntityBase.ChildMembers.Insert(0, newAttribute);
			}
		}
	}
}
