/*
 * Moves legacy accessibility settings onto the native property for widgets that implement
 * INativeAccessible and sit inside a native document, then clears the legacy value.
 */
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Projects.Conversions;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.WebUI.Forms.Common;
using Zenranix.Modeler.WebUI.Forms.Widgets;
using MoreLinq;
using System.Linq;

namespace Zenranix.Modeler.WebUI.Conversions;

public class NativeAccessibilitySettingsConversion : OneTimeConversionBase
{
	public override string Name => "NativeAccessibilitySettingsConversion";

	public override void Convert(IProject project)
	{
		project.GetAllStorageObjects<ConditionallyVisibleWidget>()
			.Where(widget => widget is INativeAccessible && widget.InsideNativeDocument())
			.ForEach(widget =>
			{
				var nativeWidget = (INativeAccessible)widget;
				// Settings carry over only when OldAccessible is true; otherwise the native
				// settings are left as they are, but the legacy value is still cleared.
				if (widget.OldAccessibilitySettings is { OldAccessible: true })
					nativeWidget.NativeAccessibilitySettings = widget.OldAccessibilitySettings;
				widget.OldAccessibilitySettings = null;
			});
	}
}
