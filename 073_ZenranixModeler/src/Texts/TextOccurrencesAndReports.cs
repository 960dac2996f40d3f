/*
 * Declares a dialog for language operations, registered providers that report system texts through
 * a callback taking a string and a SystemTextInfo, and a source of text containers for a project.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Texts
{
    public interface ILanguageOperationsDialog
    {
        void ShowDialog();
    }

    [RegisterAll]
    public interface ISystemTextProvider
    {
        void RegisterTexts(System.Action<string, SystemTextInfo> addText);
    }

    public interface ITextContainerProvider
    {
        IEnumerable<TextContainerInfo> GetTextContainers(IProject project);
    }
}
