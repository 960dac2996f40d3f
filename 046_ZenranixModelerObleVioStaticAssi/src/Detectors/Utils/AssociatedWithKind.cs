namespace Zenranix.Modeler.ObleVio.StaticAssist.StaticCodeAnalysis.Detectors.Utils
{
    /// <summary>
    /// The generalization rule means an entity that specializes SYSTEM:Session or SYSTEM:User falls
    /// into those first two kinds rather than Other.
    /// </summary>
    enum AssociatedWithKind
    {
        /// <summary>
        /// Refers to SYSTEM:Session, or a generalization of it.
        /// </summary>
        SystemSession,

        /// <summary>
        /// Refers to SYSTEM:User, or a generalization of it.
        /// </summary>
        SystemUser,

        /// <summary>
        /// Refers to any other reference.
        /// </summary>
        Other
    }
}
