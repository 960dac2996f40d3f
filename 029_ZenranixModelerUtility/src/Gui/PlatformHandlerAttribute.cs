/*
 * Marks a class as the Eto platform handler for implementingType. Initialize registers a factory
 * with Eto.Platform.Detect that builds the class through its single public constructor, with
 * arguments resolved from the container.
 */
using System;
using Zenranix.Common;
using Zenranix.Modeler.Utility.DIContainer;
using System.Linq;
using Eto;

namespace Zenranix.Modeler.Utility.Gui
{
	[AttributeUsage(AttributeTargets.Class), MeansImplicitUse]
	public sealed class PlatformHandlerAttribute : Attribute
	{
		private readonly Type implementingType;

		public PlatformHandlerAttribute(Type implementingType)
		{
			this.implementingType = implementingType;
		}

		/// <summary>
		/// Throws TypeLoadException unless type has exactly one public constructor.
		/// </summary>
		public void Initialize(Type type, IContainer container)
		{
			var constructors = type.GetConstructors();
			if (constructors.Length != 1)
				throw new TypeLoadException("The type '" + type.FullName + "' is not supported by the 'PlatformHandler' attribute. PlatformHandler classes should have exactly one constructor that optionally accepts one or more service parameters.");
			var constructor = constructors.Single();
			
			// The sequence is lazy, so container.Resolve runs each time the factory calls ToArray
			// and not at registration; every instance gets freshly resolved arguments.
			var arguments = constructor.GetParameters().Select(p => p.ParameterType).Select(container.Resolve);

			// From here on Eto builds instances of the handler type through this factory.
			Eto.Platform.Detect.Add(implementingType, () => constructor.Invoke(arguments.ToArray()));
		}
	}
}
