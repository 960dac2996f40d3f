namespace Zenranix.Modeler.UIFramework.PropertyGrid
{
    /// <summary>
    /// Supplies properties to a grid and hooks around committing their values.
    /// </summary>
    public interface IPropertiesObject
    {
        /// <summary>
        /// Called to add this object's properties to the given collection.
        /// </summary>
        void CollectProperties(PropertyCollection properties);

        /// <summary>
        /// Called immediately before the value is committed.
        /// </summary>
        bool BeforeCommit();

        /// <summary>
        /// Called immediately after the value is committed.
        /// </summary>
        void AfterCommit();
    }
}
