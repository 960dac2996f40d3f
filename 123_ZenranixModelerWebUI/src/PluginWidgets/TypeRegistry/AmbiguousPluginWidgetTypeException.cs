using System;
using System.Collections.Generic;

namespace Zenranix.Modeler.WebUI.PluginWidgets.TypeRegistry
{
    /// <summary>
    /// Thrown when information for scaffolding a plugin widget is unavailable because the same widget is included multiple times with different versions in a document
    /// </summary>
    internal class AmbiguousPluginWidgetTypeException : Exception
    {
        /// <summary>
        /// The versions found for the widget whose type cannot be picked.
        /// </summary>
        public IEnumerable<string> AvailableVersions { get; }

        public AmbiguousPluginWidgetTypeException(IEnumerable<string> availableVersions)
        {
            AvailableVersions = availableVersions;
        }
    }
}
