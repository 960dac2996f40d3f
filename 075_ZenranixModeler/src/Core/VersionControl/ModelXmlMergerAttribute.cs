using System;

namespace Zenranix.Modeler.Core.VersionControl
{
	/// <summary>
	/// Names, for the model XML of a merge, the sections and elements that the given merger type
	/// takes care of (written from its one use in ProjectSecurity.cs: the "Security" section,
	/// element "ProjectSecurity", merged by SectionMerger&lt;ProjectSecurity&gt;).
	/// </summary>
	[AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
	public sealed class ModelXmlMergerAttribute : Attribute
	{
		public ModelXmlMergerAttribute(string[] sections, string[] elementNames, Type mergerType)
		{
			Sections = sections;
			ElementNames = elementNames;
			MergerType = mergerType;
		}

		public string[] Sections { get; }

		public string[] ElementNames { get; }

		public Type MergerType { get; }
	}

	/// <summary>
	/// The merger of a model XML section that holds one document of type T as a whole; named by
	/// <see cref="ModelXmlMergerAttribute"/>. Nothing in the program asks it for members yet.
	/// </summary>
	public class SectionMerger<T>
	{
	}
}
