namespace Zenranix.Modeler.VersionControl.Svn
{
    /// <summary>
    /// Svn authentication ui.
    /// </summary>
    internal interface ISvnAuthenticationUI
    {
        /// <summary>
        /// Shows the svn credentials form.
        /// </summary>
        /// <param name="userName">User name.</param>
        /// <returns>Svn credentials.</returns>
        SvnCredentials ShowSvnCredentialsForm(string userName);
    }
}
