/*
 * Adds a "Model" submenu to the developer menu with three tools. The first lists every concrete
 * storage type and marks those that occur in a chosen module or the whole project. The second
 * writes the type cache to a JSON file describing each type's kind and model properties. The third
 * opens a find-by-ID dialog on the current project. All type data comes from Database.TypeCache,
 * keyed by each type's qualified name.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Controls.Menus;
using Zenranix.Modeler.Core.View.Menus;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Storage.Caches;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using Newtonsoft.Json;
using static Zenranix.Modeler.Internationalization.Localizations;
using TopLevelMenu = Zenranix.Modeler.Controls.Menus.TopLevelMenu;

namespace Zenranix.Modeler.Core.View;

[Service]
internal class DevModelMenuItemsProvider : IMenuItemsProvider
{
	private readonly IProjectManager projectManager;
	private readonly IIconManager iconManager;
	private readonly IDialogs dialogs;

	public DevModelMenuItemsProvider(IProjectManager projectManager, IIconManager iconManager, IDialogs dialogs)
	{
		this.projectManager = projectManager;
		this.iconManager = iconManager;
		this.dialogs = dialogs;
	}

	public IEnumerable<IMenuItemViewModel> GetMenuItems()
	{
		// The children get explicit orders 1 to 3, while Item gives the parent itself order 3.
		yield return Item(I18n("Model"), () => { }, new[]
		{
			new MenuItemViewModel(TopLevelMenu.Dev, 1, I18n("Show elements in model"), ShowElementsInModel),
			new MenuItemViewModel(TopLevelMenu.Dev, 2, I18n("Save metamodel in JSON"), SaveMetaModelInJson),
			new MenuItemViewModel(TopLevelMenu.Dev, 3, I18n("Find element by ID"), FindElementById)
		});
	}

	public void ShowElementsInModel()
	{
		IProject project = projectManager.Project;
		if (project == null)
		{
			dialogs.Info("Please open a project first.");
			return;
		}

		// Marketplace modules are excluded from the choices.
		SelectorResult<IModule> selectedModule = CommonSelectors.Select<IModule>("Select Module (or 'None' for project)",
			project.GetModules(ModuleTypeFilter.Both, AppStoreModuleFilter.ExcludeMarketplaceModules).Select(m =>
				new Controls.Tree.Node(m, m.Name, iconManager.GetIcon(m)))
				.ToList());

		// The selector's prompt offers 'None' for the project. In that case Value is null, and the
		// coalesce below falls back to the project.
		if (selectedModule.HasValue)
		{
			IStorageObject so = (IStorageObject) selectedModule.Value ?? project;
			IEnumerable<IStorageObject> allObjects = so.GetAllStorageObjects<IStorageObject>();
			ITypeCache typeCache = Database.TypeCache;
			// The reference list: every non-abstract cached type, sorted by qualified name.
			List<string> typeNames = typeCache.Types.Where(t => !t.IsAbstract)
				.Select(t => typeCache.FindCachedType(t).Attribute.QualifiedName)
				.OrderBy(n => n)
				.ToList();

			// Qualified names of the concrete types that actually occur under the chosen object.
			// Distinct avoids a cache lookup per object.
			HashSet<string> modelQNs = allObjects.Select(o => o.GetType()).Distinct()
				.Select(t => typeCache.FindCachedType(t).Attribute.QualifiedName).ToSet();

			// One line per known type, for example "DONE X" when X occurs in the model and "----
			// X" when it does not.
			string displayText = typeNames.Select(n => (modelQNs.Contains(n) ? "DONE" : "----") + " " + n).NewlineSeparated();

			dialogs.Info(I18n("Model elements for {0}", so.TypeAndName(includeMetamodelType: false)), displayText.NotI18n());
		}
	}

	public void SaveMetaModelInJson()
	{
		// A null file name means the save dialog was cancelled, and nothing is written.
		string fileName = dialogs.SaveFile("Save JSON File", "JSON Files (*.json)|*.json", "metamodel.json");
		if (fileName == null)
		{
			return;
		}

		// Sorting by qualified name gives the JSON object a stable key order between runs.
		IOrderedEnumerable<ICachedType> types = Database.TypeCache.GetAllTypes().OrderBy(ct => ct.Attribute.QualifiedName);
		StringBuilder sb = new();
		// The writer fills sb through a StringWriter. The using block closes it, so the text is
		// complete before it is written to the file.
		using (JsonTextWriter writer = new(new StringWriter(sb)))
		{
			writer.Formatting = Formatting.Indented;
			writer.WriteStartObject();
			foreach (ICachedType type in types)
			{
				writer.WritePropertyName(type.Attribute.QualifiedName);
				WriteType(writer, type);
			}

			writer.WriteEndObject();
		}

		File.WriteAllText(fileName, sb.ToString());
	}

	public void FindElementById()
	{
		DialogUtils.ObsoleteShowEtoDialog(new FindByIdDialog(projectManager.Project));
	}

	/// <summary>
	/// Writes { "type": kind, "properties": { name: {...} } }. Interfaces are tested first because
	/// reflection also reports interfaces as abstract.
	/// </summary>
	private static void WriteType(JsonWriter writer, ICachedType type)
	{
		writer.WriteStartObject();
		writer.WriteProperty("type", type.Type.IsInterface ? "interface" : type.Type.IsAbstract ? "abstract class" : "class");
		writer.WritePropertyName("properties");
		writer.WriteStartObject();
		// Only model properties at their current value are listed, keyed by their storage
		// attribute name.
		foreach (ICachedProperty property in type.GetProperties(StoragePropertyType.Model, StorageMoment.CurrentValue, false))
		{
			writer.WritePropertyName(property.Attribute.Name);
			WriteProperty(writer, property);
		}

		writer.WriteEndObject();

		writer.WriteEndObject();
	}

	private static void WriteProperty(JsonWriter writer, ICachedProperty property)
	{
		writer.WriteStartObject();
		// Records the CLR full type name of the property, for example a generic list type with its
		// type arguments spelled out.
		writer.WriteProperty("type", property.Property.PropertyType.FullName);
		writer.WriteEndObject();
	}

	/// <summary>
	/// Always targets the Dev menu with order 3. Child items default to null when omitted.
	/// </summary>
	internal static MenuItemViewModel Item(LocalizableString text, Action action, IEnumerable<MenuItemViewModel> childMenuItems = default)
	{
		return new MenuItemViewModel(TopLevelMenu.Dev, 3, text, action, childMenuItems);
	}
}
