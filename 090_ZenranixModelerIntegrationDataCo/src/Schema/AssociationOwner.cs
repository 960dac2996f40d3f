namespace Zenranix.Modeler.Integration.DataContract.Schema
{
    /// <summary>
    /// Which end owns the association.
    /// </summary>
    public enum AssociationOwner
    {
        Default, // parent is owner
        Both, // both combined
    }
}
