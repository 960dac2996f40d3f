/*
 * Unzips a file into a directory, with an optional path-mapping function, and gzips a file to
 * another file.
 */
using System;

namespace Zenranix.Modeler.WebUI.Util
{
    public interface IArchiveManager
    {
        void Unzip(string sourceFile, string destinationDir, Func<string, string> pathMap = null);
        void Gzip(string sourceFile, string destinationFile);
    }
}
