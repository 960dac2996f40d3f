/*
 * Exception type that carries only a message string for visualization failures.
 */
using System;

namespace Zenranix.StudioPro.ExtensionsAPI.UI.IntegrationOverview;

public class VisualizationException : Exception
{
    public VisualizationException(string message) : base(message)
    { }
}
