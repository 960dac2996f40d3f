/*
 * Collects the commands offered for a context: weighted categories, plain, basic and toggle
 * actions, show actions for identifiers, nested menus and tasks. Because of the alias, Image in
 * this file means the Eto image type, not the System.Drawing one.
 */
using System;
using System.Drawing;
using Eto.Forms;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility;
using Image = Eto.Drawing.Image;
#nullable enable

namespace Zenranix.Modeler.Common.Tasks
{
    /// <summary>
    /// Registry for categories, actions, menus and tasks.
    /// </summary>
    public interface ITaskRegistry
    {
        /// <summary>
        /// Takes a nullable name and a sort weight, and returns a category name that may be null.
        /// </summary>
        string? RegisterCategory(string? name, float weight);

        /// <summary>
        /// Takes the action wrapped in a Result instead of a separate isEnabled argument.
        /// </summary>
        void RegisterAction(LocalizableString name, Result<Action> actionResult, string? categoryName = "", Image? image = default(Image?), Keys shortcutKeys = Keys.None);

        void RegisterAction(LocalizableString name, Action action, string? categoryName = "", Result? isEnabled = default(Result?), Image? image = default(Image?), Keys shortcutKeys = Keys.None);

        void RegisterBasicAction(LocalizableString name, Action action, string? categoryName = "", Result? isEnabled = default(Result?));

        void RegisterToggleAction(LocalizableString name, Action action, bool checkMark, string? categoryName = "", Result? isEnabled = default(Result?), Image? image = default(Image?), Keys shortcutKeys = Keys.None);

        void RegisterShowAction<T>(IHasContext context, Identifier<T> identifier, string? categoryName) where T : class, IIdentifiable;

        /// <summary>
        /// Returns a TaskRegistry for the new menu instead of nothing.
        /// </summary>
        TaskRegistry RegisterMenu(string? categoryName, LocalizableString name, Image? image = default(Image?));

        void RegisterTask(string? category, Task task);
    }
}
