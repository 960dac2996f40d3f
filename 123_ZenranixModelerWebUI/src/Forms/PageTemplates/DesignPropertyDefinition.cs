using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.WebUI.Forms.Widgets;

namespace Zenranix.Modeler.WebUI.Forms.PageTemplates
{
    /// <summary>
    /// A design property the theme (or a module) defines for a kind of widget: a toggle that adds
    /// a class, a dropdown of options each with a class, a color, a spacing (margins and paddings),
    /// or a group of toggle buttons.
    /// </summary>
    public sealed class DesignPropertyDefinition
    {
        public DesignPropertyDefinition(string name, DesignPropertyType type, string category, string description,
            string className, IReadOnlyList<DesignPropertyOptionDefinition> options, IReadOnlyList<string> oldNames)
        {
            Name = name;
            Type = type;
            Category = category ?? "";
            Description = description ?? "";
            Class = className ?? "";
            Options = options ?? new DesignPropertyOptionDefinition[0];
            OldNames = oldNames ?? new string[0];
            DefinedIn = new IModule[0];
            Margin = new DesignPropertySpacingOptionDefinition[0];
            Padding = new DesignPropertySpacingOptionDefinition[0];
        }

        public string Name { get; }

        public DesignPropertyType Type { get; }

        public string Category { get; }

        public string Description { get; }

        /// <summary>
        /// The class a toggle adds when it is on.
        /// </summary>
        public string Class { get; }

        public IReadOnlyList<DesignPropertyOptionDefinition> Options { get; }

        /// <summary>
        /// The names the property had before; stored values under these names are renamed to it.
        /// </summary>
        public IReadOnlyList<string> OldNames { get; }

        /// <summary>
        /// Whether several buttons of a toggle button group can be on at once.
        /// </summary>
        public bool MultiSelect { get; set; }

        public IReadOnlyList<DesignPropertySpacingOptionDefinition> Margin { get; set; }

        public IReadOnlyList<DesignPropertySpacingOptionDefinition> Padding { get; set; }

        /// <summary>
        /// The modules (in order) that define the property; empty for the theme's own.
        /// </summary>
        public IReadOnlyList<IModule> DefinedIn { get; set; }

        /// <summary>
        /// The module whose UI resources exclude this property; null when it is not excluded.
        /// </summary>
        public IModule ExcludedBy { get; set; }

        public bool IsExcluded => ExcludedBy != null;

        /// <summary>
        /// The platform whose theme settings define the property.
        /// </summary>
        public Zenranix.ModelSDK.Client.SupportedPlatform Platform { get; set; }

        /// <summary>
        /// What the property is defined for: the last part of a model type's SDK name ("Widget",
        /// "DivContainer"), which takes in its subtypes, or the id of a pluggable widget.
        /// </summary>
        public string DefinedFor { get; set; }

        /// <summary>
        /// The options of the property, those of the spacing sides included.
        /// </summary>
        public IEnumerable<DesignPropertyOptionDefinition> AllOptions => Options.Concat(Margin.Concat(Padding).Select(spacing => (DesignPropertyOptionDefinition)spacing));

        /// <summary>
        /// Whether a stored value has the kind of value this property takes.
        /// </summary>
        public bool IsCompatible(DesignPropertyValue value)
        {
            switch (Type)
            {
                case DesignPropertyType.Toggle:
                    return value.Value is ToggleDesignPropertyValue;
                case DesignPropertyType.DropDown:
                    return value.Value is OptionDesignPropertyValue;
                case DesignPropertyType.ColorPicker:
                    return value.Value is OptionDesignPropertyValue || value.Value is CustomDesignPropertyValue;
                case DesignPropertyType.Spacing:
                case DesignPropertyType.ToggleButtonGroup:
                    return value.Value is CompoundDesignPropertyValue || value.Value is OptionDesignPropertyValue;
                default:
                    return false;
            }
        }

        /// <summary>
        /// The class the value adds to the element: the toggle's class, or that of the chosen
        /// option (of each chosen option for a group); empty when it adds none.
        /// </summary>
        public string GetClassName(DesignPropertyValue value)
        {
            switch (value.Value)
            {
                case ToggleDesignPropertyValue _:
                    return Class;
                case OptionDesignPropertyValue option:
                    return AllOptions.FirstOrDefault(o => o.Name == option.Option)?.Class ?? "";
                case CompoundDesignPropertyValue compound:
                    return string.Join(" ", compound.Properties.Select(GetClassName).Where(c => !string.IsNullOrEmpty(c)));
                default:
                    return "";
            }
        }
    }

    /// <summary>
    /// An option of a dropdown or toggle button group design property, and the class it adds.
    /// </summary>
    public class DesignPropertyOptionDefinition
    {
        public DesignPropertyOptionDefinition(string name, string className, IReadOnlyList<string> oldNames = null)
        {
            Name = name;
            Class = className ?? "";
            OldNames = oldNames ?? new string[0];
        }

        public string Name { get; }

        public string Class { get; }

        public IReadOnlyList<string> OldNames { get; }
    }

    /// <summary>
    /// An option of a spacing design property (e.g. "Large"), with what it sets on each side.
    /// </summary>
    public sealed class DesignPropertySpacingOptionDefinition : DesignPropertyOptionDefinition
    {
        public DesignPropertySpacingOptionDefinition(string name, string className, DesignPropertySpacingValue top, DesignPropertySpacingValue right, DesignPropertySpacingValue bottom, DesignPropertySpacingValue left)
            : base(name, className)
        {
            Top = top;
            Right = right;
            Bottom = bottom;
            Left = left;
        }

        public DesignPropertySpacingValue Top { get; }
        public DesignPropertySpacingValue Right { get; }
        public DesignPropertySpacingValue Bottom { get; }
        public DesignPropertySpacingValue Left { get; }
    }

    /// <summary>
    /// What a spacing option sets on one side: its class, and the "key::option" names it had.
    /// </summary>
    public sealed class DesignPropertySpacingValue
    {
        public DesignPropertySpacingValue(string className, string[] oldNames)
        {
            Class = className ?? "";
            OldNames = oldNames;
        }

        public string Class { get; }

        public string[] OldNames { get; }
    }
}
