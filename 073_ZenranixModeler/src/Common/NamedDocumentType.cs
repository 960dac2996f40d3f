using System;
using System.Linq;
using Aga.Controls.Tree;
using Zenranix.Common;
using Zenranix.Common.Util;
using Zenranix.Modeler.Common.GUI;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Operations;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Projects.ProjectExplorers;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Common
{
    /// <summary>
    /// Document type with naming rules, creation dialog and explorer node for documents of type T.
    /// </summary>
    public abstract class NamedDocumentType<T> : DocumentType<T>, INamedDocumentType where T : NamedDocument
    {
        public abstract Identifier CreateIdentifier(IModule module, string name);

        /// <summary>
        /// The category of the older generation, which gave it on the model side; the newer one gives it in its view.
        /// </summary>
        public virtual INamedDocumentCategory Category => null;

        public virtual Type InterfaceType => null;

        // for backwards compatibility
        public virtual bool Visible => true;

        // for backwards compatibility
        public virtual NameConfig NameConfig => NameConfig.Strict;

        public virtual string Namespace => Name;

        /// <summary>
        /// Type name made into a valid identifier, used as the default base for new document names.
        /// </summary>
        public virtual string NamePrefix => NameUtil.ReplaceInvalidChars(Name, NameConfig);

        public virtual bool EditNewDocument => false;

        public virtual float Weight => 1;

        /// <returns>None when user chose cancel</returns>
        public Option<string> AskUserForName(IFolder container, string suggestedName)
        {
            // The suggestion is made unique before showing the dialog, so the default is accepted
            // without a clash.
            var uniqueSuggestedName = GetUniqueName(container, suggestedName);

            var nameEditorForm = new NameEditorForm("Add " + StringUtil.TitleCase(Name), uniqueSuggestedName);

            // The dialog validates each entered name against the module's names before it can
            // close with OK.
            nameEditorForm.CheckName(n => CheckNewName(container, n));

            using (nameEditorForm)
            {
                if (nameEditorForm.ShowDialog() != System.Windows.Forms.DialogResult.OK)
                    return Option.None;

                return Option.Some(nameEditorForm.SelectedName);
            }
        }

        public string GetUniqueName(IFolder container, string suggestedName = null)
        {
            // Null or empty falls back to NamePrefix.
            suggestedName = string.IsNullOrEmpty(suggestedName) ? NamePrefix : suggestedName;
            return container.GetModule().GetUniqueDocumentName(this, suggestedName);
        }

        public virtual bool CheckNewName(IFolder container, string newName)
        {
            var module = container.GetModule();
            // Duplicates are compared case-insensitively within the module's scope for this type.
            return NameUtil.CheckNewName(module, NameConfig, module.GetNamesInScope(this), newName);
        }
    }

    /// <summary>
    /// A document type that carries its own presentation (category, icons, editor, explorer node),
    /// as the older generation did: it is registered as its own view too, so the explorer, the icon
    /// providers and the document view manager reach what it adds.
    /// </summary>
    public abstract class NamedDocumentTypeWithView<T> : NamedDocumentType<T>, INamedDocumentTypeView, IDocumentTypeView where T : NamedDocument
    {
        public abstract override INamedDocumentCategory Category { get; }

        public abstract Eto.Drawing.Image EtoIcon { get; }

        public abstract System.Drawing.Image Icon { get; }

        public abstract bool HasModalEditor { get; }

        protected abstract System.Windows.Forms.Control CreateEditor(T document);

        string INamedDocumentTypeView.Name => Name;

        /// <summary>
        /// The editor is not built here: the GUI gets a factory and decides whether to call it.
        /// </summary>
        public void Edit(IDocument document, FocusInfo focusInfo, bool isNew = false)
        {
            ModelerGui.Instance.EditDocument(document, () => CreateEditor((T)document), focusInfo);
        }

        string LowerNamePlural => Name.OriginalValue.ToLowerInvariant() + "s";

        protected System.Collections.Generic.IEnumerable<FindDocumentColumn> GetFindDocumentColumns()
        {
            var collector = new FindDocumentColumnCollector<T>();
            CollectFindDocumentColumns(collector);
            return collector.Columns;
        }

        #region INamedDocumentTypeView Members

        Option<INamedDocument> INamedDocumentTypeView.CreateDocument(IFolder container, string suggestedName)
        {
            return CreateDocument(container, suggestedName).Select(document => (INamedDocument)document);
        }

        /// <summary>
        /// Returns None when the user cancels; otherwise constructs T through its (FolderBase,
        /// string) constructor, which every document type must provide.
        /// </summary>
        protected virtual Option<T> CreateDocument(IFolder container, string suggestedName)
        {
            var name = AskUserForName(container, suggestedName);

            if (!name.HasValue)
                return Option.None;

            return Option.Some((T)TypeUtil.InvokeConstructor(Type, new[] { typeof(FolderBase), typeof(string) }, new object[] { container, name.Value }));
        }

        /// <summary>
        /// Creates a presentation for a project explorer node.
        /// </summary>
        /// <remarks>
        ///	The explorer node should register itself as listener to the
        ///	document because they will be
        ///	detatched from the document manually. The node will never
        ///	be referenced unless it has been
        ///	expanded at some point in time.
        ///	
        ///	/! This method should not call any Explorer functionality
        ///	because it can be called any time o document
        ///	creation.
        /// </remarks>
        /// <returns>A newly created explorer node for the document.</returns>
        ProjectExplorerNode INamedDocumentTypeView.CreateDocumentNode(IExplorerOperations explorerOperations, INamedDocument doc,
            ProjectExplorerTreeInfo info)
        {
            // Cast is valid because this type only manages documents of type T.
            return CreateDocumentNode(explorerOperations, (T)doc, info);
        }

        protected virtual ProjectExplorerNode CreateDocumentNode(IExplorerOperations explorerOperations, T doc, ProjectExplorerTreeInfo info)
        {
            return new NamedDocumentNode(explorerOperations, doc, info);
        }

        #endregion

        protected virtual void CollectFindDocumentColumns(FindDocumentColumnCollector<T> collector)
        {
            collector.Column("Documentation", d => StringUtil.Compactify(d.Documentation));
        }

        public virtual IFindDocumentsEntry GetFindDocumentsEntry()
        {
            return new TypedDocumentEntry<T>(LowerNamePlural, GetFindDocumentColumns());
        }
    }

    public abstract class NamedDocumentTypeWithInterface<TDocument, TDocumentInterface> : NamedDocumentType<TDocument>
        where TDocument : NamedDocument, TDocumentInterface where TDocumentInterface : INamedDocument
    {
        /// <summary>
        /// Sealed so the interface type always matches the generic argument.
        /// </summary>
        public sealed override Type InterfaceType => typeof(TDocumentInterface);
    }
}
