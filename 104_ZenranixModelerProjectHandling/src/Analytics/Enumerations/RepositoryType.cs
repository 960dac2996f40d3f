/*
 * Repository kinds for analytics, with None as the default value.
 */
namespace Zenranix.Modeler.ProjectHandling.Analytics.Enumerations
{
    internal enum RepositoryType
    {
        None,
        Git,
        SVN
    }
}
