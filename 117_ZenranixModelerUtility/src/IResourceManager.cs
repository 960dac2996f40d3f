using System.IO;
using System.Reflection;

namespace Zenranix.Modeler.Utility
{
    /// <summary>
    /// Resolves embedded resources by their full manifest name.
    /// </summary>
    public interface IResourceManager
    {
        /// <summary>
        /// This method is used to create Streams to Embedded Resources in a Assembly. Create a Stream
        ///  with the name space including the foldername.
        /// </summary>
        /// <param name="name">This has the following formatter: NameSpace.FolderName.FileWithExtension<br/>
        /// Example: Zenranix.Modeler.Resources.SpellingData.xml </param>
        /// <param name="assembly">Which assembly contains this Embedded Resource.</param>
        /// <returns>A Stream or null</returns>
        Stream GetResourceStreamByName(string name, Assembly assembly);
    }
}
