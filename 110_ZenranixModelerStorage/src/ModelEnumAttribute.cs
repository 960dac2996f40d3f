/*
 * Defines an attribute that tags an enum with a namespace and a name, both fixed when it is
 * constructed.
 */
using System;

namespace Zenranix.Modeler.Storage
{
	[AttributeUsage(AttributeTargets.Enum, AllowMultiple = false, Inherited = false)]
	public class ModelEnumAttribute : Attribute
	{
		public ModelEnumAttribute(string ns, string name)
		{
			Namespace = ns;
			Name = name;
		}

		public string Namespace { get; private set; }

		public string Name { get; private set; }
	}
}
