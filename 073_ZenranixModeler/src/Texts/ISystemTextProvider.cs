using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Texts
{
    /// <summary>
    /// Provides a list of strings that are localized texts but we don't know where they are used.
    /// To have them correctly extracted you must add them to all global translations that should
    /// always also contain these texts.
    /// </summary>
    [RegisterAll]
    public interface ISystemTextProvider
    {
        /// <summary>
        /// This method will be called to check if new system texts have to be added to a project.
        /// This might be within the current thread without any progress indication, so called methods have to be as fast as possible.
        /// </summary>
        void RegisterTexts(System.Action<string, SystemTextInfo> addText);
    }
}
