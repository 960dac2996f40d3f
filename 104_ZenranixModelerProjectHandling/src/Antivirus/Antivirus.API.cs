/*
 * Asks an antivirus utility, asynchronously, to exclude a path, returning a Result.
 */
using Zenranix.Modeler.Utility;
using System.Threading.Tasks;

namespace Zenranix.Modeler.ProjectHandling.Antivirus
{
    public interface IAntivirusUtilRunner
    {
        Task<Result> ExcludePathAsync(string pathToExclude);
    }
}
