using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.Elements;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.FileManagers
{
    /// <summary>
    /// Uploads and/or downloads the file of the file document its data view shows; its type says
    /// which.
    /// </summary>
    [ModelClass("Forms", "FileManager", SdkName = "Pages$FileManager")]
    public sealed class FileManager : ConditionallyEditableWidget
    {
        private readonly UndoAware<FileManagerType> _type;

        /// <summary>
        /// With init, a new widget from the toolbox: it both uploads and downloads.
        /// </summary>
        // The storage makes a stored one from its container alone; the rest is read in after.
        private FileManager(IWidgetContainer container) : this(container, false)
        {
        }

        public FileManager(IWidgetContainer container, bool init) : base(container)
        {
            _type = new UndoAware<FileManagerType>(this, FileManagerType.Both);
            if (init)
                Type = FileManagerType.Both;
        }

        [ModelProperty("Type", RetentionType.Persistent, SdkName = "type", IsPublic = true)]
        public FileManagerType Type
        {
            get { return _type.Value; }
            set { _type.Value = value; }
        }

        public override string GetNamePrefix() => "fileManager";
    }
}
