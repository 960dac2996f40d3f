/*
 * Finds an embedded resource by path suffix, ignoring case. "Images/Logo.png" becomes
 * "images.logo.png", and the first manifest name whose lower-cased form ends with it is opened; no
 * match gives null.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using SimpleInjector;

namespace Zenranix.Modeler.Utility.Resources;

[Service]
public class ResourceManager : IResourceManager
{
    public Stream GetResourceStreamByName(string name, Assembly assembly)
    {
        var names = assembly.GetManifestResourceNames();

        var resourceName = name.Replace("/", ".").ToLower();

        // A suffix can match more than one resource name; the first in manifest order wins.
        var fileName = names.FirstOrDefault(p => p.ToLower().EndsWith(resourceName));

        return string.IsNullOrEmpty(fileName) || assembly.GetManifestResourceInfo(fileName) == null ? null : assembly.GetManifestResourceStream(fileName);
    }
}
