/*
 * Tags an interface, once and without inheritance, as a model entity identified by a namespace and
 * a name.
 */
using System;

namespace Zenranix.Modeler.Storage
{
    [AttributeUsage(AttributeTargets.Interface, Inherited = false, AllowMultiple = false)]
	public sealed class ModelInterfaceAttribute : ModelEntityAttribute
	{
		public ModelInterfaceAttribute(string ns, string name) : base(ns, name)
		{ }
	}
}
