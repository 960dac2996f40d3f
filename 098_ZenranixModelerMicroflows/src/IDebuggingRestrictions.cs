namespace Zenranix.Modeler.Microflows
{
    /// <summary>
    /// Decides whether the debugger may step into an object.
    /// </summary>
    public interface IDebuggingRestrictions
    {
        /// <summary>
        /// Checks if stepping was possible into microflowObject
        /// </summary>
        /// <param name="microflowObject">The microflow <see cref="IMicroflowObject">object</see></param>
        /// <returns>Returns true if able to step into <paramref name="microflowObject">microflowObject</paramref>,
        /// false otherwise</returns>
        bool AllowStepInto(IMicroflowObject microflowObject);
    }
}
