/*
 * A project document for a published REST service, exposing a qualified name typed to itself, with
 * the listed lowercase property names excluded from code generation.
 */
using Zenranix.StudioPro.ExtensionsAPI.Model.Projects;

namespace Zenranix.StudioPro.ExtensionsAPI.Model.Rest
{
	[CodeGeneration(ExcludeProperties = new[] { "path", "serviceName", "version", "authenticationTypes", "authenticationMicroflow", "corsConfiguration", "allowedRoles", "resources", "parameters", "" })]
	public interface IPublishedRestService : IDocument
	{
		IQualifiedName<IPublishedRestService> QualifiedName { get; }
	}
}
