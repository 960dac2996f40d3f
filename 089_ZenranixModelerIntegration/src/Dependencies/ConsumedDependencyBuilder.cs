/*
 * Lists the contract kinds a consumed dependency can name, and declares a builder that yields a
 * project's consumed dependencies.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Integration.Dependencies
{
	public enum ContractType
	{
		[EnumMember(Value = "serviceFeed")]
		ServiceFeed,

		[EnumMember(Value = "metadata")]
		Metadata,

		[EnumMember(Value = "AsyncApi 2")]
		AsyncApi2,

		[EnumMember(Value = "OpenAPI 2.0")]
		OpenAPI2,

		[EnumMember(Value = "OpenAPI 3.0")]
		OpenAPI3,

		/// <summary>
		/// The one member without an EnumMember string.
		/// </summary>
		WSDL
	}

	[RegisterAll]
	public interface IConsumedDependencyBuilder
	{
		IEnumerable<ConsumedDependency> Build(Modeler.Core.IProject project);
	}
}
