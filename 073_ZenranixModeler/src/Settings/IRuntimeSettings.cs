/*
 * Settings part for runtime behavior. It sets the microflows for startup, shutdown and health
 * checks, the week start, and the default and scheduled event time zones. It also covers password
 * hashing with a BCrypt cost, rounding, multiple sessions, optimistic locking, the background task
 * context, foreign keys, the Java version, OQL version 2 and the SSL certificate algorithm.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Microflows;

namespace Zenranix.Modeler.Settings
{
    public interface IRuntimeSettings : IProjectSettingsPart
    {
        MicroflowIdentifier AfterStartupMicroflowId { get; set; }
        MicroflowIdentifier BeforeShutdownMicroflowId { get; set; }
        MicroflowIdentifier HealthCheckMicroflowId { get; set; }
        FirstDayOfWeekEnum FirstDayOfWeek { get; set; }
        string DefaultTimeZoneCode { get; set; }
        string ScheduledEventTimeZoneCode { get; set; }
        HashAlgorithmType HashAlgorithm { get; set; }
        int BcryptCost { get; set; }
        RoundingMode RoundingMode { get; set; }
        bool AllowUserMultipleSessions { get; set; }
        bool EnableDataStorageOptimisticLocking { get; set; }
        bool UseSystemContextForBackgroundTasks { get; set; }
        bool UseDatabaseForeignKeyConstraints { get; set; }
        JavaVersion JavaVersion { get; set; }
        bool UseOQLVersion2 { get; set; }
        SslCertificateAlgorithm SslCertificateAlgorithm { get; set; }
    }
}
