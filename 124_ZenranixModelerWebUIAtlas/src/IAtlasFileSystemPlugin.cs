/*
 * A file-system plugin that also raises a Synchronizing event.
 */
using System;
using Zenranix.Modeler.Main.FileSystems;

namespace Zenranix.Modeler.WebUI.Atlas
{
    public interface IAtlasFileSystemPlugin : IFileSystemPlugin
    {
        public event Action Synchronizing;
    }
}
