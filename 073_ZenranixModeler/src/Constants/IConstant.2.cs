#pragma warning disable 108

using Zenranix.Modeler.Common;

namespace Zenranix.Modeler.Constants
{
	/// <summary>
	///		Interface for constant model element, used by ModeSDK and ModelerAPI projects.
	/// </summary>
	public interface IConstant : INamedDocument
	{
		/// <summary>
		///		The data type of the constant.
		/// </summary>
		DataType DataType { get; set; }

		/// <summary>
		///		The identifier of the constant.
		/// </summary>
		ConstantIdentifier Identifier { get; }

		/// <summary>
		///		The default value of the constant.
		/// </summary>
		string DefaultValue { get; set; }

		/// <summary>
		///		Whether the constant is available in the client.
		/// </summary>
		bool ExposedToClient { get; set; }
	}
}
