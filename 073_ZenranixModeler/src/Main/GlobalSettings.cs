using System;

namespace Zenranix.Modeler.Main
{
	/// <summary>
	/// Settings of this installation that hold for every Studio Pro version, unlike ModelerSettings,
	/// which are kept per version.
	/// </summary>
	public class GlobalSettings
	{
		/// <summary>
		/// Identifies this installation; chosen once, when the settings are first made.
		/// </summary>
		public Guid ProductId { get; set; } = Guid.NewGuid();

		/// <summary>
		/// The feedback survey is not offered before this moment.
		/// </summary>
		public DateTime FeedbackSurveySchedule { get; set; }

		public bool FeedbackSurveyPictograms { get; set; }
	}
}
