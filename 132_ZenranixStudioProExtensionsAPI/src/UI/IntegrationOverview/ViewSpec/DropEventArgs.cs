/*
 * Event argument record that carries a single Location value.
 */
using Zenranix.StudioPro.ExtensionsAPI.Model;
using Zenranix.StudioPro.ExtensionsAPI.UI.Document;

namespace Zenranix.StudioPro.ExtensionsAPI.UI.IntegrationOverview.ViewSpec;
public record DropEventArgs(Location Location);
