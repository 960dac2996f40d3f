using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text.Json;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Settings;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Storage.Caches;
using Zenranix.Modeler.Storage.Operations;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility.Web;
using Zenranix.Modeler.WebEditors.Model;
using Zenranix.Modeler.Projects;

namespace Zenranix.Modeler.WebEditors
{
	/// <summary>
	/// Writes a Zenranix Model Metamodel (MDL) object to the stream json format from the .NET editor.
	/// Serialization acts as a mirror to WebModelRespondeReader deserialization
	/// </summary>
	public class WebEditorWriter : AbstractModelJsonWriter
	{
		public WebEditorWriter(ITypeCache typeCache) : base(typeCache)
		{
		}

		/// <summary>
		/// Produces one JSON object with modelerSettings (optional), unit, dependencies, then each
		/// additionalData entry as a raw property.
		/// </summary>
		public string Write(IStorageUnit openUnit, ICollection<ModelDependency> dependencies, Dictionary<string, object>? additionalData = null, bool includeProjectSettings = true)
		{
			using MemoryStream stream = new MemoryStream();
			using Utf8JsonWriter jw = new Utf8JsonWriter(stream);

			var project = openUnit.GetModule().GetProject();
			jw.WriteStartObject();

			if (includeProjectSettings)
			{
				// We need to manually map the type names and we have to do a copy, because the metamodel is on a document and the value won't get serialized if not all types are known (on ProOnly 5.9 metamodel u will not write all unknown features 5.14 and vice versa)
				jw.WritePropertyName("modelerSettings");
				// Settings are written from a remapped copy so the project's own settings object
				// is never changed.
				var remappedProjectSettings = MapProjectSettingsForWebEditors(project.Settings.ModelerProjectSettings);
				WriteObject(remappedProjectSettings, new ModelUnitDependency(project.Settings, false), jw);
			}

			jw.WritePropertyName("unit");
			WriteObject(openUnit, new ModelUnitDependency(openUnit, false), jw);

			jw.WritePropertyName("dependencies");
			WriteDependenciesArray(dependencies, jw);

			if (additionalData != null)
			{
				// Keys are written as given; a key matching unit or dependencies would produce a
				// duplicate property.
				foreach (var key in additionalData.Keys)
				{
					jw.WritePropertyName(key);
					jw.WriteRawValue(WebJsonSerializer.Serialize(additionalData[key]));
				}
			}

			jw.WriteEndObject();
			jw.Flush();

			return MemoryStreamUtil.GetStringContent(stream);
		}

		public string WriteDependenciesArray(ICollection<ModelDependency> dependencies)
		{
			using MemoryStream stream = new MemoryStream();
			using Utf8JsonWriter jw = new Utf8JsonWriter(stream);
			WriteDependenciesArray(dependencies, jw);
			jw.Flush();

			return MemoryStreamUtil.GetStringContent(stream);
		}

		private void WriteDependenciesArray(ICollection<ModelDependency> dependencies, Utf8JsonWriter writer)
		{
			writer.WriteStartArray();
			foreach (ModelDependency dependency in dependencies)
			{
				WriteObject(dependency.Unit, dependency, writer);
			}

			writer.WriteEndArray();
		}

		public string WriteDependency(ModelDependency dependency)
		{
			using MemoryStream stream = new MemoryStream();
			using Utf8JsonWriter jw = new Utf8JsonWriter(stream);
			WriteDependency(dependency, jw);
			jw.Flush();

			return MemoryStreamUtil.GetStringContent(stream);
		}

		private void WriteDependency(ModelDependency dependency, Utf8JsonWriter writer)
		{
			WriteObject(dependency.Unit, dependency, writer);
		}

		private IModelerProjectSettings MapProjectSettingsForWebEditors(IModelerProjectSettings settings)
		{
			// The clone keeps the original container, and its default colors are rebuilt below
			// from the original list.
			var clonedSettings = (IModelerProjectSettings) new Cloner(typeCache).Clone(settings, settings.Container, settings.Container.GetType(), new PointerEqualDictionary(), false);
			clonedSettings.ActionActivityDefaultColors.Clear();
			foreach (var color in settings.ActionActivityDefaultColors)
			{
				// Colors whose activity type is unknown to the type cache are left out, since
				// their name cannot be mapped.
				if (typeCache.HasType(color.ActionActivityType))
				{
					var copiedColor = ReplaceTypeNameOnDefaultColor(color);
					clonedSettings.ActionActivityDefaultColors.Add(copiedColor);
				}
			}

			return clonedSettings;
		}

		private ActionActivityDefaultColor ReplaceTypeNameOnDefaultColor(ActionActivityDefaultColor color)
		{
			var attrib = (ModelClassAttribute)typeCache.GetCachedType(color.ActionActivityType).Attribute;
			// The copy carries the SDK type name and only the background color from the original.
			var copiedColor = new ActionActivityDefaultColor( color.Container, attrib.SdkName);
			copiedColor.BackgroundColor = color.BackgroundColor;
			return copiedColor;
		}

		/// <remarks>
		/// Note that objects devoid of class attribute are allowed only in lists and dictionaries. Other types raise an exception.
		/// </remarks>
		public override void WriteObject(IStorageObject obj, ModelDependency dependency, Utf8JsonWriter writer)
		{
			writer.WriteStartObject();
			WriteObjectContents(obj, dependency, writer);
			writer.WriteEndObject();
		}

		public void WriteObjectContents(IStorageObject obj, ModelDependency dependency, Utf8JsonWriter writer)
		{
			ICachedType type = typeCache.GetCachedType(obj.GetType());
			var typeAttr = (ModelClassAttribute)type.Attribute;

			// Objects without an SDK name write nothing; inside a property value that would leave
			// the property without a value, so it throws instead.
			if (typeAttr == null || typeAttr.SdkName == null)
			{
				JsonTokenType? currentTokenState = GetCurrentState(writer); 
				if (currentTokenState is JsonTokenType.PropertyName)
				{
					throw new InvalidOperationException($"Attempt to write unsupported object {type.Type} in json property value");
				}
				// Objects with unknown/not supported attributes can be encountered in lists, dictionaries or reference
				// properties, which are all processed differently. Of the three only the list can handle unknown
				// attributes, as dictionaries and reference properties must be supported by the frontend.
				return;
			}
			
			// The undo manager lock, when present, is held until all properties are written so the
			// object is not changed mid-write.
			using var locker = (obj as IUndoManagerProvider)?.GetUndoManager()?.Lock();

			writer.WritePropertyName("$ID");
			writer.WriteStringValue(obj.ID.ToString());
			writer.WritePropertyName("$Type");
			writer.WriteStringValue(typeAttr.SdkName);
			writer.WritePropertyName("$UnitID");
			// A dependency without a unit writes an empty string rather than omitting the field.
			writer.WriteStringValue(dependency.Unit?.ID.ToString() ?? "");
			writer.WritePropertyName("$BaseTypes");
			writer.WriteStartArray();
			foreach (string baseType in GetBaseTypes(obj))
			{
				writer.WriteStringValue(baseType);
			}

			writer.WriteEndArray();

			if (obj is ModuleDocument doc)
			{
				writer.WritePropertyName("$ModuleName");
				writer.WriteStringValue(doc.GetModule().Name);
			}

			if (obj is IIdentifiable id)
			{
				writer.WritePropertyName("$QualifiedName");
				writer.WriteStringValue(id.Identifier.FullName);
			}
			WriteProperties(obj, type, dependency, writer);
		}

		private static IEnumerable<string> GetBaseTypes(IStorageObject obj)
		{
			var currentType = obj.GetType().BaseType;
			ModelClassAttribute typeAttr;
			// Walks up the class chain, nearest base first, stopping at the first class without a
			// ModelClassAttribute.
			while ((typeAttr = currentType?.GetCustomAttribute<ModelClassAttribute>()) != null)
			{
				yield return typeAttr.SdkName;
				currentType = currentType.BaseType;
			}

			// If that first unattributed class derives from ModuleDocument, the fixed module
			// document name is added last.
			if (typeof(ModuleDocument).IsAssignableFrom(currentType))
			{
				yield return "Projects$ModuleDocument";
			}
		}

		private static JsonTokenType? GetCurrentState(Utf8JsonWriter writer)
		{
			// Reads a non-public field by reflection; if the field is absent, this returns null
			// and the property check in WriteObjectContents never triggers.
			return writer.GetType().GetField("TokenType", BindingFlags.NonPublic | BindingFlags.Instance)?.GetValue(writer) as JsonTokenType?;
		}
	}
}
