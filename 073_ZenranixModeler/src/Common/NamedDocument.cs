/*
 * Gives a folder-stored document a name, a documentation text and an excluded flag, and handles
 * renaming it. Model-property accessors read and write the same fields as the public properties.
 * Only documentation changes go through the undo manager. Rename passes the renamer the module's
 * names in scope, the type's name config, callbacks that set or restore the name, and a callback
 * that moves the file. Display text, the qualified name and ToString all come from an identifier
 * the document type builds from the module and the current name.
 */
using System;
using System.ComponentModel;
using Aga.Controls.Tree;
using Zenranix.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Operations;
using Zenranix.Modeler.Plugins;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Undo;
using DIContainer = Zenranix.Modeler.Utility.DIContainer;

namespace Zenranix.Modeler.Common
{
    [ModelClass("Projects", "Document", SdkName = "Projects$Document")]
    public abstract class NamedDocument : ModuleDocument, INamedDocument
    {
        public const string DEFAULT_NAME = "";
        public const string DEFAULT_DOCUMENTATION = "";
        public const bool DEFAULT_EXCLUDED = false;

        [Browsable(false)]
        public virtual bool UsedImplicitly => false;

        #region Storage and Initialization

        private string name;
        /// <summary>
        /// This is the only one of the three fields held in an UndoAware wrapper; name and excluded
        /// are plain fields.
        /// </summary>
        private readonly UndoAware<string> _documentation;
        private bool excluded;

        /// <summary>
        /// The constructor stores the name without validating it.
        /// </summary>
        protected NamedDocument(IFolder container, string name) : base(container)
        {
            this.name = name;
            _documentation = new UndoAware<string>(this, DEFAULT_DOCUMENTATION);
            excluded = DEFAULT_EXCLUDED;
        }

        /// <summary>
        /// Returns the type of this document.
        /// </summary>
        /// <remarks>This property is designed for GUI Users.
        /// Using it in the Core breaks isolation. DocumentType should not have any difference between documents and can be added in model</remarks>
        [Browsable(false)]
        public INamedDocumentType DocumentType => PluginBase<DocumentTypeRegistry>.Instance.Get(this);

        [Browsable(false)]
        public IFolder Container
        {
            // The setter replaces StorageContainer, so GetFolderBase, GetModule and the identifier
            // all follow the new folder.
            get => (IFolder)StorageContainer;
            set => StorageContainer = value;
        }

        [ModelProperty("Name", RetentionType.WriteCreated, SdkName = "name", IsPublic = true)]
        private string NameStorage
        {
            get => name;
            set => name = value;
        }

        [ModelProperty("Documentation", RetentionType.WriteChanged, SdkName = "documentation")]
        private string DocumentationStorage
        {
            get => _documentation.Value;
            set => _documentation.Value = value;
        }

        [ModelProperty("Excluded", RetentionType.WriteChanged, SdkName = "excluded")]
        private bool ExcludedStorage
        {
            get => excluded;
            set => excluded = value;
        }

        private string GetQualifiedName()
        {
            return Identifier.ToString();
        }

        /// <summary>
        /// Computed on each read from Identifier rather than stored, so it reflects the current
        /// module and name.
        /// </summary>
        [ModelProperty("QualifiedName", RetentionType.Computed, SdkName = "qualifiedName")]
        private string QualifiedName => GetQualifiedName();

        #endregion Storage and Initialization

        #region Property Access

        /// <summary>
        /// The setter writes the field with no check, no undo step and no file move; renames meant
        /// to be checked go through Rename.
        /// </summary>
        [Category("Common"), ReadOnly(true)]
        public string Name
        {
            get => name;
            set => name = value;
        }

        [Editor(typeof(UIFramework.StringEditor), typeof(System.Drawing.Design.UITypeEditor)), Category("Common")]
        public string Documentation
        {
            get => DocumentationStorage;
            // PropDo receives the assignment as a delegate under the key "documentation", so the
            // change is made through the undo manager.
            set => UndoManager.PropDo(this, "documentation", () => DocumentationStorage = value);
        }

        [Browsable(false)]
        public bool Excluded
        {
            get => ExcludedStorage;
            set => ExcludedStorage = value;
        }

        [Browsable(false), UINameProperty]
        public string UIName => Identifier.ToString();
        #endregion Property Access

        #region Rename

        /// <summary>
        /// The existing names are read before anything changes, and oldName is captured so the
        /// restore delegate can put it back. The file-move callback always uses CheckAndDo,
        /// whatever mode the renamer is called with.
        /// </summary>
        public bool Rename(IRenamer renamer, ActionMode mode, string newName, bool confirm = true)
        {
            var existingNames = GetModule().GetNamesInScope(DocumentType);
            var oldName = name;

            return renamer.Rename(GetProject(), mode, this, DocumentType.NameConfig, name, newName, existingNames, delegate { name = newName; }, delegate { name = oldName; },
                updateFileSystem: () => MoveFile(ActionMode.CheckAndDo, GetModule(), newName), confirm: confirm);
        }

        public virtual bool ObsoleteRename(ActionMode mode, string newName, bool confirm = true)
        {
            return Rename(DIContainer.ServiceLocator.ObsoleteResolve<IRenamer>(), mode, newName, confirm);
        }

        /// <summary>
        /// This overload forwards to ObsoleteRename, which resolves the renamer from the service
        /// locator, so overriding ObsoleteRename also changes this overload.
        /// </summary>
        public virtual bool Rename(ActionMode mode, string newName, bool confirm = true)
        {
            return ObsoleteRename(mode, newName, confirm);
        }

        public virtual Option<string> GetRelativeFilePath()
        {
            return Option.None;
        }

        public bool MoveFile(ActionMode mode, IModule newModule, string newName)
        {
            // The current module and the current value of the name field are passed as the source,
            // so what the move sees depends on when the renamer calls it relative to the set-name
            // delegate.
            return DIContainer.ServiceLocator.Resolve<IFileSystemUpdater>().UpdateForMove(this, mode, GetModule(), name, newModule, newName);
        }

        public void UnsafeRename(string newName)
        {
            Name = newName;
        }

        #endregion Rename

        public virtual void Check(IProblems problems)
        {
            // Only the name is checked, against the document type's NameConfig.
            ProblemsUtil.CheckName(problems, DocumentType.NameConfig, this, Name);
        }

        // A method needed only by data grid views to do renaming compatible with undo.
        // touches both the storage name and tab-name.
        public bool RenameTabbedDocument(string newName)
        {
            // An unchanged name returns true without opening an update.
            if (Name == newName)
                return true;

            // A Check pass comes first, so an invalid name fails before any update is created.
            if (!Rename(ActionMode.Check, newName))
                return false;

            var success = false;

            // Since this action only affects document tabs and the 'Name' string, we can call the UpdateDocument only because it supports updating afterwards
            // the String name. Pretty nice it happens to fit so well.
            DIContainer.ServiceLocator.Resolve<IUpdaterFactory>().Create(GetProject()).UpdateDocument(this, "rename", delegate { success = Rename(ActionMode.Do, newName); }, null);
            // success stays false unless UpdateDocument runs the delegate and Rename in Do mode
            // returns true.
            return success;
        }

        #region IExplorerNode Members

        [Browsable(false)]
        public virtual Identifier Identifier => DocumentType.CreateIdentifier(GetModule(), Name);

        #endregion IExplorerNode Members

        public override IFolder GetFolderBase()
        {
            return Container;
        }

        public override IModule GetModule()
        {
            // Unlike the base version, this returns null when there is no container.
            return Container?.GetModule();
        }

        #region Overrides of Object

        public override string ToString()
        {
            return Identifier.ToString();
        }

        #endregion

        // workaround for http://connect.microsoft.com/VisualStudio/feedback/ViewFeedback.aspx?FeedbackID=168944  
        public override string DebuggerDisplay => Identifier.ToString();

        #region IDeletable Members

        public bool CanBeDeleted() => true;
        public void Delete() => Container.RemoveDocument(this);

        #endregion

        #region ICopyable Members

        public bool CanBeCopied() => true;

        public ICopyable GetCopy()
        {
            // The copy is made with this document's current container as its folder.
            return Replicator.MakeCopy(this, Container, typeof(FolderBase));
        }

        #endregion  
    }
}
