/*
 * Possible outcomes of a theme conversion, from done to atlas not found.
 */
namespace Zenranix.Modeler.Settings
{
    public enum ThemeConversionStatusEnum
    {
        Done,
        ConvertedChangesInVariables,
        ConvertedChangesInCustom,
        ChangesInAtlas,
        AtlasNotFound
    }
}
