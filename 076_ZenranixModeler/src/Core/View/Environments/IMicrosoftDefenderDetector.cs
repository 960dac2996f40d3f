namespace Zenranix.Modeler.Core.View.Environments
{
    /// <summary>
    /// A method rather than a property, so each call may query the system again.
    /// </summary>
    public interface IMicrosoftDefenderDetector
    {
        /// <summary>
        /// Determines if Windows Defender has a realtime protection monitor active.
        /// </summary>
        bool IsMicrosoftDefenderActive();
    }
}
