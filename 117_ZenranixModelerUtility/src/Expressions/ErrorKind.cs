namespace Zenranix.Modeler.Utility.Expressions {

    /// <summary>
    /// Error and Deprecation differ in whether the expression can still be used at runtime, so do
    /// not treat a Deprecation as a blocking error.
    /// </summary>
    public enum ErrorKind {
        
        /// <summary>
        /// semantically or syntactically erroneous expression, this expression cannot be used in runtime
        /// </summary>
        Error,
        
        /// <summary>
        /// this expression still works, but should be changed to the new alternative, this expression can be used in runtime
        /// </summary>
        Deprecation
    }
    
}
