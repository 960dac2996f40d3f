using Zenranix.Modeler.Undo;
namespace Zenranix.Modeler.Enumerations
{
	using System.Collections.Generic;

	using Zenranix.Modeler.Common;
	using Zenranix.Modeler.Utility;

	/// <summary>
	/// Interface IConditionsContainer
	///</summary>
	public interface IConditionsContainer
		:
			IDocumentObject,
			IUndoManagerProvider,
			Zenranix.Modeler.Storage.IStorageObject,
			Zenranix.Modeler.Common.IHelpPageNameProvider,
			Zenranix.Modeler.Projects.IHasContext,
			Zenranix.ModelSDK.Structures.IElement
	{
		/// <summary>
		/// Gets the conditions.
		/// </summary>
		/// <value>The conditions.</value>
		IList<Condition> Conditions
		{
			// Live list of the conditions in this container.
			get;
		}

		/// <summary>
		/// Gets the EnumId.
		/// </summary>
		/// <value>The enum id.</value>
		Identifier<IEnumeration> EnumId
		{
			// The enumeration these conditions refer to.
			get;
		}
	}
}
