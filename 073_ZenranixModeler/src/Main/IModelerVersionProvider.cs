/*
 * Declares version queries for the modeler: several version texts, a user agent string, and
 * numeric and build versions. It also checks a project version string, through CheckProjectVersion
 * returning a Result and IsTooNew returning a bool. GetDisplayVersion and IsDevelopmentVersion
 * each have an overload that takes a version string.
 */
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Gui;
using System;
using System.ComponentModel.Composition;
using Zenranix.Modeler.Texts;
using Zenranix.Modeler.UserCulture;
using Zenranix.Modeler.Interfaces.Configuration;
using Zenranix.Modeler.ExceptionHandling;

namespace Zenranix.Modeler.Main
{
    public interface IModelerVersionProvider
    {
        string GetVersionText();
        string GetModelerUserAgent();
        string GetRealVersionText();

        string GetDisplayVersion();
        string GetDisplayVersion(string versionString);

        string GetDisplayVersionWithBuildNumber();

        Version GetNumericVersion();
        Result CheckProjectVersion(string projectVersion);
        bool IsTooNew(string projectVersion);
        Version GetBuildVersion();

        bool IsDevelopmentVersion();
        bool IsDevelopmentVersion(string version);
    }
}
