using System;
using Zenranix.Common;

namespace Zenranix.Modeler.Storage;

/// <summary>
/// Attribute to specify how a property is stored.
/// </summary>
[AttributeUsage(AttributeTargets.Property, Inherited = false)]
[MeansImplicitUse]
public sealed class ModelPropertyAttribute : Attribute
{
	// Set to true if this property can be the cause of a merge conflict
	// The value of this variable does not mean that we're going to attempt to merge this property when a merge conflicts happens with a property of the same name
	public bool Mergeable { get; set; }

	/// <summary>
	/// The constructor defaults this to Containment.
	/// </summary>
	public StorageType StorageType { get; set; }

	/// <summary>
	/// Given through the constructor argument or by name.
	/// </summary>
	public RetentionType Retention { get; set; }

	// The retention under the other names some model classes give it
	public RetentionType RetentionType { get => Retention; set => Retention = value; }
	public RetentionType Type { get => Retention; set => Retention = value; }
	public RetentionType Changeable { get => Retention; set => Retention = value; }

	public bool JavaGetterIsOverride { get; set; }
		
	public bool IsIdentifier { get; set; }

	// Gets the name for this property in the SDK
	public string SdkName { get; set; }
	/// <summary>
	/// False unless set explicitly.
	/// </summary>
	public bool IsPublic { get; set; } = false;

	// Non-null properties are all non-optional.
	// When deleting any object referenced by a non-null property,
	// this will be detected and an exception is thrown.
	// Stated differently, when doing delete checks,
	// Optional will be ignored when determining if
	// a certain list is allowed to be non-empty.
	public bool Optional { get; set; }

	/// <summary>
	/// Marks a property that is only kept so that models of older versions can still be read.
	/// </summary>
	public bool LegacyModelCompat { get; set; }

	/// <summary>
	/// Defaults are not mergeable, containment storage and not an identifier.
	/// </summary>
	public ModelPropertyAttribute(string name, RetentionType retention = RetentionType.Normal, bool legacyModelCompat = false)
	{
		Name = name;
		Mergeable = false;
		StorageType = StorageType.Containment;
		Retention = retention;
		IsIdentifier = false;
		LegacyModelCompat = legacyModelCompat;
	}

	// The name may also be given by name (Name = or Container =)
	public ModelPropertyAttribute() : this(null)
	{
	}

	// Gets the name for this property in the model
	public string Name { get; set; }

	public string Container { get => Name; set => Name = value; }
}
