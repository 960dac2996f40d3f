using Zenranix.Modeler.Utility;

// Code annotations the parts name in Zenranix.Common. They carry no behaviour: analysis tools read
// them. The rest of the set (Pure, InstantHandle, StringFormatMethod, LocalizationRequired, ...) and
// the ImplicitUse flags are 117's Zenranix.Modeler.Utility.R_Annotations / ImplicitUseKindFlags.

namespace Zenranix.Common
{
    /// <summary>The value of the marked element may be null.</summary>
    [AttributeUsage(AttributeTargets.All)]
    public sealed class CanBeNullAttribute : Attribute { }

    /// <summary>The value of the marked element is never null.</summary>
    [AttributeUsage(AttributeTargets.All)]
    public sealed class NotNullAttribute : Attribute { }

    /// <summary>The items of the marked collection (or the result of the marked task) are never null.</summary>
    [AttributeUsage(AttributeTargets.All)]
    public sealed class ItemNotNullAttribute : Attribute { }

    /// <summary>The marked symbol is used implicitly (reflection, serialization, a container), so it is not unused.</summary>
    [AttributeUsage(AttributeTargets.All)]
    public sealed class UsedImplicitlyAttribute : Attribute { }

    /// <summary>
    /// Put on an attribute class: symbols marked with that attribute count as used implicitly, as if
    /// they had <see cref="UsedImplicitlyAttribute"/>.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.GenericParameter | AttributeTargets.Parameter)]
    public sealed class MeansImplicitUseAttribute : Attribute
    {
        public MeansImplicitUseAttribute() : this(ImplicitUseTargetFlags.Default) { }

        public MeansImplicitUseAttribute(ImplicitUseTargetFlags targetFlags)
        {
            TargetFlags = targetFlags;
        }

        public ImplicitUseTargetFlags TargetFlags { get; }
    }

    /// <summary>The marked symbol is public API: it is kept even when nothing in the solution uses it.</summary>
    [MeansImplicitUse(ImplicitUseTargetFlags.WithMembers)]
    [AttributeUsage(AttributeTargets.All, Inherited = false)]
    public sealed class PublicAPIAttribute : Attribute { }

    /// <summary>The marked method raises PropertyChanged for the property named by its argument.</summary>
    [AttributeUsage(AttributeTargets.Method)]
    public sealed class NotifyPropertyChangedInvocatorAttribute : Attribute { }

    /// <summary>Marks a utility class that code of every layer (model, view, platform) may use.</summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class UseAcrossLayersAttribute : Attribute { }

    /// <summary>Marks a static class that only holds helper methods.</summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class HelperAttribute : Attribute { }
}
