/*
 * Extracts chosen files from a zip to a destination. An overload maps each path through
 * getUpdatedFilePath under a base directory, and ExtractProjectFile extracts a single project file
 * and returns a Result.
 */
using System;
using System.Collections.Generic;
using Ionic.Zip;
using Zenranix.Modeler.Operations;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Packages
{
    public interface IPackageExtractor
    {
        void Extract(ZipFile zipFile, IEnumerable<string> files, string destinationPath);
        void Extract(ZipFile zipFile, IEnumerable<string> files, string baseDirectory, Func<string, string> getUpdatedFilePath);
        Result ExtractProjectFile(ZipFile zipFile, string filePath, string destinationFilePath);
    }
}
