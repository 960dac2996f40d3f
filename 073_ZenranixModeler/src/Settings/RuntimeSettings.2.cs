/*
 * Enums and the IRuntimeSettings part for runtime behavior: microflows to run after startup,
 * before shutdown and for health checks; the first day of the week; password hashing; decimal
 * rounding; multiple sessions per user; default and scheduled-event time zones; and optimistic
 * locking.
 */
using System;
using System.ComponentModel;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Properties;
using Zenranix.Modeler.Sharing.Export;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Thumbnails;
using Zenranix.Modeler.Projects;

namespace Zenranix.Modeler.Settings
{
    /// <summary>
    /// Default is set to 0 explicitly, and the days follow implicitly, Sunday = 1 through Saturday
    /// = 7, so a zero-initialized value means the locale-based default.
    /// </summary>
    public enum FirstDayOfWeekEnum
    {
        [Description("Default (based on locale)")]
        Default = 0,
        Sunday,
        Monday,
        Tuesday,
        Wednesday,
        Thursday,
        Friday,
        Saturday
    }

    /// <summary>
    /// The values are implicit, 0 to 3, so default(HashAlgorithmType) is BCrypt.
    /// </summary>
    public enum HashAlgorithmType
    {
        [Description("BCrypt (recommended)")]
        BCrypt,
        [Description("SSHA256")]
        SSHA256,
        [Description("SHA256 (not recommended)")]
        SHA256,
        [Description("MD5 (not recommended)")]
        MD5
    }

	/// <summary>
	/// As the descriptions say, HalfUp rounds 2.5 to 3 and -2.5 to -3, while HalfEven rounds 2.5 to
	/// 2 and 3.5 to 4.
	/// </summary>
	public enum RoundingMode
	{
		[Description("Half away from zero")]
		HalfUp,
		[Description("Half to the nearest even number")]
		HalfEven
	}

    public enum DefaultDateFormatType
    {
        Date,
        Time,
        DateTime
    }

	public interface IRuntimeSettings : IProjectSettingsPart
    {
        #region Properties
        /// <summary>
        /// The microflow hooks are stored as MicroflowIdentifier values, not as microflow objects.
        /// </summary>
        MicroflowIdentifier AfterStartupMicroflowId { get; set; }
        MicroflowIdentifier BeforeShutdownMicroflowId { get; set; }
        MicroflowIdentifier HealthCheckMicroflowId { get; set; }
        FirstDayOfWeekEnum FirstDayOfWeek { get; set; }
        HashAlgorithmType HashAlgorithm { get; set; }
		RoundingMode RoundingMode { get; set; }
		bool AllowUserMultipleSessions { get; set; }
		/// <summary>
		/// Both time zones are string codes, unlike the UTC/Server choice in TimeZoneEnum.
		/// </summary>
		string DefaultTimeZoneCode { get; set; }
		string ScheduledEventTimeZoneCode { get; set; }
        bool EnableDataStorageOptimisticLocking { get; set; }
		#endregion
    }
}
