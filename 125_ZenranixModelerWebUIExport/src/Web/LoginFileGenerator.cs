using System.IO;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.WebUI.Deployment;

namespace Zenranix.Modeler.WebUI.Export.Web
{
    /// <summary>
    /// Writes the login file (login.html) of the modern web client into the web deployment
    /// directory. The modern client signs in on its own pages, so the file sends the browser on to
    /// the app's start page with the same query. A login.html the theme put there stays.
    /// </summary>
    internal class LoginFileGenerator
    {
        public const string LOGIN_FILE_NAME = "login.html";

        private readonly IProject project;

        public LoginFileGenerator(IProject project)
        {
            this.project = project;
        }

        public void GenerateLoginFile()
        {
            var directory = WebUILocations.GetDeploymentDirectory(project);
            var path = Path.Combine(directory, LOGIN_FILE_NAME);
            if (File.Exists(path))
                return;

            Directory.CreateDirectory(directory);
            File.WriteAllText(path,
                "<!DOCTYPE html>\n<html>\n<head>\n<meta charset=\"utf-8\">\n" +
                "<script>window.location.replace(\"index.html\" + window.location.search);</script>\n" +
                "</head>\n<body></body>\n</html>\n");
        }
    }
}
