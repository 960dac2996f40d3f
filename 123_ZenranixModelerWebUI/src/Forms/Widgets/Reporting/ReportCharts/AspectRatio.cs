/*
 * Seven chart aspect ratios, ordered from widest to tallest; each Description attribute holds the
 * ratio text, such as 16:9.
 */
using System.ComponentModel;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.Reporting.ReportCharts
{
	public enum AspectRatio
	{
		[Description("16:9")]
		SixteenToNine,
		[Description("3:2")]
		ThreeToTwo,
		[Description("4:3")]
		FourToThree,
		[Description("1:1")]
		OneToOne,
		[Description("3:4")]
		ThreeToFour,
		[Description("2:3")]
		TwoToThree,
		[Description("9:16")]
		NineToSixteen,
	}
}
