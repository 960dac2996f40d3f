/*
 * Builds a "Core" developer submenu whose items run diagnostic actions against the running
 * modeler. Two of them export the type cache: one as a JSON metamodel, the other as a sorted text
 * list of storage names. For the text list, each property's CLR element type is mapped to a
 * storage type string through GetStorageType, GetElementType, GetClassType and GetReferencedType.
 * The other items resize the main window, open the settings folder, drive profiling, open the
 * feedback form or show sample dialogs. The only instance state is the sign-in manager, which the
 * feedback item hands to the form.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.UserManagement;
using Newtonsoft.Json;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Storage.Caches;
using Zenranix.Modeler.Utility.Logging;
using System.Linq;
using System.Text;
using System.Drawing;
using Zenranix.Common;

namespace Zenranix.Modeler.Main
{
	[Service]
	class CoreDevMenuProvider : IDevMenuProvider
	{
		/// <summary>
		/// Used only by the feedback item; the constructor rejects null so that later use cannot
		/// fail on a missing manager.
		/// </summary>
		readonly ISignInManager signInManager;

		public CoreDevMenuProvider([NotNull] ISignInManager signInManager)
		{
			if (signInManager == null) throw new ArgumentNullException("signInManager");
			this.signInManager = signInManager;
		}

		public IEnumerable<ToolStripItem> CreateItems()
		{
			// ToArray drains the lazy iterator so the parent item gets concrete children; every
			// call builds fresh item instances.
			yield return new ToolStripMenuItem("Core", null, CreateSubItems().ToArray());
		}

		IEnumerable<ToolStripItem> CreateSubItems()
		{
            yield return DevMenuPlugin.CreateItem("Save metamodel in JSON", Keys.None, SaveJsonMetamodel);
            yield return DevMenuPlugin.CreateItem("Generate storage names", Keys.None, SaveStorageNames);
            yield return DevMenuPlugin.CreateItem("Tamsin Size™", Keys.None, TamsinSize);
            yield return DevMenuPlugin.CreateItem("Show settings dir", Keys.None, ShowSettingsDir);
            yield return DevMenuPlugin.CreateItem("Garbage collect", Keys.None, GC.Collect);
            // The exception is not caught here, so it reaches whatever handles failures from menu
            // actions.
            yield return DevMenuPlugin.CreateItem("Throw exception", Keys.None, () => {
                throw new InvalidOperationException("Oh noes!");
            });
            yield return DevMenuPlugin.CreateItem("Feedback", Keys.None, () =>
            {
                FeedbackForm.Show(signInManager);
            });
            // The toggle item hands itself to ToggleProfiling, which reads its Checked state after
            // the click.
            yield return DevMenuPlugin.CreateToggleableItem("Toggle profiling", ToggleProfiling);
            yield return DevMenuPlugin.CreateItem("Report profiling", Keys.None, () => {
                Profiling.ReportTimings(Dialogs.Info);
            });
            yield return DevMenuPlugin.CreateItem("Show display scaling settings", Keys.None, ShowDisplayScalingSettings);
            yield return DevMenuPlugin.CreateItem("Show DialogSpec dialog", Keys.None, () =>
            {
                ShowDialogSpecDialog();
            });
            yield return DevMenuPlugin.CreateItem("Show DialogSpec dialog with details", Keys.None, () =>
            {
                ShowDialogSpecDialogWithDetails();
            });
            yield return DevMenuPlugin.CreateItem("Show DialogSpec dialog with link", Keys.None, () =>
            {
                ShowDialogSpecDialogWithLink();
            });
            yield return DevMenuPlugin.CreateItem("Show DialogSpec dialog with long button text", Keys.None, () =>
            {
                ShowDialogSpecDialogWithLongButtonText();
            });
		}

		void ShowDialogSpecDialog()
		{
			Dialogs.Info("Lorem Ipsum is simply dummy text of the printing and typesetting industry. Lorem Ipsum has been the industry's standard dummy text ever since the 1500s, when an unknown printer took a galley of type and scrambled it to make a type specimen book. It has survived not only five centuries, but also the leap into electronic typesetting, remaining essentially unchanged.");
		}

		void ShowDialogSpecDialogWithDetails()
		{
			Dialogs.Info("Lorem Ipsum is simply dummy text of the printing and typesetting industry. Lorem Ipsum has been the industry's standard dummy text ever since the 1500s, when an unknown printer took a galley of type and scrambled it to make a type specimen book. It has survived not only five centuries, but also the leap into electronic typesetting, remaining essentially unchanged.", "It is a long established fact that a reader will be distracted by the readable content of a page when looking at its layout. The point of using Lorem Ipsum is that it has a more-or-less normal distribution of letters, as opposed to using 'Content here, content here', making it look like readable English.");
		}

		void ShowDialogSpecDialogWithLink()
		{
			Dialogs.Info("Lorem Ipsum is simply dummy text of the printing and typesetting industry. Lorem Ipsum has been the industry's standard dummy text ever since the 1500s, when an unknown printer took a galley of type and scrambled it to make a type specimen book. It has survived not only five centuries, but also the leap into electronic typesetting, remaining essentially unchanged.", "It is a long established fact that a reader will be distracted by the readable content of a page when looking at its layout. The point of using Lorem Ipsum is that it has a more-or-less normal distribution of letters, as opposed to using 'Content here, content here', making it look like readable English.", "Click me!", ShowDisplayScalingSettings);
		}

		void ShowDialogSpecDialogWithLongButtonText()
		{
			// Two long captions test how the dialog lays out wide buttons.
			Dialogs.AskInfo("Long button text?", new String[] {"Uhm...", "No thanks, submit without description"}, "Yes");
		}

		static void ShowDisplayScalingSettings()
		{
			// Scaling the base value 100 yields the factor as a percentage, e.g. 150 at
			// one-and-a-half scaling; the int cast drops any fraction.
			int currentScalingSettingAsPercentage = (int)(DpiUtil.DpiAware(100));
			Dialogs.Info("The current display scaling factor is: " + currentScalingSettingAsPercentage + "%");
		}
	

        /// <summary>
        /// A cancelled dialog returns null and nothing is written. Types are ordered by qualified
        /// name so repeated exports diff cleanly, and the whole document is built in memory before
        /// a single write.
        /// </summary>
        static void SaveJsonMetamodel()
        {
            string path = Dialogs.SaveFile("Save JSON File", "JSON Files (*.json)|*.json", "metamodel.json");
            if (path == null)
                return;
            var cachedTypes = Database.TypeCache.GetAllTypes().OrderBy(ct => ct.Attribute.QualifiedName);
            var stringBuilder = new StringBuilder();
            // The builder is read only after the using block, by which point disposing the writer
            // has flushed all output into it.
            using (var writer = new JsonTextWriter(new StringWriter(stringBuilder))) {
                writer.Formatting = Formatting.Indented;
                writer.WriteStartObject();
                foreach (var cachedType in cachedTypes) {
                    writer.WritePropertyName(cachedType.Attribute.QualifiedName);
                    WriteType(writer, cachedType);
                }
                writer.WriteEndObject();
            }
            File.WriteAllText(path, stringBuilder.ToString());
        }

        static void SaveStorageNames()
        {
            var storageNamesFilePath = Dialogs.SaveFile("Save Storage Names File", "Text Files (*.txt)|*.txt", "StorageNames_Modeler.txt");
            if (storageNamesFilePath == null) {
                return;
            }
            WriteStorageNamesFile(Database.TypeCache, storageNamesFilePath);
        }

        /// <summary>
        /// Emits one line per concrete type whose CLR name does not start with "Old", as
        /// Namespace.Name. It also emits one line per property with a retention other than None,
        /// for example "Ns.Order.Lines: list Ns.OrderLine [RunTime]". Undefined retention adds no
        /// suffix.
        /// </summary>
        static void WriteStorageNamesFile(ITypeCache typeCache, string storageNamesFilePath)
        {
            var storageNames = new List<string>();
            var retentionTypeStrings = new Dictionary<RetentionType, string> {
                {RetentionType.Undefined, ""},
                {RetentionType.DesignTime, " [DesignTime]"},
                {RetentionType.RunTime, " [RunTime]"},
            };
            // Abstract types are skipped; their properties still appear under each concrete
            // subtype when GetProperties includes inherited ones.
            foreach (var cachedType in typeCache.GetAllTypes().Where(ct => !ct.Type.IsAbstract && !ct.Type.Name.StartsWith("Old"))) {
                var typeName = string.Format("{0}.{1}", cachedType.Attribute.Namespace, cachedType.Attribute.Name);
                storageNames.Add(typeName);
                var properties = cachedType.GetProperties(StoragePropertyType.Property, StorageMoment.StorageNameVersion, true);
                foreach (var cachedProperty in properties.Where(p => p.Attribute.Retention != RetentionType.None)) {
                    storageNames.Add(string.Format("{0}.{1}: {2}{3}", typeName, cachedProperty.Attribute.Name,
                                                    GetStorageType(typeCache, cachedProperty),
                                                    retentionTypeStrings[cachedProperty.Attribute.Retention]));
                }
            }
            // Ordinal sorting keeps the order independent of culture, so uppercase sorts before
            // lowercase. Every line, including the last, ends with "\n".
            File.WriteAllText(storageNamesFilePath, string.Join("", storageNames.OrderBy(n => n, StringComparer.Ordinal).Select(n => n + "\n")));
        }

        static string GetStorageType(ITypeCache typeCache, ICachedProperty property)
        {
            // List properties get a "list " prefix, e.g. "list Integer" for a list of int.
            return string.Format("{0}{1}", property.IsList ? "list " : "", GetElementType(typeCache, property));
        }

        /// <summary>
        /// Checks run in a fixed order: primitives, enums, cached model types, identifier types,
        /// then convertible types. A type matching none of them throws InvalidOperationException.
        /// Both int and long map to "Integer".
        /// </summary>
        static string GetElementType(ITypeCache typeCache, ICachedProperty property)
        {
            var elementType = property.ElementType;
            if (elementType == typeof(bool))
                return "Boolean";
            if (elementType == typeof(int) || elementType == typeof(long))
                return "Integer";
            if (elementType == typeof(double))
                return "Double";
            if (elementType == typeof(DateTime))
                return "DateTime";
            if (elementType == typeof(string))
                return "String";
            if (elementType == typeof(Guid))
                return "Guid";
            if (elementType == typeof(Point))
                return "Point";
            if (elementType == typeof(Size))
                return "Size";
            if (elementType == typeof(Color))
                return "Color";
            if (elementType.IsEnum)
                return string.Format("enum({0})", EnumerableUtil.CompactCommaSeparated(Enum.GetNames(elementType)));
            // A cached interface is first resolved to a concrete class so the qualified name is a
            // storable type; " by-id" marks properties stored by id.
            if (typeCache.HasType(elementType)) {
                var type = GetClassType(typeCache, elementType);
                return typeCache.GetCachedType(type).Attribute.QualifiedName + (property.Attribute.StorageType == StorageType.Id ? " by-id" : "");
            }
            // Identifier types implement IIdentifier<T>; the line names T's class with " by-name".
            if (IsIdentifierType(elementType)) {
                Type type = GetReferencedType(typeCache, elementType);
                return typeCache.GetCachedType(type).Attribute.QualifiedName + " by-name";
            }
            // A convertible type is written as "String" when its conversion type is Storage, and
            // as "Blob" otherwise.
            if (typeCache.CanConvertType(elementType)) {
                if (typeCache.GetConversionType(elementType) != ConversionType.Storage) {
                    return "Blob";
                }
                return "String";
            }
            throw new InvalidOperationException();
        }

        /// <summary>
        /// A class is returned as is. For an interface, the cached class that implements it with
        /// the fewest base types, the shallowest one, is chosen. First throws when no cached class
        /// implements it, and OrderBy is stable, so ties go to the earliest in GetAllTypes order.
        /// </summary>
        static Type GetClassType(ITypeCache typeCache, Type classOrInterfaceType)
        {
            if (classOrInterfaceType.IsClass)
                return classOrInterfaceType;
            return typeCache.GetAllTypes().Select(t => t.Type).Where(t => t.IsClass && classOrInterfaceType.IsAssignableFrom(t)).OrderBy(GetBaseTypeCount).First();
        }

        static int GetBaseTypeCount(Type type)
        {
            // Only the relative count matters, since GetClassType uses it purely for ordering.
            return type.Repeat(t => t.BaseType).Count();
        }

        static bool IsIdentifierType(Type elementType)
        {
            // Matches any closed generic interface whose definition is IIdentifier<>, whatever its
            // type argument.
            return elementType.GetInterfaces().
                Where(i => i.IsGenericType).Any(i => i.GetGenericTypeDefinition() == typeof (IIdentifier<>));
        }

        static Type GetReferencedType(ITypeCache typeCache, Type elementType)
        {
            // GetInterface by the open type's FullName (with its backtick arity) finds the closed
            // IIdentifier<T>. Its single generic argument is the referenced type; implementing two
            // such closures makes GetInterface throw AmbiguousMatchException.
            var interfaceType = elementType.GetInterface(typeof(IIdentifier<>).FullName);
            return GetClassType(typeCache, interfaceType.GetGenericArguments()[0]);
        }

        /// <summary>
        /// Writes {"type": kind, "properties": {name: {...}}}. Interface is tested before abstract
        /// because reflection reports interfaces as abstract too.
        /// </summary>
        static void WriteType(JsonWriter writer, ICachedType type)
        {
            writer.WriteStartObject();
            writer.WriteProperty("type", type.Type.IsInterface ? "interface" : type.Type.IsAbstract ? "abstract class" : "class");
            writer.WritePropertyName("properties");
            writer.WriteStartObject();
            foreach (var property in type.GetProperties(StoragePropertyType.Property, StorageMoment.StorageNameVersion, false)) {
                writer.WritePropertyName(property.Attribute.Name);
                WriteProperty(writer, property);
            }
            writer.WriteEndObject();
            writer.WriteEndObject();
        }

        static void WriteProperty(JsonWriter writer, ICachedProperty property)
        {
            writer.WriteStartObject();
            // This is the CLR type name, not the storage name produced by GetElementType.
            writer.WriteProperty("type", property.Property.PropertyType.FullName);
            writer.WriteEndObject();
        }

        static void TamsinSize()
        {
            var form = ModelerGui.Instance.MainForm;

            // Restoring to Normal first makes the 1280x768 size show on screen instead of only
            // changing the restore bounds of a maximized window.
            form.WindowState = FormWindowState.Normal;
            form.Size = new Size(1280, 768);
        }

        static void ShowSettingsDir()
        {
            // Starting a process on a directory path opens it in the shell's file browser.
            System.Diagnostics.Process.Start(Path.GetDirectoryName(ModelerSettingsManager.SettingsFilePath) ?? "");
        }

		/// <summary>
		/// Turning profiling on clears earlier timings, so a report covers only the time since
		/// enabling; turning it off keeps them available for reporting.
		/// </summary>
		static void ToggleProfiling(ToolStripMenuItem item)
		{
			Profiling.Enabled = item.Checked;
			if (item.Checked)
			{
				Profiling.Reset();
			}
		}
	}
}
