/*
 * Bundles one loaded set of design properties with its relative path, platform and two modules.
 */
using Zenranix.Modeler.Core;
using Zenranix.ModelSDK.Client;
using System.Collections.Generic;

namespace Zenranix.Modeler.WebUI.Atlas.DesignProperties
{
    /// <summary>
    /// Record equality compares the dictionary by reference, not by its entries or arrays.
    /// </summary>
    internal record LoadedDesignProperty(string RelativePath, SupportedPlatform SupportedPlatform, Dictionary<string, DesignPropertyJson[]> DesignProperties, IModule Module, IModule ExcludedBy);
}
