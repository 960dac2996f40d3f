/*
 * Fluent helpers for the HotChocolate field descriptors used by the GraphQL schema generator.
 */
namespace Zenranix.Modeler.Integration.ODataServices.Publish;

using System;
using System.Collections.Generic;
using HotChocolate.Types;
using Zenranix.Common.Util;
using Zenranix.Modeler.Utility;

internal static class ObjectFieldDescriptorExtensions {
	/// <summary>
	/// Gives the field a resolver that returns the constant false.
	/// </summary>
	internal static IObjectFieldDescriptor ResolveIsIrrelevant(this IObjectFieldDescriptor descriptor) {
		return descriptor.Resolve(false);
	}

	/// <summary>
	/// Adds one argument per item, named by getName and configured by describe, in item order, and
	/// returns the same descriptor for chaining.
	/// </summary>
	internal static IObjectFieldDescriptor Arguments<T>(this IObjectFieldDescriptor descriptor, IEnumerable<T> arguments, Func<T, string> getName, Action<IArgumentDescriptor, T> describe) {
		arguments.ForEach(argument => descriptor.Argument(getName(argument), d => describe(d, argument)));
		return descriptor;
	}
}
