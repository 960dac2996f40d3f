/*
 * A web service operation parameter mapping exposing only its ParameterName.
 */
using Zenranix.Common;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Storage;

namespace Zenranix.Modeler.Integration
{
	public interface IWebServiceOperationParameterMapping
	{
		string ParameterName { get; set; }
	}
}
