/*
 * Association multiplicities: one-to-one, one-to-many and many-to-many.
 */
namespace Zenranix.Modeler.ObleVio.MarsService.Model
{
    public enum MultiplicityType
    {
        OneToOne,
        OneToMany,
        ManyToMany
    }
}
