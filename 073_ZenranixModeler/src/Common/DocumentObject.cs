using System.ComponentModel;
using System.Diagnostics;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Projects;
using Newtonsoft.Json;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Storage.Caches;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;
using Zenranix.ModelSDK.Structures;

namespace Zenranix.Modeler.Common
{
	/// <summary>
	/// Document, project, folder, module and undo manager are all found by asking the container
	/// chain, and each returns null when there is no container.
	/// </summary>
	public abstract class DocumentObject<TContainer> : StorageObject, IDocumentObject<TContainer>, IHelpPageNameProvider where TContainer : class, IDocumentObject
	{
		private readonly UndoAware<TContainer> _container;

		protected DocumentObject(TContainer container)
		{
			_container = new UndoAware<TContainer>(this, container, false);
		}

		[Browsable(false)]
		public TContainer Container
		{
			get { return _container.Value; }
			set { _container.Value = value; }
		}

		public IDocument? GetDocument()
		{
			return Container?.GetDocument();
		}

		public IProject? GetProject()
		{
			return Container?.GetProject();
		}

		public IFolder? GetFolderBase()
		{
			return Container?.GetFolderBase();
		}

		public IModule? GetModule()
		{
			return Container?.GetModule();
		}

		public UndoManager? GetUndoManager()
		{
			return Container?.GetUndoManager();
		}

		public virtual string GetHelpPageName()
		{
			// Empty by default; subclasses override to name their page.
			return "";
		}

		public IDocumentObject? GetUntypedContainer()
		{
			return Container;
		}

		IElement? IElement.GetUntypedContainer()
		{
			return Container;
		}

		TContainer IElement<TContainer>.Container => Container;

		public override string DebuggerDisplay
		{
			get
			{
				// Identifiable objects show their identifier. If producing it throws, this falls
				// back to the container text, so the display never throws from here.
				if (this is IIdentifiable result)
				{
					try
					{
						return result.Identifier.ToString();
					}
					catch
					{ }
				}

				if (Container == null)
					return base.DebuggerDisplay;

				// Because the container's display includes its own container, this reads as "self
				// < parent < grandparent".
				return $"{base.DebuggerDisplay} < {Container.DebuggerDisplay}";
			}
		}

		/// <summary>
		/// Writes this object for the SDK as one JSON object: its ID, its SDK type name and then the
		/// properties each class writes for itself.
		/// </summary>
		public void WriteSdkObject(ITypeCache typeCache, JsonWriter writer, bool onlyPublic = false)
		{
			writer.WriteStartObject();
			writer.WritePropertyName("$ID");
			writer.WriteValue(ID.ToString());
			writer.WritePropertyName("$Type");
			writer.WriteValue(GetSdkTypeName());
			WriteSdkProperties(typeCache, writer, onlyPublic);
			writer.WriteEndObject();
		}

		/// <summary>
		/// The SDK name of the class's model attribute, unless a class names itself.
		/// </summary>
		protected virtual string GetSdkTypeName()
		{
			var attribute = (ModelClassAttribute)System.Attribute.GetCustomAttribute(GetType(), typeof(ModelClassAttribute), false);
			return attribute?.SdkName;
		}

		/// <summary>
		/// Writes the properties of this class; each class calls its base first.
		/// </summary>
		protected virtual void WriteSdkProperties(ITypeCache typeCache, JsonWriter writer, bool onlyPublic)
		{
			WriteSdkProperties(typeCache, writer);
		}

		protected virtual void WriteSdkProperties(ITypeCache typeCache, JsonWriter writer)
		{
		}
	}
}
