namespace Zenranix.Modeler.Core.View.Texts.Maia
{
    /// <summary>
    /// Validates whether current app can generate maia translations
    /// </summary>
    public interface IMaiaTranslationsValidator
    {
        /// <summary>
        /// Checks whether maia text generation over existing app could be performed.
        /// </summary>
        /// <returns>True or false</returns>
        bool CanGenerateTranslations();
    }
}
