/*
 * Lists service protocols for dependencies and declares two project builders: one yields published
 * dependencies, the other returns a single ServiceDependencies value.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using Zenranix.Common;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.DataHub.Dependencies;

namespace Zenranix.Modeler.Integration.Dependencies
{
	public enum ServiceType
	{
		[EnumMember(Value = "OData 3.0")]
		OData3,

		[EnumMember(Value = "OData 4.0")]
		OData4,

		Kafka,

		/// <summary>
		/// Declared after Kafka, so its numeric value is 3, not 0.
		/// </summary>
		[EnumMember(Value = "OData 2.0")]
		OData2,

		REST,
		SOAP
	}

	[RegisterAll]
	public interface IPublishedDependencyBuilder
	{
		IEnumerable<PublishedDependency> Build(Modeler.Core.IProject project);
	}

	public interface IServiceDependenciesBuilder
	{
		ServiceDependencies Build(Modeler.Core.IProject project);
	}
}
