namespace Zenranix.Modeler.Governance.Java.UserLib
{
    /// <summary>
    /// Implementations of this class represent dependencies
    /// as derived from files in the userlib directory of a project.
    /// </summary>
    public abstract class UserLibDependency
    {
        /// <summary>
        /// Subtypes are matched by type in the scanner; a new subtype without a case there makes
        /// the scan throw.
        /// </summary>
        protected UserLibDependency()
        {

        }
    }
}
