using System;

namespace Zenranix.Modeler.Common
{
	/// <summary>
	/// Marks a model property whose text is left out of the text search.
	/// </summary>
	[AttributeUsage(AttributeTargets.Property, AllowMultiple = false, Inherited = true)]
	public class NoTextSearchAttribute : Attribute { }
}
