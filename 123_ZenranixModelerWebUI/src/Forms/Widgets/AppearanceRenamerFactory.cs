/*
 * Builds five candidate renamers for one stored design property value that no longer matches the
 * current definitions, each trying to map it onto the given property definition. A candidate
 * decides in its constructor or in CanRename whether it applies, and applies the mapping in
 * Rename. The candidates cover a direct rename by old property name, a renamed option inside an
 * option value, a standalone toggle becoming an entry of a multi-select toggle button group, an
 * option becoming one side of a margin or padding, and a dropdown option becoming a toggle set to
 * true. Rename relies on state that CanRename checks, so it should run only after CanRename
 * returns true.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.WebUI.Forms.PageTemplates;
using Zenranix.Modeler.WebUI.Forms.Widgets;
using Zenranix.Modeler.WebUI.Forms;
using System.Runtime.CompilerServices;

namespace Zenranix.Modeler.WebUI.Forms.Widgets
{
	internal class AppearanceRenamerFactory
	{
		/// <summary>
		/// Yields lazily in this fixed order, so each constructor's lookup runs only when the
		/// caller enumerates that far.
		/// </summary>
		public IEnumerable<IStoredDesignPropertyRenamer> CreateRenamers(Appearance appearance, DesignPropertyValue missingDesignPropertyValue, DesignPropertyDefinition propertyDefinition)
		{
			yield return new PropertyRenamer(appearance, missingDesignPropertyValue, propertyDefinition);
			yield return new OptionRenamer(appearance, missingDesignPropertyValue, propertyDefinition);
			yield return new ToggleSelectionsToToggleButtonGroupRenamer(appearance, missingDesignPropertyValue, propertyDefinition);
			yield return new OptionsSelectionToSpacingOption(appearance, missingDesignPropertyValue, propertyDefinition);
			yield return new DropdownToToggleRenamer(appearance, missingDesignPropertyValue, propertyDefinition);
		}

		private class PropertyRenamer : IStoredDesignPropertyRenamer
		{
			private readonly Appearance appearance;
			private readonly DesignPropertyValue missingOptionDesignProperty;
			private readonly DesignPropertyDefinition propertyDefinition;

			public PropertyRenamer(Appearance appearance, DesignPropertyValue missingOptionDesignProperty, DesignPropertyDefinition propertyDefinition)
			{
				this.appearance = appearance;
				this.missingOptionDesignProperty = missingOptionDesignProperty;
				this.propertyDefinition = propertyDefinition;
			}

			public bool CanRename()
			{
				// Requires that the target property is not already present, the value is
				// compatible, and the stored key is one of the definition's old names.
				return !appearance.HasDesignProperty(propertyDefinition) && IsDirectRename(missingOptionDesignProperty, propertyDefinition);
			}

			private static bool IsDirectRename(DesignPropertyValue designPropertyValue, DesignPropertyDefinition propertyDefinition)
			{
				return propertyDefinition.IsCompatible(designPropertyValue) && propertyDefinition.OldNames.Contains(designPropertyValue.Key);
			}

			public void Rename()
			{
				// The replacement is built from the old value before the old property is removed.
				appearance.AddDesignProperty(CreateRenamedPropertyValue());
				appearance.RemoveDesignProperty(missingOptionDesignProperty);
			}

			private DesignPropertyValue CreateRenamedPropertyValue()
			{
				DesignPropertyValue designPropertyValue = new DesignPropertyValue(appearance, propertyDefinition.Name);
				designPropertyValue.Value = Zenranix.Modeler.Common.Replicator.MakeCopy(missingOptionDesignProperty.Value, designPropertyValue);
				return designPropertyValue;
			}
		}

		/// <summary>
		/// Keeps the property key and renames only the option inside an existing option value.
		/// </summary>
		private class OptionRenamer : IStoredDesignPropertyRenamer
		{
			private readonly Appearance appearance;

			private readonly OptionDesignPropertyValue missingOptionDesignPropertyOption;

			private readonly DesignPropertyOptionDefinition optionDesignPropertyValue;

			public OptionRenamer(Appearance appearance, DesignPropertyValue missingDesignPropertyValue, DesignPropertyDefinition propertyDefinition)
			{
				this.appearance = appearance;
				missingOptionDesignPropertyOption = missingDesignPropertyValue.Value as OptionDesignPropertyValue;
				// A non-option value leaves the target option null, so CanRename returns false and
				// Rename must not run.
				if (missingOptionDesignPropertyOption == null)
				{
					return;
				}
				// Takes the first option definition that lists the stored option among its old
				// names; later matches are ignored.
				optionDesignPropertyValue = propertyDefinition.Options.FirstOrDefault((DesignPropertyOptionDefinition o) => o.OldNames.Contains(missingOptionDesignPropertyOption.Option));
			}

			public bool CanRename()
			{
				return optionDesignPropertyValue != null;
			}

			public void Rename()
			{
				// Changes the existing value object in place instead of replacing the property.
				missingOptionDesignPropertyOption.Option = optionDesignPropertyValue.Name;
			}
		}

		private class ToggleSelectionsToToggleButtonGroupRenamer : IStoredDesignPropertyRenamer
		{
			private readonly Appearance appearance;
			private readonly DesignPropertyValue missingDesignPropertyValue;
			private readonly DesignPropertyDefinition toggleButtonGroup;
			private readonly DesignPropertyOptionDefinition renamedToggleOption;

			public ToggleSelectionsToToggleButtonGroupRenamer(Appearance appearance, DesignPropertyValue missingDesignPropertyValue, DesignPropertyDefinition propertyDefinition)
			{
				this.appearance = appearance;
				this.missingDesignPropertyValue = missingDesignPropertyValue;
				toggleButtonGroup = propertyDefinition;
				// Applies only to multi-select toggle button groups; for any other definition
				// renamedToggleOption stays null.
				if (propertyDefinition.Type != DesignPropertyType.ToggleButtonGroup || !propertyDefinition.MultiSelect)
				{
					return;
				}
				if (missingDesignPropertyValue.Value is ToggleDesignPropertyValue)
				{
					// Here the stored property's key, not an option, is matched against each group
					// option's old names, because the old toggle was a property of its own.
					renamedToggleOption = propertyDefinition.Options.FirstOrDefault((DesignPropertyOptionDefinition o) => o.OldNames.Contains(missingDesignPropertyValue.Key));
				}
			}

			public bool CanRename()
			{
				return renamedToggleOption != null;
			}

			public void Rename()
			{
				appearance.RemoveDesignProperty(missingDesignPropertyValue);
				// Starts from the group's existing entries when its value is compound, otherwise
				// from an empty list. Several old toggles therefore accumulate as entries of one
				// group.
				IList<DesignPropertyValue> list = (appearance.GetDesignPropertyValue(toggleButtonGroup)?.Value as CompoundDesignPropertyValue)?.Properties ?? new List<DesignPropertyValue>();
				DesignPropertyValue designPropertyValue = new DesignPropertyValue(appearance, renamedToggleOption.Name);
				// The entry is keyed by the option name, and its toggle value marks that option as
				// selected.
				designPropertyValue.Value = new ToggleDesignPropertyValue(designPropertyValue);
				list.Add(designPropertyValue);
				appearance.SetCompoundDesignPropertyValue(toggleButtonGroup, list);
			}
		}

		private class OptionsSelectionToSpacingOption : IStoredDesignPropertyRenamer
		{
			/// <summary>
			/// Key names the side, such as "Margin-Top", and Option names the spacing option chosen
			/// for it.
			/// </summary>
			private record SpacingOption(string Key, string Option);

			private readonly Appearance appearance;

			private readonly DesignPropertyValue missingOptionDesignProperty;

			private readonly DesignPropertyDefinition propertyDefinition;

			private readonly SpacingOption renamedSpacingOption;

			public OptionsSelectionToSpacingOption(Appearance appearance, DesignPropertyValue missingDesignPropertyValue, DesignPropertyDefinition propertyDefinition)
			{
				this.appearance = appearance;
				missingOptionDesignProperty = missingDesignPropertyValue;
				this.propertyDefinition = propertyDefinition;
				// Applies only when the definition is a spacing property and the stored value is
				// an option value.
				if (propertyDefinition.Type != DesignPropertyType.Spacing || !(missingDesignPropertyValue.Value is OptionDesignPropertyValue optionDesignPropertyValue))
				{
					return;
				}
				// Margin is tried before padding. The margin call passes its expression text
				// explicitly, while the padding call lets CallerArgumentExpression supply
				// "propertyDefinition.Padding".
				renamedSpacingOption = GetSpacingOptionSubKey(propertyDefinition.Margin, missingDesignPropertyValue, optionDesignPropertyValue, "propertyDefinition.Margin") ?? GetSpacingOptionSubKey(propertyDefinition.Padding, missingDesignPropertyValue, optionDesignPropertyValue);
			}

			private SpacingOption GetSpacingOptionSubKey(IEnumerable<DesignPropertySpacingOptionDefinition> spacingOptions, DesignPropertyValue designPropertyValue, OptionDesignPropertyValue optionDesignPropertyValue, [CallerArgumentExpression("spacingOptions")] string spacingType = null)
			{
				// Keeps the last dotted segment. For example, "propertyDefinition.Margin" becomes
				// "Margin", so a Top match gives the key "Margin-Top". A null expression gives
				// keys such as "-Top".
				string text = (spacingType ?? "").Split('.')[^1];
				// Old spacing names combine key and option. For example, key "gap" with option
				// "large" gives "gap::large".
				string oldOption = designPropertyValue.Key + "::" + optionDesignPropertyValue.Option;
				// Options are scanned in order, with sides checked Top, Right, Bottom, Left; the
				// first hit wins.
				foreach (DesignPropertySpacingOptionDefinition spacingOption in spacingOptions)
				{
					if (SpacingValueHasOldName(spacingOption.Top, oldOption))
					{
						return new SpacingOption(text + "-Top", spacingOption.Name);
					}
					if (SpacingValueHasOldName(spacingOption.Right, oldOption))
					{
						return new SpacingOption(text + "-Right", spacingOption.Name);
					}
					if (SpacingValueHasOldName(spacingOption.Bottom, oldOption))
					{
						return new SpacingOption(text + "-Bottom", spacingOption.Name);
					}
					if (SpacingValueHasOldName(spacingOption.Left, oldOption))
					{
						return new SpacingOption(text + "-Left", spacingOption.Name);
					}
				}
				return null;
			}

			private bool SpacingValueHasOldName(DesignPropertySpacingValue spacingValue, string oldName)
			{
				bool? obj;
				// A missing side or missing OldNames leaves null, which the comparison below
				// treats as no match.
				if (spacingValue == null)
				{
					obj = null;
				}
				else
				{
					string[] oldNames = spacingValue.OldNames;
					obj = ((oldNames != null) ? new bool?(oldNames.Contains(oldName)) : null);
				}
				bool? flag = obj;
				return flag == true;
			}

			public bool CanRename()
			{
				return renamedSpacingOption != null;
			}

			public void Rename()
			{
				appearance.RemoveDesignProperty(missingOptionDesignProperty);
				// Existing margin or padding entries are kept when present, so several old options
				// can fill different sides.
				IList<DesignPropertyValue> list = (appearance.GetDesignPropertyValue(propertyDefinition)?.Value as CompoundDesignPropertyValue)?.Properties ?? new List<DesignPropertyValue>();
				// Lower-cased, so "Margin-Top" is stored as "margin-top".
				DesignPropertyValue designPropertyValue = new DesignPropertyValue(appearance, renamedSpacingOption.Key.ToLower());
				designPropertyValue.Value = new OptionDesignPropertyValue(designPropertyValue)
				{
					Option = renamedSpacingOption.Option
				};
				list.Add(designPropertyValue);
				appearance.SetCompoundDesignPropertyValue(propertyDefinition, list);
			}
		}

		private class DropdownToToggleRenamer : IStoredDesignPropertyRenamer
		{
			private readonly Appearance appearance;
			private readonly DesignPropertyValue missingOptionDesignProperty;
			private readonly DesignPropertyDefinition propertyDefinition;

			public DropdownToToggleRenamer(Appearance appearance, DesignPropertyValue missingOptionDesignProperty, DesignPropertyDefinition propertyDefinition)
			{
				this.appearance = appearance;
				this.missingOptionDesignProperty = missingOptionDesignProperty;
				this.propertyDefinition = propertyDefinition;
			}

			public bool CanRename()
			{
				// Matches only when the toggle property is absent and the stored value is an
				// option whose "key::option" text, such as "style::bold", is one of the toggle's
				// old names.
				if (!appearance.HasDesignProperty(propertyDefinition))
				{
					OptionDesignPropertyValue optionDesignPropertyValue = missingOptionDesignProperty.Value as OptionDesignPropertyValue;
					if (optionDesignPropertyValue != null && propertyDefinition.Type == DesignPropertyType.Toggle)
					{
						return propertyDefinition.OldNames.Contains(missingOptionDesignProperty.Key + "::" + optionDesignPropertyValue.Option);
					}
				}
				return false;
			}

			public void Rename()
			{
				// The toggle is set to true before the old option property is removed.
				appearance.SetToggleDesignPropertyValue(propertyDefinition, true);
				appearance.RemoveDesignProperty(missingOptionDesignProperty);
			}
		}
	}
}
