namespace Zenranix.Modeler.Theming
{
    /// <summary>
    /// Named priorities for <see cref="StylesInitializerAttribute"/>: Lowest runs after all others
    /// (the attribute's default).
    /// </summary>
    public static class StylesInitializerOrder
    {
        public const int Lowest = int.MaxValue;
    }
}
