/*
 * Turns class names on the themable widgets of a project's forms into values of the theme's design
 * properties and strips those names from each widget's class string. Convert(project) visits every
 * form, Convert(form) visits every themable object of the form, and the private Convert does the
 * work for one widget. All calls on one converter add to the same Stats object, so one converter
 * per run yields totals for that run.
 */
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.WebUI.Forms;
using Zenranix.Modeler.WebUI.Forms.Common;
using Zenranix.Modeler.WebUI.Forms.Documents.Bases;
using Zenranix.Modeler.WebUI.Forms.PageTemplates;
using Zenranix.Modeler.WebUI.Forms.Widgets;

namespace Zenranix.Modeler.WebUI.Gui.GuiPlugins
{
	/// <summary>
	/// Written from its caller (ConvertClassesToDesignProperties): turns the classes of an element
	/// that belong to a design property of the theme into that property's value and removes them
	/// from the element's class. A property the element already has a value for is left as it is.
	/// </summary>
	internal class DesignPropertiesConverter
	{
		private readonly IThemeSettingsManager themeSettingsManager;

		public DesignPropertiesConverter(IThemeSettingsManager themeSettingsManager)
		{
			this.themeSettingsManager = themeSettingsManager;
		}

		public DesignPropertiesConversionStats Stats { get; } = new DesignPropertiesConversionStats();

		public void Convert(IProject project)
		{
			foreach (var form in project.GetDocuments<FormBase>())
				Convert(form);
		}

		public void Convert(FormBase form)
		{
			var affected = false;
			foreach (var themable in form.GetAllStorageObjects<IThemable>().ToList())
				affected |= Convert(themable);
			if (affected)
				Stats.AffectedDocuments++;
		}

		private bool Convert(IThemable themable)
		{
			var appearance = themable.Appearance;
			if (appearance == null || string.IsNullOrWhiteSpace(appearance.Class))
				return false;
			// Splits on any whitespace and drops empty entries, so "btn  big\n" gives ["btn",
			// "big"]; the string is rejoined with single spaces only when something was added.
			var classes = appearance.Class.Split(new[] { ' ', '\t', '\r', '\n' }, System.StringSplitOptions.RemoveEmptyEntries).ToList();
			var added = 0;
			var removed = 0;
			foreach (var property in themeSettingsManager.GetApplicableDesignProperties(themable).Where(p => !p.IsExcluded))
			{
				// A value the element already has is never overwritten, even if a matching class
				// is present.
				if (appearance.HasDesignProperty(property))
					continue;
				switch (property.Type)
				{
					case DesignPropertyType.Toggle:
						// An empty Class would never name a class, so such a toggle is skipped.
						if (property.Class.Length == 0 || !classes.Contains(property.Class))
							break;
						appearance.SetToggleDesignPropertyValue(property, true);
						// RemoveAll drops duplicates as well: the class "big big" counts two
						// removed classes but one added property.
						removed += classes.RemoveAll(c => c == property.Class);
						added++;
						break;
					case DesignPropertyType.DropDown:
					case DesignPropertyType.ColorPicker:
					case DesignPropertyType.ToggleButtonGroup:
						// Matching options keep the order of property.Options, not the order of
						// the classes.
						var options = property.Options.Where(o => o.Class.Length > 0 && classes.Contains(o.Class)).ToList();
						if (options.Count == 0)
							break;
						if (property.Type == DesignPropertyType.ToggleButtonGroup && property.MultiSelect)
						{
							var values = new List<DesignPropertyValue>();
							foreach (var option in options)
							{
								var value = new DesignPropertyValue(appearance, option.Name);
								value.Value = new ToggleDesignPropertyValue(value);
								values.Add(value);
							}
							appearance.SetCompoundDesignPropertyValue(property, values);
						}
						else
						{
							// Single-select properties take the first matching option only, and
							// only its class is removed; with options "s" and "m" both present,
							// the value is "s" and "m" stays in the class string.
							options = options.Take(1).ToList();
							appearance.SetOptionDesignPropertyValue(property, options[0].Name);
						}
						foreach (var option in options)
							removed += classes.RemoveAll(c => c == option.Class);
						// Counts properties, not options, so a multi-select group with three
						// matched options adds one.
						added++;
						break;
				}
			}
			// With nothing added, the class string is left exactly as it was, including its
			// whitespace.
			if (added == 0)
				return false;
			appearance.Class = string.Join(" ", classes);
			Stats.AffectedWidgets++;
			Stats.AddedProperties += added;
			Stats.RemovedClasses += removed;
			return true;
		}
	}

	/// <summary>
	/// What a conversion of classes to design properties changed.
	/// </summary>
	internal class DesignPropertiesConversionStats
	{
		public int AffectedDocuments { get; set; }
		public int AffectedWidgets { get; set; }
		public int AddedProperties { get; set; }
		public int RemovedClasses { get; set; }
	}
}
