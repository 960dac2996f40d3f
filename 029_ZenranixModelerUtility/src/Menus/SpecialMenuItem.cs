namespace Zenranix.Modeler.Utility.Menus
{
    /// <summary>
    /// Special menu items. Set to manage the special menu items visibility or to
    /// get the UID of the special items to enable/disable them.
    /// </summary>
    public enum SpecialMenuItem
    {
        /// <summary>
        /// The enum values serve as keys for changing the visibility or enabled state of these
        /// items.
        /// </summary>
        Quit,
        /// <summary>
        /// Listed beside Quit so both can be handled apart from normal menu entries.
        /// </summary>
        About,
    }
}
