/*
 * Puts modeler objects on the system clipboard as one BSON blob and reads them back into a target
 * project or container. The writer produces a root object with an "objects" array and a "files"
 * object. Each array entry holds the module plus either a document view's element ID and whole
 * document, or the element itself. The readers rebuild entries with UnitContentsLoader and clone
 * them into the target. All clipboard access goes through the GUI thread under a format name tied
 * to the running version.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Eto.Forms;
using Zenranix.Common.Util;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Core.Gui;
using Zenranix.Modeler.Main;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Storage.Operations;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Collections;
using Newtonsoft.Json.Bson;
using Newtonsoft.Json.Linq;
using Zenranix.Modeler.Undo;

namespace Zenranix.Modeler.Sharing.Import
{
	[Service]
	internal class WindowsClipboard : IClipboard
	{
		private readonly IGuiThreadExecutor guiThreadExecutor;

		public WindowsClipboard(IGuiThreadExecutor guiThreadExecutor)
		{
			this.guiThreadExecutor = guiThreadExecutor;
		}

		/// <summary>
		/// Every entry repeats the same module, rebuilt from module's project and name. Each
		/// fileMapping key must be an IStorageObject, or the cast in the files loop throws.
		/// </summary>
		public void SetClipboardWithFiles(string clipboardType, IModule module, IEnumerable<ICopyable> content, IDictionary<ICopyable, byte[]> fileMapping)
		{
			UnitWriter bsonSaveManager = new UnitWriter(Database.TypeCache);
			byte[] serializedContent;

			using (MemoryStream ms = new MemoryStream())
			using (BsonDataWriter bson = new BsonDataWriter(ms))
			{
				bson.WriteStartObject();
				bson.WritePropertyName("objects");
				bson.WriteStartArray();
				content.ForEach(c =>
				{
					bson.WriteStartObject();
					bson.WritePropertyName("module");
					var boxedModule = new Projects.Module(module.GetProject(), module.Name);
					bsonSaveManager.WriteBsonObject(bson, boxedModule);
					// A document view stores its element's ID and the whole containing document,
					// which GetSingleViewFromClipboard reads back; any other object is written
					// directly and must be an IStorageObject.
					if (c is IDocumentObjectView documentObjectView)
					{
						JsonWriterUtil.WriteProperty(bson, "elementID", documentObjectView.UntypedElement.ID.ToString());
						bson.WritePropertyName("document");
						IDocument document = documentObjectView.UntypedElement.GetDocument();
						bsonSaveManager.WriteBsonObject(bson, document);
						JsonWriterUtil.WriteProperty(bson, "elementType", documentObjectView.GetType().AssemblyQualifiedName);
					}
					else
					{
						bson.WritePropertyName("element");
						bsonSaveManager.WriteBsonObject(bson, (IStorageObject) c);
					}

					bson.WriteEndObject();
				});
				bson.WriteEndArray();
				bson.WritePropertyName("files");
				bson.WriteStartObject();
				fileMapping.ForEach(c => JsonWriterUtil.WriteProperty(bson, ((IStorageObject) c.Key).ID.ToString(), c.Value));
				bson.WriteEndObject();
				bson.WriteEndObject();
				serializedContent = ms.ToArray();
			}

			SetData(clipboardType, serializedContent);
		}

		public void SetClipboard(string clipboardType, IModule originModule, IEnumerable<ICopyable> content)
			=> SetClipboardWithFiles(clipboardType, originModule, content, new Dictionary<ICopyable, byte[]>());

		public bool HasData(string clipboardType)
		{
			return this.GetData(clipboardType) != null;
		}

		/// <summary>
		/// The returned sequence is lazy: entries are loaded and cloned, and fileMapping is filled,
		/// only while objects is enumerated. Callers must enumerate objects before reading
		/// fileMapping, and each enumeration repeats the loading and cloning.
		/// </summary>
		public (IEnumerable<IStorageObject> objects, Dictionary<INamedDocument, byte[]> fileMapping) GetObjectsAndFilesFromClipboard(string clipboardType, IProject targetProject)
		{
			byte[] serializedContent = this.GetData(clipboardType);

			UnitContentsLoader loader = new UnitContentsLoader(new DatabaseLog(), Database.TypeCache);
			var json = ContentsUtil.ParseBson(serializedContent);
			var jsonArray = (JArray)json["objects"];
			var files = (JObject)json["files"];
			var fileMapping = new Dictionary<INamedDocument, byte[]>();
			return (jsonArray.Where(o => o["document"] == null).Select(o =>
				{
					IStorageObject module = loader.ConstructObject(targetProject, (JObject)o["module"]);
					IStorageObject unconnectedCopy = loader.ConstructObject(module, (JObject)o["element"]);
					var cloner = new Cloner(Database.TypeCache);
					var clonedObjects = new PointerEqualDictionary();
					IStorageObject result = cloner.Clone(unconnectedCopy, module, module.GetType(), clonedObjects, false);
					clonedObjects.ForEach(pair =>
					{
						pair.Deconstruct(out var key, out var value);
						// Files were keyed by storage ID when copied, so the lookup uses the ID of
						// the pre-clone key while the mapping stores the clone.
						var file = files[key.ID.ToString()];
						if (file != null)
						{
							fileMapping.Add((INamedDocument) value, file.Value<byte[]>());
						}
					});
					return result;
				}), fileMapping);
		}

		public ICopyable GetSingleObjectFromClipboard(string clipboardType, IStorageObject container)
		{
			byte[] serializedContent = this.GetData(clipboardType);

			UnitContentsLoader loader = new UnitContentsLoader(new DatabaseLog(), Database.TypeCache);
			var json = ContentsUtil.ParseBson(serializedContent);
			var jsonArray = (JArray) json["objects"];
			// Only entries without a document count; each is built in container and replaced by
			// its GetCopy result before SingleOrDefaultSafe picks the result.
			return jsonArray.Where(o => o["document"] == null).Select(o => loader.ConstructObject(container, (JObject) o["element"]))
				.Cast<ICopyable>().Select(o => o.GetCopy()).SingleOrDefaultSafe();
		}

		public (IStorageObject, Guid) GetSingleViewFromClipboard(string clipboardType, IProject targetProject)
		{
			byte[] serializedContent = this.GetData(clipboardType);

			UnitContentsLoader loader = new UnitContentsLoader(new DatabaseLog(), Database.TypeCache);
			var json = ContentsUtil.ParseBson(serializedContent);
			var jsonArray = (JArray) json["objects"];
			try
			{
				// Undo stays disabled while SingleOrDefaultSafe enumerates the lazy Select, so all
				// construction and cloning happen inside the try; finally resets the flag even if
				// loading throws.
				UndoManager.TotallyDisableUndo = true;
				return jsonArray.Where(o => o["document"] != null && o["module"] != null).Select(o =>
				{
					Projects.Module module = (Projects.Module) loader.ConstructObject(targetProject, (JObject) o["module"]);
					Document document = (Document) loader.ConstructObject(module, (JObject) o["document"]);
					var cloner = new Cloner(Database.TypeCache);
					var clonedObjects = new PointerEqualDictionary();
					IStorageObject newUnit = cloner.Clone(document, module, module.GetType(), clonedObjects, false);
					Guid id = Guid.Parse(o["elementID"].ToString());
					// Finds the clone of the element whose ID was stored as elementID; Single
					// throws unless exactly one cloned object has that ID.
					Guid clonedElementId =
						clonedObjects.Where(kvp => kvp.Key.ID == id).Select(kvp => kvp.Value).Cast<IStorageObject>()
							.Single().ID;
					return (newUnit, clonedElementId);
				}).SingleOrDefaultSafe();
			}
			finally
			{
				UndoManager.TotallyDisableUndo = false;
			}
		}

		/// <summary>
		/// Clipboard reads and writes both run through guiThreadExecutor, so Clipboard.Instance is
		/// only touched on the GUI thread.
		/// </summary>
		private byte[] GetData(string clipboardType)
		{
			return this.guiThreadExecutor.Execute(() =>
			{
				return Clipboard.Instance.GetData(GetClipboardType(clipboardType));
			});
		}

		private void SetData(string clipboardType, byte[] serializedContent)
		{
			this.guiThreadExecutor.Execute(() =>
			{
				Clipboard.Instance.SetData(serializedContent, GetClipboardType(clipboardType));
			});
		}

		/// <summary>
		/// The format name embeds the display version, so data copied by a build with a different
		/// display version sits under another name and HasData returns false for it.
		/// </summary>
		private static string GetClipboardType(string clipboardType)
		{
			return $"Zenranix Studio Pro {ModelerVersion.GetRealDisplayVersion()} {clipboardType}";
		}
	}
}
