/*
 * Writes every image from the project's image collections as a file into the deployment's web/img
 * folder, creating that folder first if needed.
 */
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Images;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.WebUI.Deployment;
using System.IO;
using System.Linq;

namespace Zenranix.Modeler.WebUI.Deployment
{
  class ImageGenerator
  {
    /// <summary>
    /// Subfolders under web that receive the images, appended in order to build the output path.
    /// </summary>
    public static readonly string[] ImageDirs = { "img" };

    private readonly IProject project;

    public ImageGenerator(IProject project)
    {
      this.project = project;
    }

    public void GenerateImages()
    {
      var outputDir = Path.Combine(new[] { project.DeploymentDir, "web" }.Concat(ImageDirs).ToArray());

      Directory.CreateDirectory(outputDir);

      foreach (var image in project.GetDocuments<MxImageCollection>(true, false).SelectMany(c => c.Images))
      {
        var moduleName = image.GetModule().Name;
        // Files are named module$image.format, so module Main, image Logo and format png give
        // Main$Logo.png; a second image with the same resulting name overwrites the file.
        var imageFileName = $"{moduleName}${image.Name}.{image.GetFormat()}";

        File.WriteAllBytes(Path.Combine(outputDir, imageFileName), image.ImageData);
      }
    }
  }
}
