/*
 * Decides whether a path inside a project directory is left out of version control. The outer
 * overloads reduce a project or an absolute path to a path relative to the project directory. The
 * core overload splits that path into lower-cased segments and matches them against fixed patterns
 * and against top-level names from GetIgnoredDirectories and GetIgnoredFiles.
 */
using System;
using System.IO;
using System.Linq;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.VersionControl
{
    public static class RevIgnoreUtil
    {
        public static bool IsIgnoreFile(IProject project, string filePath)
        {
            return IsIgnoreFile(project.Name, project.ProjectDir, filePath);
        }

        public static bool IsIgnoreFile(string projectName, string projectDir, string filePath)
        {
            // A path that cannot be made relative becomes an empty string instead of null, so the
            // Split in the next overload does not throw.
            string fileRelativePath = PathUtil.ToRelativePath(filePath, projectDir) ?? "";

            return IsIgnoreFile(projectName, fileRelativePath);
        }

        public static bool IsIgnoreFile(string projectName, string relativePath)
        {
            // Both separator characters are split on and each segment is lower-cased. For example,
            // "JavaSource/MyModule/Proxies" becomes javasource, mymodule, proxies and matches the
            // first rule.
            string[] subpaths = relativePath.Split(new[] { Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar }).Select(p => p.ToLowerInvariant()).ToArray();

            if (subpaths.Length == 3 && subpaths[0] == "javasource" && subpaths[2] == "proxies")
                return true;

            if (subpaths.Length == 2 && subpaths[0] == "javasource" && subpaths[1] == "system")
                return true;

            if (subpaths.Length >= 2 && subpaths[0] == "nativemobile" && subpaths[1] == "builds")
                return true;

            if (subpaths.Length == 2 && subpaths[0] == "vendorlib" && subpaths[1] == "temp")
                return true;

            var ignoredTopLevels = GetIgnoredDirectories().Concat(GetIgnoredFiles(projectName));
            // Only a one-segment path is compared, so a name such as deployment is ignored at the
            // project root but not deeper down.
            if (subpaths.Length == 1 && ignoredTopLevels.Contains(subpaths[0]))
                return true;

            
            // Any path whose last segment is node_modules is ignored, at any depth, unless its
            // first segment is javascriptsource.
            if (subpaths.Length != 0
                && subpaths.Last() == "node_modules" 
                && subpaths[0] != "javascriptsource")
                return true;


            if (subpaths.Length == 2 && subpaths[0] == "modules" && subpaths[1] == "javasource")
                return true;

            return false;
        }

        public static string[] GetIgnoredDirectories()
        {
            return new[] 
            {
                "deployment",
                "packages",
                "releases",
                ".zenranix-cache"
            };
        }

        public static string[] GetIgnoredFiles(string projectName)
        {
            return new[]
            {
                ".classpath",
                ".project",
                projectName.ToLowerInvariant() + ".mpr.bak",
                projectName.ToLowerInvariant() + ".mpr.lock",
                "modeler-merge-marker",
                "project-settings.user.json"
            };
        }
        
        
    }
}
