/*
 * Loads the time zone list once from an embedded JSON resource when the class is first used, and
 * keeps it sorted by raw offset, then by description. Two built-in entries, an empty-code "(none)"
 * zone and "Etc/UTC", exist only in the lookup dictionary and are put in front by AllWithNone or
 * AllWithUTC. Get and IsDefined work on the dictionary, so they also see both built-in entries.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Zenranix.Modeler.Utility;
using Newtonsoft.Json;

namespace Zenranix.Modeler.Settings
{
    public static class TimeZones
    {
        public const string NONE_CODE = "";
        public const string UTC_CODE = "Etc/UTC";
        
        private const string TIMEZONE_DEFINITIONS_RESOURCE = "Zenranix.Modeler.Resources.TimeZones.json";
        
        private static readonly List<MxTimeZone> timeZones = new List<MxTimeZone>();
        private static readonly IDictionary<string, MxTimeZone> timeZonesDictionary = new Dictionary<string, MxTimeZone>();

        /// <summary>
        /// The field initializers run before this constructor, so Init fills an existing list, and
        /// the sorted copy then replaces it.
        /// </summary>
        static TimeZones()
        {
            Init();
            timeZones = timeZones.OrderBy(t => t.RawOffset).ThenBy(t => t.Description).ToList();
        }

        /// <summary>
        /// Each property yields its built-in entry once, followed by the sorted loaded zones.
        /// </summary>
        public static IEnumerable<MxTimeZone> AllWithNone => timeZonesDictionary[NONE_CODE].Singleton().Concat(timeZones);
        public static IEnumerable<MxTimeZone> AllWithUTC => timeZonesDictionary[UTC_CODE].Singleton().Concat(timeZones);

        private static void Init()
        {
            // Dictionary.Add throws on a repeated key, so a resource entry whose code repeats
            // another code, or equals "" or "Etc/UTC", makes the type initializer fail.
            timeZonesDictionary.Add(NONE_CODE, new MxTimeZone(rawOffset: 0, code: NONE_CODE, description: "(none)"));
            timeZonesDictionary.Add(UTC_CODE, new MxTimeZone(rawOffset: 0, code: UTC_CODE, description: "UTC"));

            using (var resourceStream = Assembly.GetExecutingAssembly().GetManifestResourceStream(TIMEZONE_DEFINITIONS_RESOURCE))
            using (var streamReader = new StreamReader(resourceStream))
            {
                JsonConvert.DeserializeObject<List<MxTimeZone>>(streamReader.ReadToEnd()).ForEach(tz =>
                {
                    timeZones.Add(tz);
                    timeZonesDictionary.Add(tz.Code, tz);
                });
            }
        }

        /// <summary>
        /// The "(none)" entry is passed as the default for codes not found in the dictionary.
        /// </summary>
        public static MxTimeZone Get(string code) => timeZonesDictionary.GetOrDefault(code, timeZonesDictionary[NONE_CODE]);

        public static bool IsDefined(string code) => timeZonesDictionary.ContainsKey(code);
    }
}
