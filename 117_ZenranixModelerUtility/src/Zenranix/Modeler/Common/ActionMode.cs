namespace Zenranix.Modeler.Common {

    /// <summary>
    /// ActionMode is a designation of action which should be peformed / carried out / changed
    /// </summary>
    public enum ActionMode
    {
        /// <summary>
        /// Perform action (Do) only when check returns true (this represents a general action) 
        /// </summary>
        CheckAndDo,
        
        /// <summary>
        /// Only check and return result (this represents a check acction result)
        /// </summary>
        Check,
        
        /// <summary>
        /// Only perform action (this represents a do action, when we know by other means that it could be done properly)
        /// </summary>
        Do,

        // the names other callers give: a general action (checked, then done) and a forced one
        Normal = CheckAndDo,
        Forced = Do
    }
}
