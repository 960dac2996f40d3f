/*
 * Base for status rows that stand for one file on disk rather than a model unit. The constructor
 * takes a FileChange and the project directory and derives, once, the full path, the path relative
 * to the project and a lower-cased extension. The read-only properties then hand these out, and
 * the row text is the relative path. File rows report no unit ID, name or module, always allow
 * comparing, and show one fixed disk icon.
 */
using Eto.Drawing;
using Zenranix.Common;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Projects.ProjectExplorers;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.VersionControl.Api;
using System;
using System.IO;

namespace Zenranix.Modeler.VersionControl.Status
{
    public abstract class FileStatusItem : ProjectStatusItem
    {
        protected readonly string filePath;

        protected readonly string relativePath;

        protected readonly string fileExtension;

        public FileChange FileChange { get; }

        public override Guid UnitID
        {
            get
            {
                return Guid.Empty;
            }
        }

        public override Type UnitType
        {
            get
            {
                // filePath is a string, so this always reports typeof(string).
                return filePath.GetType();
            }
        }

        public override string UnitName
        {
            get
            {
                return string.Empty;
            }
        }

        public override LocalizableString ItemText
        {
            get
            {
                return Localizations.NotI18n(relativePath);
            }
        }

        public override string ModuleName
        {
            get
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Ignores both arguments and returns a fixed label; subclasses can override it to use
        /// them.
        /// </summary>
        public virtual LocalizableString GetCompareButtonText(LocalizableString mineText, LocalizableString theirsText)
        {
            return (LocalizableString)"Compare with original";
        }

        public string FilePath
        {
            get
            {
                return filePath;
            }
        }

        public string RelativePath
        {
            get
            {
                return relativePath;
            }
        }

        public override bool CanCompareFile
        {
            get
            {
                return true;
            }
        }

        public override Image UnitEtoIcon { get { return EtoIcons.RevChangesDisk; } }

        public string FileExtension {
            get {
                return fileExtension;
            }
        }

        protected FileStatusItem([NotNull] FileChange fileChange, [NotNull] string projectDir)
        {
            FileChange = fileChange;
            // A null FullPath throws here, so filePath is never null afterwards.
            this.filePath = fileChange.FullPath ?? throw new ArgumentNullException("filePath");
            relativePath = PathUtil.ToRelativePath (fileChange.FullPath, projectDir) ?? throw new ArgumentNullException("relativePath");
            // Lower-cased, so "Report.PDF" gives ".pdf"; a path with no extension gives an empty
            // string.
            fileExtension = Path.GetExtension(filePath).ToLower();
        }

        public bool Equals(FileStatusItem other)
        {
            if (ReferenceEquals(null, other))
            {
                return false;
            }
            if (ReferenceEquals(this, other))
            {
                return true;
            }
            // Two file rows match when their status and full path are equal; the relative path and
            // FileChange are not compared.
            return Equals(other.Status, Status) && Equals(other.filePath, filePath);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                // unchecked lets the multiply by 397 wrap on overflow instead of throwing; the
                // status's integer value is then XORed in, using the same fields that
                // Equals(FileStatusItem) compares.
                return (filePath.GetHashCode()*397) ^ (int) Status;
            }
        }

    }
}
