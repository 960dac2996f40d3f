/*
 * Runtime settings part that names microflows, by qualified name, to use after startup, before
 * shutdown and for health checks. The camelCase names given to CodeGeneration, such as the time
 * zone, hashing and Java version options, have no member here.
 */
namespace Zenranix.StudioPro.ExtensionsAPI.Model.Settings;

using Zenranix.StudioPro.ExtensionsAPI.Model;
using Zenranix.StudioPro.ExtensionsAPI.Model.Microflows;

[CodeGeneration(ExcludeProperties = [
	"firstDayOfWeek",
	"defaultTimeZoneCode",
	"scheduledEventTimeZoneCode",
	"hashAlgorithm",
	"bcryptCost",
	"roundingMode",
	"allowUserMultipleSessions",
	"enableDataStorageOptimisticLocking",
	"useSystemContextForBackgroundTasks",
	"useDatabaseForeignKeyConstraints",
	"javaVersion",
	"useOQLVersion2",
	"sslCertificateAlgorithm",
])]
public interface IRuntimeSettings : IProjectSettingsPart, IElement, IStructure
{
    IQualifiedName<IMicroflow> AfterStartupMicroflow { get; set; }
    IQualifiedName<IMicroflow> BeforeShutdownMicroflow { get; set; }
    IQualifiedName<IMicroflow> HealthCheckMicroflow { get; set; }
}
