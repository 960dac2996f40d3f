namespace Zenranix.Modeler.Utility.DIContainer {
	using System.Collections.Generic;
	using System.Reflection;

	/// <summary>
	/// An implementation of this interface can provide assemblies as a source of classes to be registered in the DI
	/// </summary>
	public interface IAssemblySource {
        /// <summary>
        /// Each returned assembly is scanned as a source of types to register in the container.
        /// </summary>
        IEnumerable<Assembly> GetAssemblies();
    }
}
