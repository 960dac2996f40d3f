/*
 * Loads a service definition from raw bytes into a container document.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Constants;
using Zenranix.Modeler.UIFramework;
using ConstantIdentifier = Zenranix.Modeler.Constants.ConstantIdentifier;


namespace Zenranix.Modeler.Integration
{
	public interface IMsdLoader
	{
		/// <summary>
		/// The base64 flag defaults to false.
		/// </summary>
		Msd LoadBytes(IDocumentObject container, byte[] bytes, bool base64 = false);

	}
}
