/*
 * Base for attributes that name a model entity by namespace and name, joined by "$" into
 * QualifiedName; for example, "A" and "B" give "A$B". The optional settings default to empty,
 * false or null, and their setters throw unless a subclass overrides them.
 */
using System;

namespace Zenranix.Modeler.Storage;

public abstract class ModelEntityAttribute : System.Attribute
{
	internal ModelEntityAttribute(string ns, string name)
	{
		Namespace = ns;
		Name = name;
	}

	public string Namespace { get; }
	public string Name { get; }

	public virtual string[] OldQualifiedNames { get => []; set => throw new NotSupportedException(); }

	public virtual bool IndependentProperties { get => false; set => throw new NotSupportedException(); }

	public string QualifiedName => Namespace + "$" + Name;

	public virtual string SdkName { get => null; set => throw new NotSupportedException(); }
}
