using System;
using System.Collections.Generic;
using System.Linq;
using Aga.Controls.Tree;
using Zenranix.Common;
using Zenranix.Common.Util;
using Zenranix.Modeler.Common.GUI;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Operations;
using Zenranix.Modeler.Plugins;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Projects.ProjectExplorers;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Common
{
    /// <summary>
    /// Presentation side of a document type: icons, creation dialog and explorer node. Naming rules
    /// come from the registered document type for T.
    /// </summary>
    public abstract class NamedDocumentTypeView<T> : INamedDocumentTypeView where T : NamedDocument
	{
        public abstract Eto.Drawing.Image EtoIcon { get; }

        public abstract System.Drawing.Image Icon { get; }

        public abstract INamedDocumentCategory Category { get; }

        /// <summary>
        /// Looked up on each access from the registry; T must be registered.
        /// </summary>
        static INamedDocumentType DocumentType => PluginBase<DocumentTypeRegistry>.Instance.Get<T>();

        string LowerName => Name.ToLowerInvariant();

        /// <summary>
        /// Plural is formed by appending "s", e.g. "page" becomes "pages".
        /// </summary>
        string LowerNamePlural => LowerName + "s";

        public Type Type => typeof(T);

        public virtual string Name => DocumentType.Name;

        /// <summary>
        /// Uses the registered type's NameConfig so suggested names pass the same checks as typed
        /// names.
        /// </summary>
        public virtual string NamePrefix => NameUtil.ReplaceInvalidChars(Name, DocumentType.NameConfig);

        #region INamedDocumentTypeView Members

        public virtual bool Visible => true;

        public virtual float Weight => 1;

        public virtual bool EditNewDocument => false;

        Option<INamedDocument> INamedDocumentTypeView.CreateDocument(IFolder container, string suggestedName)
        {
            return CreateDocument(container, suggestedName).Select(v => (INamedDocument) v);
        }

        /// <summary>
        /// Returns None on cancel; T must have a (FolderBase, string) constructor.
        /// </summary>
        protected virtual Option<T> CreateDocument(IFolder container, string suggestedName = null)
        {
            var name = AskUserForName(container, "Add " + StringUtil.TitleCase(Name), suggestedName);

            if (!name.HasValue)
                return Option.None;

            return Option.Some((T)TypeUtil.InvokeConstructor(Type, new[] { typeof(FolderBase), typeof(string) }, new object[] { container, name.Value }));
        }

        /// <returns>None when user chose cancel</returns>
        protected Option<string> AskUserForName(IFolder container, string dialogTitle, string suggestedName)
        {
            // The suggested name is made unique in the module before showing it.
            var uniqueSuggestedName = GetUniqueName(container, suggestedName);

            var nameEditorForm = new NameEditorForm(dialogTitle, uniqueSuggestedName);
            // The dialog cannot be confirmed with a name that fails validation or is already used.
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
            IModule module = container.GetModule();
            return module.GetUniqueDocumentName(DocumentType, suggestedName);
        }

        private bool CheckNewName(IFolder container, string newName)
        {
            IModule module = container.GetModule();
            return NameUtil.CheckNewName(module, DocumentType.NameConfig, module.GetNamesInScope(DocumentType), newName);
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
        /// <remarks>
        /// DO NOT OVERRIDE this function unless you have a very good reason for it. Create your own node instead.
        /// </remarks>
        public virtual ProjectExplorerNode CreateDocumentNode(IExplorerOperations explorerOperations, INamedDocument doc, ProjectExplorerTreeInfo info)
        {
            return new NamedDocumentNode(explorerOperations, doc, info);
        }
        #endregion

        public virtual IFindDocumentsEntry GetFindDocumentsEntry()
        {
            return new TypedDocumentEntry<T>(LowerNamePlural, GetFindDocumentColumns());
        }

        private IEnumerable<FindDocumentColumn> GetFindDocumentColumns()
        {
            // Only a Documentation column is added; no base columns are collected here.
            var collector = new FindDocumentColumnCollector<T>();
            CollectFindDocumentColumns(collector);
            return collector.Columns;
        }

        protected virtual void CollectFindDocumentColumns(FindDocumentColumnCollector<T> collector)
        {
            collector.Column("Documentation", d => StringUtil.Compactify(d.Documentation));
        }
    }
}
