namespace Zenranix.Modeler.Utility
{
    /// <summary>
    /// The readable type name of a model element in the call form the model classes use,
    /// element.Type(toLower), e.g. "Microflow" or "microflow"; see <see cref="Description.Type"/>.
    /// </summary>
    public static class DescriptionExtensions
    {
        public static string Type(this object obj, bool toLower = false)
        {
            return Description.Type(obj, toLower);
        }
    }
}
