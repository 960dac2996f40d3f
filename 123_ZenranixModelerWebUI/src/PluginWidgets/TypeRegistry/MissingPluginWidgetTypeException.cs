using System;

namespace Zenranix.Modeler.WebUI.PluginWidgets.TypeRegistry
{
    /// <summary>
    /// Thrown when information for scaffolding a plugin widget is unavailable because no widget information was found
    /// </summary>
    internal class MissingPluginWidgetTypeException : Exception
    {
    }
}
