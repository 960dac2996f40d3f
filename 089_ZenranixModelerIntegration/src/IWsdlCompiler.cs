/*
 * Compiles WSDL from a URL for a project, returning Result<CompiledWsdl>; the credential is
 * optional.
 */
using System.Net;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Integration
{
	public interface IWsdlCompiler
	{
		Result<CompiledWsdl> FromUrl(IProject project, string url, ICredentials credential = null);
	}
}
