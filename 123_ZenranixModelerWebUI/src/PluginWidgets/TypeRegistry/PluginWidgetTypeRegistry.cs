/*
 * Registers plugin widget types by name, always including a fixed set of core types alongside
 * those supplied through SetPluginWidgetTypes. Callers look types up by name and version through
 * Get, which returns a Result carrying either the type or an exception that says why the lookup
 * failed. Replacing the set raises PluginWidgetsUpdated, and closing a project clears every entry,
 * core types included.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Zenranix.Modeler.Plugins;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.PluginWidgets.PropertyTypes;
using Newtonsoft.Json;
using Wintellect.PowerCollections;

namespace Zenranix.Modeler.WebUI.PluginWidgets.TypeRegistry
{
	[Export(typeof (IPlugin))]
	[Service]
	class PluginWidgetTypeRegistry : PluginBase<PluginWidgetTypeRegistry>
	{
		public event Action PluginWidgetsUpdated;

		/// <summary>
		/// Several types may share one name; the false argument disallows duplicate values under
		/// the same key.
		/// </summary>
		readonly MultiDictionary<string, PluginWidgetType> pluginWidgetTypes;

		public PluginWidgetTypeRegistry()
		{
			pluginWidgetTypes = new MultiDictionary<string, PluginWidgetType>(false);
			CorePluginWidgetTypes().ForEach(type => pluginWidgetTypes.Add(type.Name, type));
		}

		public override void HandleProjectClosed(Core.IProject project)
		{
			base.HandleProjectClosed(project);
			// Leaves the registry empty, without core types, until SetPluginWidgetTypes runs
			// again.
			pluginWidgetTypes.Clear();
		}

		public void SetPluginWidgetTypes(IEnumerable<PluginWidgetType> types)
		{
			pluginWidgetTypes.Clear();

			// Core types are re-added first, then the supplied ones, before listeners are
			// notified.
			CorePluginWidgetTypes().Concat(types).ForEach(type => pluginWidgetTypes.Add(type.Name, type));
			PluginWidgetsUpdated?.Invoke();
		}

		public IEnumerable<PluginWidgetType> GetAll()
		{
			return pluginWidgetTypes.Values;
		}

		public Result<PluginWidgetType> Get(string name, string version)
		{
			var allPluginWidgetTypes = pluginWidgetTypes[name];
			// The version only confirms a single match; it never chooses between several types
			// that share a name.
			switch (allPluginWidgetTypes.Count)
			{
				case 0:
					return Result.Failure<PluginWidgetType>(new MissingPluginWidgetTypeException());
				case 1:
					var type = allPluginWidgetTypes.First();

					// Versions must match exactly; the exception carries the version that was
					// found.
					if (type.Version != version)
					{
						return Result.Failure<PluginWidgetType>(new WrongPluginWidgetTypeVersionException(type.Version));
					}
					return Result.Success(type);
			}
			// Two or more types under one name fail, with every version listed.
			return Result.Failure<PluginWidgetType>(new AmbiguousPluginWidgetTypeException(allPluginWidgetTypes.Select(type => type.Version)));
		}

		static IEnumerable<PluginWidgetType> CorePluginWidgetTypes()
		{
			// A fresh list with new instances on each call, so callers never share or change one
			// set of core objects.
			return new List<PluginWidgetType>
			{
				new PluginWidgetType("com.zenranix.widget.core.Text", "")
				{
					DisplayName = "Text",
					HasTabIndex = false,

					PropertyDefinitions = new Dictionary<string, PropertyDefinition>
					{
						{
							"caption", new PropertyDefinition("caption", new DynamicTextType()
							{
								DefaultValue = new Dictionary<string, string>
								{
									{"nl_NL", "Tekst"},
									{"en_US", "Text"},
								}
							})
						},
						{
							"renderMode", new PropertyDefinition("renderMode", new EnumType()
							{
								Items = new[]
								{
									new EnumTypeItem("text", "Text", "span"),
									new EnumTypeItem("paragraph", "Paragraph", "p"),
									new EnumTypeItem("h1", "Heading 1"),
									new EnumTypeItem("h2", "Heading 2"),
									new EnumTypeItem("h3", "Heading 3"),
									new EnumTypeItem("h4", "Heading 4"),
									new EnumTypeItem("h5", "Heading 5"),
									new EnumTypeItem("h6", "Heading 6")
								}
							})
						}
					}
				},
				new PluginWidgetType("com.zenranix.widget.core.CheckBox", ""){
					HasTabIndex = true
				},
				new PluginWidgetType("com.zenranix.widget.core.DatePicker", ""){
					HasTabIndex = true
				},
				new PluginWidgetType("com.zenranix.widget.core.EnumSelect", ""){
					HasTabIndex = true
				},
				new PluginWidgetType("com.zenranix.widget.core.RadioButtonGroup", ""){
					HasTabIndex = true
				},
				new PluginWidgetType("com.zenranix.widget.core.TextArea", ""){
					HasTabIndex = true
				},
				new PluginWidgetType("com.zenranix.widget.core.TextBox", ""){
					HasTabIndex = true
				}
			};
		}
	}

	class WrongPluginWidgetTypeVersionException : Exception
	{
		/// <summary>
		/// The version of the one registered type that did not match the request.
		/// </summary>
		public string Version { get; }

		public WrongPluginWidgetTypeVersionException(string version)
		{
			Version = version;
		}
	}
}
