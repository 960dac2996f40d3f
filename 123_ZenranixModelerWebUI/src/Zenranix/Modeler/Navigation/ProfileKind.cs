/*
 * Lists the navigation profile kinds. Description attributes give the display names, Responsive
 * has none, and NativePhone is marked obsolete.
 */
using System;
using System.ComponentModel;

namespace Zenranix.Modeler.Navigation
{
	public enum ProfileKind
	{
		Responsive,
		[Description("Hybrid tablet app online")]
		HybridTablet,
		[Description("Hybrid tablet app offline")]
		HybridTabletOffline,
		[Description("Hybrid phone app online")]
		HybridPhone,
		[Description("Hybrid phone app offline")]
		HybridPhoneOffline,
		[Description("Tablet browser")]
		Tablet,
		[Description("Phone browser")]
		Phone,
        [Obsolete]
		NativePhone
	}
}
