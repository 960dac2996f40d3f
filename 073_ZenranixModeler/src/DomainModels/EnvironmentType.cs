namespace Zenranix.Modeler.DomainModels
{
    using System.ComponentModel;

    using Zenranix.Modeler.TypeSystem;

    using Zenranix.Modeler.Image.Icons;

    /// <summary>
    /// The catagories of environments
    /// </summary>
    public enum EnvironmentType
    {
        /// <summary>
        /// Standard live environment.
        /// </summary>
        Production = 0,

        /// <summary>
        /// Sandbox environments are used as substitute for a production environment, to test things in
        /// </summary>
        Sandbox = 1,

        /// <summary>
        /// Any other kind of environment ( acceptance, test, etc...)
        /// </summary>
        [Description("Non-Production")]
        NonProduction = 2,

        /// <summary>
        /// Unknown environment ( used in second screen to indicate that we don't know the tag )
        /// </summary>
        Unknown = 3,
    }
}
