/*
 * Lists the application's top-level menus with fixed numeric values from zero to twelve. Every
 * member except Application carries a description attribute with its caption, and the ampersand
 * marks the access-key letter.
 */
using System.ComponentModel;
using Zenranix.Modeler.Internationalization;

namespace Zenranix.Modeler.Controls.Menus
{
    public enum TopLevelMenu
    {
        Application = 0,
        [LocalizableDescription("&File", null)]
        File = 1,
        [LocalizableDescription("&Edit", null)]
        Edit = 2,
        [LocalizableDescription("&View", null)]
        View = 3,
        /// <summary>
        /// The Project member's caption reads App, not Project.
        /// </summary>
        [LocalizableDescription("&App", null)]
        Project = 4,
        [LocalizableDescription("&Run", null)]
        Run = 5,
        [LocalizableDescription("Version &Control", null)]
        VersionControl = 6,
        [LocalizableDescription("&Language", null)]
        Language = 7,
        [LocalizableDescription("E&xtensions", null)]
        Extensions = 8,
        [LocalizableDescription("&Window", null)]
        Window = 9,
        [LocalizableDescription("&Help", null)]
        Help = 10,
        /// <summary>
        /// Dev uses the plain System.ComponentModel Description attribute instead of
        /// LocalizableDescription.
        /// </summary>
        [Description("&DEV")]
        Dev = 11,
        /// <summary>
        /// The menu of the main window's added tools (the debug windows).
        /// </summary>
        [LocalizableDescription("&Tools", null)]
        Tools = 12
    }
}
