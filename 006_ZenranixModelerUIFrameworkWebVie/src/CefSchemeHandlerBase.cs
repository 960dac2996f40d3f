/*
 * Base for custom scheme handlers that serve resources embedded in the concrete handler's
 * assembly. It reads them either through an injected resource manager or by matching manifest
 * resource names directly.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;

namespace Zenranix.Modeler.UIFramework.WebView
{
    public abstract class CefSchemeHandlerBase : ICefSchemeHandler
    {
        public abstract string SchemeName { get; }

        /// <summary>
        /// Null when the parameterless constructor is used, which makes GetResourceByName look up
        /// manifest resources itself.
        /// </summary>
        private readonly Utility.IResourceManager resourceManager;

        protected CefSchemeHandlerBase()
        {
        }

        /// <summary>
        /// Handlers given the resource manager read their embedded resources through it.
        /// </summary>
        protected CefSchemeHandlerBase(Utility.IResourceManager resourceManager)
        {
            this.resourceManager = resourceManager;
        }

        public Stream GetResourceByName(string name)
        {
            // GetType() returns the derived class, so resources come from the subclass's assembly
            // rather than this one.
            var assembly = GetType().Assembly;

            if (resourceManager != null)
                return resourceManager.GetResourceStreamByName(name, assembly);

            var embeddedResources = assembly.GetManifestResourceNames();

            // Paths map to dotted resource names without regard to case. For example,
            // "content/index.html" becomes "content.index.html", which matches
            // "App.Content.Index.html"; the first name whose lowered form ends with it is taken.
            // Null is returned when nothing matches.
            var resourceName = name.Replace("/", ".").ToLower();
            var matchingResourceName = embeddedResources.FirstOrDefault(p => p.ToLower().EndsWith(resourceName));

            if (string.IsNullOrEmpty(matchingResourceName)
                || (assembly.GetManifestResourceInfo(matchingResourceName) == null))
                return null;

            var stream = assembly.GetManifestResourceStream(matchingResourceName);
            return stream;
        }
    }
}
