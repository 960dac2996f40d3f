/*
 * Declares a versioned package file that holds its contents as a string-keyed dictionary and can
 * be loaded from or saved to a path.
 */
using System.Collections.Generic;

namespace Zenranix.Modeler.Integration {
    public interface IMsdFile {
        int Version { get; }
        Dictionary<string, string> FileContents { get; set; }
        bool Load(string packageFilePath);
        void Save(string packageFilePath);
    }
}
