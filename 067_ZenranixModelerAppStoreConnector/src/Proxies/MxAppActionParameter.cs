/*
 * Holds one action parameter's name and type; the DisplayName labels are what
 * component-model-aware UI shows instead of property names.
 */
using System.ComponentModel;

namespace Zenranix.Modeler.AppStoreConnector.Proxies
{
	public sealed class MxAppActionParameter
	{
		public MxAppActionParameter(string name, string parameterType)
		{
			this.Name = name;
			this.ParameterType = parameterType;
		}

		[DisplayName("Name")]
		public string Name { get; private set; }

		[DisplayName("Parameter type")]
		public string ParameterType { get; private set; }
	}
}
