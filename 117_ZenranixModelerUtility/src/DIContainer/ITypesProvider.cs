namespace Zenranix.Modeler.Utility.DIContainer {
	using System;
	using System.Collections.Generic;

	/// <summary>
	/// An implementation of this interface can provide a list of Types to be registered in the DI
	/// </summary>
	public interface ITypesProvider {
        /// <summary>
        /// Unlike IAssemblySource, this lists individual types rather than whole assemblies.
        /// </summary>
        IList<Type> GetTypes();
    }
}
