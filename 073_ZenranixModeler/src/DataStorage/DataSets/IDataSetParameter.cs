namespace Zenranix.Modeler.DataStorage.DataSets
{
	using System;
	using System.Collections;
	using System.Collections.Generic;
	using System.Windows.Forms;

	using Zenranix.Common;
	using Zenranix.ModelSDK.ModelLoader;
	using Zenranix.Modeler.Common;
	using Zenranix.Modeler.Common.Images;
	using Zenranix.Modeler.Projects;
	using Zenranix.Modeler.TypeSystem;
	using Zenranix.Modeler.Storage;
	using Zenranix.Modeler.Utility;
	using Zenranix.Modeler.Utility.Gui;

	using Zenranix.Modeler.Controls;
	using Zenranix.Modeler.Core;

	/// <summary>
	/// Interface IDataSetParameter
	///</summary>
	[ModelInterface("DataSets", "IDataSetParameter")]
	public partial interface IDataSetParameter
		:
			IDocumentObject,
			Zenranix.Modeler.Utility.IUndoManagerProvider,
			Zenranix.Modeler.Storage.IStorageObject,
			Zenranix.Modeler.Common.IHelpPageNameProvider,
			Zenranix.Modeler.Projects.IHasContext,
			Zenranix.ModelSDK.Structures.IElement,
			Zenranix.Modeler.Common.IIdentifiable,
			Zenranix.Modeler.Utility.INamedObject

	{
		/// <summary>
		/// Gets the identifier.
		/// </summary>
		/// <value>The identifier.</value>
		DataSetParameterIdentifier Identifier
		{
			// Assigned by the implementation; there is no setter, so callers cannot change it.
			get;
		}

		/// <summary>
		/// Gets or sets the name.
		/// </summary>
		/// <value>The name.</value>
		string Name
		{
			// Part of the parameter's contract; used together with Type when the parameter is
			// declared.
			get;
			set;
		}

		/// <summary>
		/// Gets or sets the type.
		/// </summary>
		/// <value>The type.</value>
		DataType Type
		{
			// Changing the type can make existing constraints no longer fit; CreateConstraint
			// takes a DataType for that reason.
			get;
			set;
		}

		/// <summary>
		/// Gets the flag indicating if this is an object
		/// </summary>
		/// <value>
		/// The flag indicating if this is an object.
		/// </value>
		bool IsObject
		{
			// Read-only: derived by the implementation rather than set directly.
			get;
		}

		/// <summary>
		/// Gets the constraints.
		/// </summary>
		/// <value>The constraints.</value>
		System.Collections.Generic.IList<IDataSetParameterConstraint> Constraints
		{
			// Live list of constraints owned by this parameter; build new entries through
			// CreateConstraint.
			get;
		}

		/// <summary>
		/// Creates the constraint of given type.
		/// </summary>
		/// <param name="dataType">Type of the data.</param>
		/// <returns>The created constraint.</returns>
		IDataSetParameterConstraint CreateConstraint(DataType dataType);
	}
}
