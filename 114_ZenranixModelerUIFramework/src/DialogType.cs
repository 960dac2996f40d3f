using Zenranix.Modeler.Internationalization;

namespace Zenranix.Modeler.UIFramework
{
    /// <summary>
    /// Each member carries a localizable string with the context "Dialog title".
    /// </summary>
    public enum DialogType
    {
        [LocalizableDescription("Information", "Dialog title")]
        Information,

        [LocalizableDescription("Warning", "Dialog title")]
        Warning,

        [LocalizableDescription("Error", "Dialog title")]
        Error,

        [LocalizableDescription("Question", "Dialog title")]
        Question,
    }

    public enum FontSize
    {
        Body,
        Heading,
        Title,

        /// <summary>One step larger than the body text: the same as Heading.</summary>
        Larger = Heading,

        /// <summary>A large label text: the same as Heading.</summary>
        Large = Heading
    }
}
