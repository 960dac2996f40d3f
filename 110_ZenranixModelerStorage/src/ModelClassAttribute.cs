using System;

namespace Zenranix.Modeler.Storage;

/// <summary>
/// Not inherited, so a subclass is only a model class if it carries its own attribute.
/// </summary>
[AttributeUsage(AttributeTargets.Class, Inherited = false)]
public sealed class ModelClassAttribute : ModelEntityAttribute
{
	/// <summary>
	/// Overrides the base, whose setter throws, so that old names can be set in the attribute
	/// usage.
	/// </summary>
	public override string[] OldQualifiedNames { get; set; } = [];

	/// <summary>
	/// This is here for historic reasons.
	///
	/// Meta-entities inherit from other meta-entities. The question is: what does the inheritance hierarchy look like? If A derives from Base and B derives from Base,
    /// does it contain A and B separately or merged, i.e. is it Base -&gt; [A, B] or is it Base -&gt; [A]?
    /// - If independentProperties is false, Base -&gt; [A, B] and A's properties collide with B's properties, and one might appear twice in the dictionary.
    /// - If indepentProperties is true, Base -&gt; [A*, B*] and A does not collide with B's properties.
	/// </summary>
	public override bool IndependentProperties { get; set; }

	/// <summary>
	/// This is here for historic reasons.
	///
	/// Originally, the model SDK uses sane names for model objects, so for example Microflows$Microflow becomes Microflows.Microflow.
	/// Unfortunately, we can't always do this in the studio, they compare using getClassName() so we can't switch to qualified names
	/// or change this in the model. We *can* switch the storage to this naming though, and save it back using this name.
	/// </summary>
	public override string SdkName { get; set; }

	/// <summary>
	/// Set on the older model classes that are kept only for conversion: no Java model class is
	/// generated for them.
	/// </summary>
	public bool DoNotGenerateJavaModelClass { get; set; }

	/// <summary>
	/// The stored qualified name becomes ns$name, for example "A" and "B" give "A$B".
	/// </summary>
	public ModelClassAttribute(string ns, string name) : base(ns, name)
	{
	}
}
