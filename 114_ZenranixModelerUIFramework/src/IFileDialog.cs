using System;
using System.Collections.ObjectModel;
using Eto.Forms;

namespace Zenranix.Modeler.UIFramework
{
    /// <summary>
    /// This wraps the Eto SaveFileDialog / OpenFileDialog.
    /// Just wraps what we currently necessary.
    /// Add additional methods if needed, but leave the spec simple.
    /// </summary>
    internal interface IFileDialog
    {
        /// <summary>
        /// Name of the file chosen or proposed in the dialog.
        /// </summary>
        string FileName { get; set; }

        /// <summary>
        /// Directory the dialog opens in, held as a Uri rather than a path string.
        /// </summary>
        Uri Directory { get; set; }

        /// <summary>
        /// Only a getter is exposed, so filters are added to this collection rather than by
        /// replacing it.
        /// </summary>
        Collection<FileFilter> Filters { get; }
    }
}
