/*
 * Builds a fixed table of named time zones, each holding a raw offset in milliseconds, a code and
 * a display label, for pickers and for lookups by code. The static constructor runs Init, which
 * sends every entry through Add. Add puts each entry into a dictionary keyed by code and, for all
 * but two entries, into a list. The constructor then re-sorts that list by offset and label, and
 * nothing in the class changes either collection afterwards. AllWithNone and AllWithUTC each put
 * one of the two entries kept off the list ahead of the sorted list. Get resolves a code through
 * the dictionary and falls back to the first entry of the sorted list.
 */
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Settings
{
    /// <summary>
    /// The class is static, so the static constructor builds its state once, before any member is
    /// first used. If Init registers a code twice, that constructor throws, and every later use of
    /// the class fails with a TypeInitializationException.
    /// </summary>
    public static class TimeZones
    {
        /// <summary>
        /// Key of the "(none)" entry. It is registered with addToList false, so it lives only in
        /// the dictionary and is reached through Get or as the head of AllWithNone.
        /// </summary>
        public const string NONE_CODE = "";
        /// <summary>
        /// Key of the "UTC" entry, which is also kept off the sorted list; AllWithUTC puts it
        /// first. The dictionary uses the default ordinal, case-sensitive string comparison, so a
        /// lookup must match this text exactly.
        /// </summary>
        public const string UTC_CODE = "Etc/UTC";

        /// <summary>
        /// Holds every registered entry keyed by code, including the two the list omits. It is
        /// readonly because it is filled in place and never replaced. It holds the same MxTimeZone
        /// instances as the list, so an entry found by code is the same object a caller meets when
        /// enumerating.
        /// </summary>
        private static readonly IDictionary<string, MxTimeZone> timeZonesDictionary = new Dictionary<string, MxTimeZone>();
        /// <summary>
        /// Not readonly, because the static constructor replaces it with a sorted copy after Init
        /// fills it. C# runs static field initializers before the static constructor body, so both
        /// collections exist when Add is first called.
        /// </summary>
        private static List<MxTimeZone> timeZones = new List<MxTimeZone>();

        static TimeZones()
        {
            // Init must run before the sort. If the list were sorted first and filled later, it
            // would keep Init's insertion order instead of offset order.
            Init();
            // OrderBy is a stable sort, so entries with equal offset and equal label keep Init's
            // order. ThenBy uses the default string comparer, which is culture-sensitive. Example:
            // the five -39600000 entries share the "(GMT-11:00) " prefix, so only the place names
            // decide, giving Apia, Midway, Niue, Pago Pago, Samoa. ToList builds a new list, but
            // the dictionary still points at the same objects.
            timeZones = timeZones.OrderBy(t => t.RawOffset).ThenBy(t => t.Description).ToList();
        }

        /// <summary>
        /// Returns the "(none)" entry followed by every listed zone, for pickers where choosing no
        /// zone is allowed.
        /// </summary>
        public static IEnumerable<MxTimeZone> AllWithNone
        {
            // The result of ObjectUtil.Singleton for the "(none)" entry comes first, then the
            // sorted list. Concat is lazy, so each enumeration walks the list again instead of a
            // copy taken when the property was read. The indexer would throw KeyNotFoundException
            // for an absent key, but Init always registers NONE_CODE.
            get { return ObjectUtil.Singleton(timeZonesDictionary[NONE_CODE]).Concat(timeZones); }
        }

        /// <summary>
        /// Returns the UTC entry followed by every listed zone. UTC is not in the list itself, so
        /// it appears once, ahead of the zero-offset entries that sit in their sorted place further
        /// down.
        /// </summary>
        public static IEnumerable<MxTimeZone> AllWithUTC
        {
            // Built the same lazy way as AllWithNone, starting from the entry under UTC_CODE that
            // Init always registers.
            get { return ObjectUtil.Singleton(timeZonesDictionary[UTC_CODE]).Concat(timeZones); }
        }

        /// <summary>
        /// Creates one entry and registers it under its code. With addToList false the entry goes
        /// only into the dictionary. That keeps it out of the sorted list, out of the fallback that
        /// Get passes, and out of the tail of both All properties. Dictionary.Add throws
        /// ArgumentException on a repeated code. The list is appended first, so it would already
        /// hold that entry, but the exception aborts the static constructor in any case.
        /// </summary>
        private static void Add(int rawOffset, string code, string description, bool addToList = true)
        {
            // One instance goes into both collections, so the dictionary and the list never hold
            // two different objects for the same code.
            var tz = new MxTimeZone(rawOffset, code, description);
            if (addToList)
                timeZones.Add(tz);
            timeZonesDictionary.Add(code, tz);
        }

        /// <summary>
        /// Registers the whole table in one pass. Offsets are milliseconds from GMT and match the
        /// label: hours × 3,600,000 plus minutes × 60,000. For example, -39600000 is -11 ×
        /// 3,600,000, labelled "(GMT-11:00)". Nothing derives a label from its offset, so changing
        /// one means changing the other by hand. The order of the calls matters only for ties,
        /// since the list is re-sorted afterwards.
        /// </summary>
        private static void Init()
        {
            // Both special entries carry -40000000, which is below every offset in the list. They
            // are never added to the list, so this value plays no part in the sort or in the
            // fallback of Get.
            Add(-40000000, NONE_CODE, "(none)", false);
            // Its RawOffset is the same -40000000 as "(none)", not 0. Code that reads this entry's
            // offset gets that value, not the offset of the GMT+00:00 entries registered further
            // down.
            Add(-40000000, UTC_CODE, "UTC", false);

            // Listed entries start here, in ascending offset. After the sort this group sits at
            // the front of the list, and Apia, first by label, becomes timeZones[0], the fallback
            // used by Get.
            Add(-39600000, "Pacific/Apia", "(GMT-11:00) Apia");
            Add(-39600000, "Pacific/Midway", "(GMT-11:00) Midway");
            Add(-39600000, "Pacific/Niue", "(GMT-11:00) Niue");
            Add(-39600000, "Pacific/Pago_Pago", "(GMT-11:00) Pago Pago");
            Add(-39600000, "Pacific/Samoa", "(GMT-11:00) Samoa");
            // -10 × 3,600,000 = -36,000,000. Several codes here share one offset but stay separate
            // entries, each under its own key, so any of these codes resolves through Get.
            Add(-36000000, "America/Adak", "(GMT-10:00) Adak");
            Add(-36000000, "America/Atka", "(GMT-10:00) Atka");
            Add(-36000000, "Pacific/Fakaofo", "(GMT-10:00) Fakaofo");
            Add(-36000000, "Pacific/Honolulu", "(GMT-10:00) Honolulu");
            Add(-36000000, "Pacific/Johnston", "(GMT-10:00) Johnston");
            Add(-36000000, "Pacific/Rarotonga", "(GMT-10:00) Rarotonga");
            Add(-36000000, "Pacific/Tahiti", "(GMT-10:00) Tahiti");
            // In these entries the label drops the first path segment of the code and turns
            // underscores into spaces. For example, US/Aleutian becomes "Aleutian", and
            // Pacific/Pago_Pago above became "Pago Pago". Labels are written by hand, not
            // computed.
            Add(-36000000, "US/Aleutian", "(GMT-10:00) Aleutian");
            Add(-36000000, "US/Hawaii", "(GMT-10:00) Hawaii");
            // Half-hour offset: -(9 × 3,600,000 + 30 × 60,000) = -34,200,000, labelled GMT-09:30.
            // Sorting by RawOffset puts it between the -10:00 and -09:00 groups, the same place it
            // holds here.
            Add(-34200000, "Pacific/Marquesas", "(GMT-09:30) Marquesas");
            // -9 × 3,600,000 = -32,400,000. Negative offsets sort numerically, so this group
            // follows -34200000 and precedes -28800000, giving a west-to-east order.
            Add(-32400000, "America/Anchorage", "(GMT-09:00) Anchorage");
            Add(-32400000, "America/Juneau", "(GMT-09:00) Juneau");
            Add(-32400000, "America/Nome", "(GMT-09:00) Nome");
            Add(-32400000, "America/Yakutat", "(GMT-09:00) Yakutat");
            Add(-32400000, "Pacific/Gambier", "(GMT-09:00) Gambier");
            Add(-32400000, "US/Alaska", "(GMT-09:00) Alaska");
            // -8 × 3,600,000 = -28,800,000. Within the group only the place name after the shared
            // "(GMT-08:00) " prefix decides the order, so "BajaNorte" comes before "Dawson".
            Add(-28800000, "America/Dawson", "(GMT-08:00) Dawson");
            Add(-28800000, "America/Ensenada", "(GMT-08:00) Ensenada");
            Add(-28800000, "America/Los_Angeles", "(GMT-08:00) Los Angeles");
            Add(-28800000, "America/Santa_Isabel", "(GMT-08:00) Santa Isabel");
            Add(-28800000, "America/Tijuana", "(GMT-08:00) Tijuana");
            Add(-28800000, "America/Vancouver", "(GMT-08:00) Vancouver");
            Add(-28800000, "America/Whitehorse", "(GMT-08:00) Whitehorse");
            Add(-28800000, "Canada/Pacific", "(GMT-08:00) Pacific");
            Add(-28800000, "Canada/Yukon", "(GMT-08:00) Yukon");
            Add(-28800000, "Mexico/BajaNorte", "(GMT-08:00) BajaNorte");
            Add(-28800000, "Pacific/Pitcairn", "(GMT-08:00) Pitcairn");
            // Hyphens from the code stay in the label, as in "Pacific-New"; only underscores
            // become spaces in these entries.
            Add(-28800000, "US/Pacific-New", "(GMT-08:00) Pacific-New");
            // -7 × 3,600,000 = -25,200,000. Codes under America/, Canada/, Mexico/ and US/ mix
            // freely here, because grouping follows the offset, not the code prefix.
            Add(-25200000, "America/Boise", "(GMT-07:00) Boise");
            Add(-25200000, "America/Cambridge_Bay", "(GMT-07:00) Cambridge Bay");
            Add(-25200000, "America/Chihuahua", "(GMT-07:00) Chihuahua");
            Add(-25200000, "America/Dawson_Creek", "(GMT-07:00) Dawson Creek");
            Add(-25200000, "America/Denver", "(GMT-07:00) Denver");
            Add(-25200000, "America/Edmonton", "(GMT-07:00) Edmonton");
            Add(-25200000, "America/Hermosillo", "(GMT-07:00) Hermosillo");
            Add(-25200000, "America/Inuvik", "(GMT-07:00) Inuvik");
            Add(-25200000, "America/Mazatlan", "(GMT-07:00) Mazatlan");
            Add(-25200000, "America/Ojinaga", "(GMT-07:00) Ojinaga");
            Add(-25200000, "America/Phoenix", "(GMT-07:00) Phoenix");
            Add(-25200000, "America/Shiprock", "(GMT-07:00) Shiprock");
            Add(-25200000, "America/Yellowknife", "(GMT-07:00) Yellowknife");
            Add(-25200000, "Canada/Mountain", "(GMT-07:00) Mountain");
            Add(-25200000, "Mexico/BajaSur", "(GMT-07:00) BajaSur");
            Add(-25200000, "US/Arizona", "(GMT-07:00) Arizona");
            // -6 × 3,600,000 = -21,600,000. With the shared "(GMT-06:00) " prefix, the sort by
            // Description orders this group by place name. So Canada/Central, labelled "Central",
            // lands among the C labels next to Cancun and Chicago instead of after the America
            // entries.
            Add(-21600000, "America/Bahia_Banderas", "(GMT-06:00) Bahia Banderas");
            Add(-21600000, "America/Belize", "(GMT-06:00) Belize");
            Add(-21600000, "America/Cancun", "(GMT-06:00) Cancun");
            Add(-21600000, "America/Chicago", "(GMT-06:00) Chicago");
            Add(-21600000, "America/Costa_Rica", "(GMT-06:00) Costa Rica");
            Add(-21600000, "America/El_Salvador", "(GMT-06:00) El Salvador");
            Add(-21600000, "America/Guatemala", "(GMT-06:00) Guatemala");
            Add(-21600000, "America/Indiana/Knox", "(GMT-06:00) Indiana/Knox");
            Add(-21600000, "America/Indiana/Tell_City", "(GMT-06:00) Indiana/Tell City");
            Add(-21600000, "America/Knox_IN", "(GMT-06:00) Knox IN");
            Add(-21600000, "America/Managua", "(GMT-06:00) Managua");
            Add(-21600000, "America/Matamoros", "(GMT-06:00) Matamoros");
            Add(-21600000, "America/Menominee", "(GMT-06:00) Menominee");
            Add(-21600000, "America/Merida", "(GMT-06:00) Merida");
            Add(-21600000, "America/Mexico_City", "(GMT-06:00) Mexico City");
            Add(-21600000, "America/Monterrey", "(GMT-06:00) Monterrey");
            Add(-21600000, "America/North_Dakota/Center", "(GMT-06:00) North Dakota/Center");
            Add(-21600000, "America/North_Dakota/New_Salem", "(GMT-06:00) North Dakota/New Salem");
            Add(-21600000, "America/Rainy_River", "(GMT-06:00) Rainy River");
            Add(-21600000, "America/Rankin_Inlet", "(GMT-06:00) Rankin Inlet");
            Add(-21600000, "America/Regina", "(GMT-06:00) Regina");
            Add(-21600000, "America/Swift_Current", "(GMT-06:00) Swift Current");
            Add(-21600000, "America/Tegucigalpa", "(GMT-06:00) Tegucigalpa");
            Add(-21600000, "America/Winnipeg", "(GMT-06:00) Winnipeg");
            Add(-21600000, "Canada/Central", "(GMT-06:00) Central");
            Add(-21600000, "Canada/East-Saskatchewan", "(GMT-06:00) East-Saskatchewan");
            Add(-21600000, "Canada/Saskatchewan", "(GMT-06:00) Saskatchewan");
            Add(-21600000, "Chile/EasterIsland", "(GMT-06:00) EasterIsland");
            Add(-21600000, "Mexico/General", "(GMT-06:00) General");
            Add(-21600000, "Pacific/Easter", "(GMT-06:00) Easter");
            Add(-21600000, "Pacific/Galapagos", "(GMT-06:00) Galapagos");
            Add(-21600000, "US/Indiana-Starke", "(GMT-06:00) Indiana-Starke");
            // -5 × 3,600,000 = -18,000,000. America/Indiana/Indianapolis and America/Indianapolis
            // both appear, with the distinct labels "Indiana/Indianapolis" and "Indianapolis", so
            // a picker shows both.
            Add(-18000000, "America/Atikokan", "(GMT-05:00) Atikokan");
            Add(-18000000, "America/Bogota", "(GMT-05:00) Bogota");
            Add(-18000000, "America/Cayman", "(GMT-05:00) Cayman");
            Add(-18000000, "America/Coral_Harbour", "(GMT-05:00) Coral Harbour");
            Add(-18000000, "America/Detroit", "(GMT-05:00) Detroit");
            Add(-18000000, "America/Fort_Wayne", "(GMT-05:00) Fort Wayne");
            Add(-18000000, "America/Grand_Turk", "(GMT-05:00) Grand Turk");
            Add(-18000000, "America/Guayaquil", "(GMT-05:00) Guayaquil");
            Add(-18000000, "America/Havana", "(GMT-05:00) Havana");
            Add(-18000000, "America/Indiana/Indianapolis", "(GMT-05:00) Indiana/Indianapolis");
            Add(-18000000, "America/Indiana/Marengo", "(GMT-05:00) Indiana/Marengo");
            Add(-18000000, "America/Indiana/Petersburg", "(GMT-05:00) Indiana/Petersburg");
            Add(-18000000, "America/Indiana/Vevay", "(GMT-05:00) Indiana/Vevay");
            Add(-18000000, "America/Indiana/Vincennes", "(GMT-05:00) Indiana/Vincennes");
            Add(-18000000, "America/Indiana/Winamac", "(GMT-05:00) Indiana/Winamac");
            Add(-18000000, "America/Indianapolis", "(GMT-05:00) Indianapolis");
            Add(-18000000, "America/Iqaluit", "(GMT-05:00) Iqaluit");
            Add(-18000000, "America/Jamaica", "(GMT-05:00) Jamaica");
            Add(-18000000, "America/Kentucky/Louisville", "(GMT-05:00) Kentucky/Louisville");
            Add(-18000000, "America/Kentucky/Monticello", "(GMT-05:00) Kentucky/Monticello");
            Add(-18000000, "America/Lima", "(GMT-05:00) Lima");
            Add(-18000000, "America/Louisville", "(GMT-05:00) Louisville");
            Add(-18000000, "America/Montreal", "(GMT-05:00) Montreal");
            Add(-18000000, "America/Nassau", "(GMT-05:00) Nassau");
            Add(-18000000, "America/New_York", "(GMT-05:00) New York");
            Add(-18000000, "America/Nipigon", "(GMT-05:00) Nipigon");
            Add(-18000000, "America/Panama", "(GMT-05:00) Panama");
            Add(-18000000, "America/Pangnirtung", "(GMT-05:00) Pangnirtung");
            Add(-18000000, "America/Port-au-Prince", "(GMT-05:00) Port-au-Prince");
            Add(-18000000, "America/Resolute", "(GMT-05:00) Resolute");
            Add(-18000000, "America/Thunder_Bay", "(GMT-05:00) Thunder Bay");
            Add(-18000000, "America/Toronto", "(GMT-05:00) Toronto");
            Add(-18000000, "Canada/Eastern", "(GMT-05:00) Eastern");
            Add(-18000000, "US/East-Indiana", "(GMT-05:00) East-Indiana");
            Add(-18000000, "US/Michigan", "(GMT-05:00) Michigan");
            // -(4 × 3,600,000 + 30 × 60,000) = -16,200,000, labelled GMT-04:30. It is the only
            // entry at this offset, so it sorts alone between the -05:00 and -04:00 groups.
            Add(-16200000, "America/Caracas", "(GMT-04:30) Caracas");
            // -4 × 3,600,000 = -14,400,000. Codes under America/, Antarctica/, Atlantic/, Brazil/,
            // Canada/ and Chile/ share this offset and are ordered together by label after the
            // sort.
            Add(-14400000, "America/Anguilla", "(GMT-04:00) Anguilla");
            Add(-14400000, "America/Antigua", "(GMT-04:00) Antigua");
            Add(-14400000, "America/Argentina/San_Luis", "(GMT-04:00) Argentina/San Luis");
            Add(-14400000, "America/Aruba", "(GMT-04:00) Aruba");
            Add(-14400000, "America/Asuncion", "(GMT-04:00) Asuncion");
            Add(-14400000, "America/Barbados", "(GMT-04:00) Barbados");
            Add(-14400000, "America/Blanc-Sablon", "(GMT-04:00) Blanc-Sablon");
            Add(-14400000, "America/Boa_Vista", "(GMT-04:00) Boa Vista");
            Add(-14400000, "America/Campo_Grande", "(GMT-04:00) Campo Grande");
            Add(-14400000, "America/Cuiaba", "(GMT-04:00) Cuiaba");
            Add(-14400000, "America/Curacao", "(GMT-04:00) Curacao");
            Add(-14400000, "America/Dominica", "(GMT-04:00) Dominica");
            Add(-14400000, "America/Eirunepe", "(GMT-04:00) Eirunepe");
            Add(-14400000, "America/Glace_Bay", "(GMT-04:00) Glace Bay");
            Add(-14400000, "America/Goose_Bay", "(GMT-04:00) Goose Bay");
            Add(-14400000, "America/Grenada", "(GMT-04:00) Grenada");
            Add(-14400000, "America/Guadeloupe", "(GMT-04:00) Guadeloupe");
            Add(-14400000, "America/Guyana", "(GMT-04:00) Guyana");
            Add(-14400000, "America/Halifax", "(GMT-04:00) Halifax");
            Add(-14400000, "America/La_Paz", "(GMT-04:00) La Paz");
            Add(-14400000, "America/Manaus", "(GMT-04:00) Manaus");
            Add(-14400000, "America/Marigot", "(GMT-04:00) Marigot");
            Add(-14400000, "America/Martinique", "(GMT-04:00) Martinique");
            Add(-14400000, "America/Moncton", "(GMT-04:00) Moncton");
            Add(-14400000, "America/Montserrat", "(GMT-04:00) Montserrat");
            Add(-14400000, "America/Port_of_Spain", "(GMT-04:00) Port of Spain");
            Add(-14400000, "America/Porto_Acre", "(GMT-04:00) Porto Acre");
            Add(-14400000, "America/Porto_Velho", "(GMT-04:00) Porto Velho");
            Add(-14400000, "America/Puerto_Rico", "(GMT-04:00) Puerto Rico");
            Add(-14400000, "America/Rio_Branco", "(GMT-04:00) Rio Branco");
            Add(-14400000, "America/Santiago", "(GMT-04:00) Santiago");
            Add(-14400000, "America/Santo_Domingo", "(GMT-04:00) Santo Domingo");
            Add(-14400000, "America/St_Barthelemy", "(GMT-04:00) St Barthelemy");
            Add(-14400000, "America/St_Kitts", "(GMT-04:00) St Kitts");
            Add(-14400000, "America/St_Lucia", "(GMT-04:00) St Lucia");
            Add(-14400000, "America/St_Thomas", "(GMT-04:00) St Thomas");
            Add(-14400000, "America/St_Vincent", "(GMT-04:00) St Vincent");
            Add(-14400000, "America/Thule", "(GMT-04:00) Thule");
            Add(-14400000, "America/Tortola", "(GMT-04:00) Tortola");
            Add(-14400000, "America/Virgin", "(GMT-04:00) Virgin");
            Add(-14400000, "Antarctica/Palmer", "(GMT-04:00) Palmer");
            Add(-14400000, "Atlantic/Bermuda", "(GMT-04:00) Bermuda");
            Add(-14400000, "Atlantic/Stanley", "(GMT-04:00) Stanley");
            Add(-14400000, "Brazil/Acre", "(GMT-04:00) Acre");
            Add(-14400000, "Brazil/West", "(GMT-04:00) West");
            Add(-14400000, "Canada/Atlantic", "(GMT-04:00) Atlantic");
            Add(-14400000, "Chile/Continental", "(GMT-04:00) Continental");
            // -(3 × 3,600,000 + 30 × 60,000) = -12,600,000, labelled GMT-03:30. Two codes share it
            // and sort by label: "Newfoundland" before "St Johns".
            Add(-12600000, "America/St_Johns", "(GMT-03:30) St Johns");
            Add(-12600000, "Canada/Newfoundland", "(GMT-03:30) Newfoundland");
            // -3 × 3,600,000 = -10,800,000. America/Argentina/Buenos_Aires and
            // America/Buenos_Aires get the labels "Argentina/Buenos Aires" and "Buenos Aires", so
            // the sort places them apart within the group.
            Add(-10800000, "America/Araguaina", "(GMT-03:00) Araguaina");
            Add(-10800000, "America/Argentina/Buenos_Aires", "(GMT-03:00) Argentina/Buenos Aires");
            Add(-10800000, "America/Argentina/Catamarca", "(GMT-03:00) Argentina/Catamarca");
            Add(-10800000, "America/Argentina/ComodRivadavia", "(GMT-03:00) Argentina/ComodRivadavia");
            Add(-10800000, "America/Argentina/Cordoba", "(GMT-03:00) Argentina/Cordoba");
            Add(-10800000, "America/Argentina/Jujuy", "(GMT-03:00) Argentina/Jujuy");
            Add(-10800000, "America/Argentina/La_Rioja", "(GMT-03:00) Argentina/La Rioja");
            Add(-10800000, "America/Argentina/Mendoza", "(GMT-03:00) Argentina/Mendoza");
            Add(-10800000, "America/Argentina/Rio_Gallegos", "(GMT-03:00) Argentina/Rio Gallegos");
            Add(-10800000, "America/Argentina/Salta", "(GMT-03:00) Argentina/Salta");
            Add(-10800000, "America/Argentina/San_Juan", "(GMT-03:00) Argentina/San Juan");
            Add(-10800000, "America/Argentina/Tucuman", "(GMT-03:00) Argentina/Tucuman");
            Add(-10800000, "America/Argentina/Ushuaia", "(GMT-03:00) Argentina/Ushuaia");
            Add(-10800000, "America/Bahia", "(GMT-03:00) Bahia");
            Add(-10800000, "America/Belem", "(GMT-03:00) Belem");
            Add(-10800000, "America/Buenos_Aires", "(GMT-03:00) Buenos Aires");
            Add(-10800000, "America/Catamarca", "(GMT-03:00) Catamarca");
            Add(-10800000, "America/Cayenne", "(GMT-03:00) Cayenne");
            Add(-10800000, "America/Cordoba", "(GMT-03:00) Cordoba");
            Add(-10800000, "America/Fortaleza", "(GMT-03:00) Fortaleza");
            Add(-10800000, "America/Godthab", "(GMT-03:00) Godthab");
            Add(-10800000, "America/Jujuy", "(GMT-03:00) Jujuy");
            Add(-10800000, "America/Maceio", "(GMT-03:00) Maceio");
            Add(-10800000, "America/Mendoza", "(GMT-03:00) Mendoza");
            Add(-10800000, "America/Miquelon", "(GMT-03:00) Miquelon");
            Add(-10800000, "America/Montevideo", "(GMT-03:00) Montevideo");
            Add(-10800000, "America/Paramaribo", "(GMT-03:00) Paramaribo");
            Add(-10800000, "America/Recife", "(GMT-03:00) Recife");
            Add(-10800000, "America/Rosario", "(GMT-03:00) Rosario");
            Add(-10800000, "America/Santarem", "(GMT-03:00) Santarem");
            Add(-10800000, "America/Sao_Paulo", "(GMT-03:00) Sao Paulo");
            Add(-10800000, "Antarctica/Rothera", "(GMT-03:00) Rothera");
            Add(-10800000, "Brazil/East", "(GMT-03:00) East");
            // -2 × 3,600,000 = -7,200,000, labelled GMT-02:00.
            Add(-7200000, "America/Noronha", "(GMT-02:00) Noronha");
            Add(-7200000, "Atlantic/South_Georgia", "(GMT-02:00) South Georgia");
            Add(-7200000, "Brazil/DeNoronha", "(GMT-02:00) DeNoronha");
            // -3,600,000 is one hour west. This is the last negative group, so these entries sort
            // just before the zero-offset ones.
            Add(-3600000, "America/Scoresbysund", "(GMT-01:00) Scoresbysund");
            Add(-3600000, "Atlantic/Azores", "(GMT-01:00) Azores");
            Add(-3600000, "Atlantic/Cape_Verde", "(GMT-01:00) Cape Verde");
            // Zero-offset entries are labelled GMT+00:00 with a plus sign. They sort after every
            // negative offset and before +01:00. The UTC entry is not among them, since it was
            // registered with addToList false.
            Add(0, "Africa/Abidjan", "(GMT+00:00) Abidjan");
            Add(0, "Africa/Accra", "(GMT+00:00) Accra");
            Add(0, "Africa/Bamako", "(GMT+00:00) Bamako");
            Add(0, "Africa/Banjul", "(GMT+00:00) Banjul");
            Add(0, "Africa/Bissau", "(GMT+00:00) Bissau");
            Add(0, "Africa/Casablanca", "(GMT+00:00) Casablanca");
            Add(0, "Africa/Conakry", "(GMT+00:00) Conakry");
            Add(0, "Africa/Dakar", "(GMT+00:00) Dakar");
            Add(0, "Africa/El_Aaiun", "(GMT+00:00) El Aaiun");
            Add(0, "Africa/Freetown", "(GMT+00:00) Freetown");
            Add(0, "Africa/Lome", "(GMT+00:00) Lome");
            Add(0, "Africa/Monrovia", "(GMT+00:00) Monrovia");
            Add(0, "Africa/Nouakchott", "(GMT+00:00) Nouakchott");
            Add(0, "Africa/Ouagadougou", "(GMT+00:00) Ouagadougou");
            Add(0, "Africa/Sao_Tome", "(GMT+00:00) Sao Tome");
            Add(0, "Africa/Timbuktu", "(GMT+00:00) Timbuktu");
            Add(0, "America/Danmarkshavn", "(GMT+00:00) Danmarkshavn");
            Add(0, "Atlantic/Canary", "(GMT+00:00) Canary");
            Add(0, "Atlantic/Faeroe", "(GMT+00:00) Faeroe");
            Add(0, "Atlantic/Faroe", "(GMT+00:00) Faroe");
            Add(0, "Atlantic/Madeira", "(GMT+00:00) Madeira");
            Add(0, "Atlantic/Reykjavik", "(GMT+00:00) Reykjavik");
            Add(0, "Atlantic/St_Helena", "(GMT+00:00) St Helena");
            Add(0, "Europe/Belfast", "(GMT+00:00) Belfast");
            Add(0, "Europe/Dublin", "(GMT+00:00) Dublin");
            Add(0, "Europe/Guernsey", "(GMT+00:00) Guernsey");
            Add(0, "Europe/Isle_of_Man", "(GMT+00:00) Isle of Man");
            Add(0, "Europe/Jersey", "(GMT+00:00) Jersey");
            Add(0, "Europe/Lisbon", "(GMT+00:00) Lisbon");
            Add(0, "Europe/London", "(GMT+00:00) London");
            // 3,600,000 is one hour east. Africa/, Arctic/, Atlantic/ and Europe/ codes share this
            // group and sort by place name.
            Add(3600000, "Africa/Algiers", "(GMT+01:00) Algiers");
            Add(3600000, "Africa/Bangui", "(GMT+01:00) Bangui");
            Add(3600000, "Africa/Brazzaville", "(GMT+01:00) Brazzaville");
            Add(3600000, "Africa/Ceuta", "(GMT+01:00) Ceuta");
            Add(3600000, "Africa/Douala", "(GMT+01:00) Douala");
            Add(3600000, "Africa/Kinshasa", "(GMT+01:00) Kinshasa");
            Add(3600000, "Africa/Lagos", "(GMT+01:00) Lagos");
            Add(3600000, "Africa/Libreville", "(GMT+01:00) Libreville");
            Add(3600000, "Africa/Luanda", "(GMT+01:00) Luanda");
            Add(3600000, "Africa/Malabo", "(GMT+01:00) Malabo");
            Add(3600000, "Africa/Ndjamena", "(GMT+01:00) Ndjamena");
            Add(3600000, "Africa/Niamey", "(GMT+01:00) Niamey");
            Add(3600000, "Africa/Porto-Novo", "(GMT+01:00) Porto-Novo");
            Add(3600000, "Africa/Tunis", "(GMT+01:00) Tunis");
            Add(3600000, "Africa/Windhoek", "(GMT+01:00) Windhoek");
            Add(3600000, "Arctic/Longyearbyen", "(GMT+01:00) Longyearbyen");
            Add(3600000, "Atlantic/Jan_Mayen", "(GMT+01:00) Jan Mayen");
            Add(3600000, "Europe/Amsterdam", "(GMT+01:00) Amsterdam");
            Add(3600000, "Europe/Andorra", "(GMT+01:00) Andorra");
            Add(3600000, "Europe/Belgrade", "(GMT+01:00) Belgrade");
            Add(3600000, "Europe/Berlin", "(GMT+01:00) Berlin");
            Add(3600000, "Europe/Bratislava", "(GMT+01:00) Bratislava");
            Add(3600000, "Europe/Brussels", "(GMT+01:00) Brussels");
            Add(3600000, "Europe/Budapest", "(GMT+01:00) Budapest");
            Add(3600000, "Europe/Copenhagen", "(GMT+01:00) Copenhagen");
            Add(3600000, "Europe/Gibraltar", "(GMT+01:00) Gibraltar");
            Add(3600000, "Europe/Ljubljana", "(GMT+01:00) Ljubljana");
            Add(3600000, "Europe/Luxembourg", "(GMT+01:00) Luxembourg");
            Add(3600000, "Europe/Madrid", "(GMT+01:00) Madrid");
            Add(3600000, "Europe/Malta", "(GMT+01:00) Malta");
            Add(3600000, "Europe/Monaco", "(GMT+01:00) Monaco");
            Add(3600000, "Europe/Oslo", "(GMT+01:00) Oslo");
            Add(3600000, "Europe/Paris", "(GMT+01:00) Paris");
            Add(3600000, "Europe/Podgorica", "(GMT+01:00) Podgorica");
            Add(3600000, "Europe/Prague", "(GMT+01:00) Prague");
            Add(3600000, "Europe/Rome", "(GMT+01:00) Rome");
            Add(3600000, "Europe/San_Marino", "(GMT+01:00) San Marino");
            Add(3600000, "Europe/Sarajevo", "(GMT+01:00) Sarajevo");
            Add(3600000, "Europe/Skopje", "(GMT+01:00) Skopje");
            Add(3600000, "Europe/Stockholm", "(GMT+01:00) Stockholm");
            Add(3600000, "Europe/Tirane", "(GMT+01:00) Tirane");
            Add(3600000, "Europe/Vaduz", "(GMT+01:00) Vaduz");
            Add(3600000, "Europe/Vatican", "(GMT+01:00) Vatican");
            Add(3600000, "Europe/Vienna", "(GMT+01:00) Vienna");
            Add(3600000, "Europe/Warsaw", "(GMT+01:00) Warsaw");
            Add(3600000, "Europe/Zagreb", "(GMT+01:00) Zagreb");
            Add(3600000, "Europe/Zurich", "(GMT+01:00) Zurich");
            // 2 × 3,600,000 = 7,200,000. Africa/, Asia/ and Europe/ codes sit together here
            // because they share this offset, not because of their prefix.
            Add(7200000, "Africa/Blantyre", "(GMT+02:00) Blantyre");
            Add(7200000, "Africa/Bujumbura", "(GMT+02:00) Bujumbura");
            Add(7200000, "Africa/Cairo", "(GMT+02:00) Cairo");
            Add(7200000, "Africa/Gaborone", "(GMT+02:00) Gaborone");
            Add(7200000, "Africa/Harare", "(GMT+02:00) Harare");
            Add(7200000, "Africa/Johannesburg", "(GMT+02:00) Johannesburg");
            Add(7200000, "Africa/Kigali", "(GMT+02:00) Kigali");
            Add(7200000, "Africa/Lubumbashi", "(GMT+02:00) Lubumbashi");
            Add(7200000, "Africa/Lusaka", "(GMT+02:00) Lusaka");
            Add(7200000, "Africa/Maputo", "(GMT+02:00) Maputo");
            Add(7200000, "Africa/Maseru", "(GMT+02:00) Maseru");
            Add(7200000, "Africa/Mbabane", "(GMT+02:00) Mbabane");
            Add(7200000, "Africa/Tripoli", "(GMT+02:00) Tripoli");
            Add(7200000, "Asia/Amman", "(GMT+02:00) Amman");
            Add(7200000, "Asia/Beirut", "(GMT+02:00) Beirut");
            Add(7200000, "Asia/Damascus", "(GMT+02:00) Damascus");
            Add(7200000, "Asia/Gaza", "(GMT+02:00) Gaza");
            Add(7200000, "Asia/Istanbul", "(GMT+02:00) Istanbul");
            Add(7200000, "Asia/Jerusalem", "(GMT+02:00) Jerusalem");
            Add(7200000, "Asia/Nicosia", "(GMT+02:00) Nicosia");
            Add(7200000, "Asia/Tel_Aviv", "(GMT+02:00) Tel Aviv");
            Add(7200000, "Europe/Athens", "(GMT+02:00) Athens");
            Add(7200000, "Europe/Bucharest", "(GMT+02:00) Bucharest");
            Add(7200000, "Europe/Chisinau", "(GMT+02:00) Chisinau");
            Add(7200000, "Europe/Helsinki", "(GMT+02:00) Helsinki");
            Add(7200000, "Europe/Kaliningrad", "(GMT+02:00) Kaliningrad");
            Add(7200000, "Europe/Kiev", "(GMT+02:00) Kiev");
            Add(7200000, "Europe/Mariehamn", "(GMT+02:00) Mariehamn");
            Add(7200000, "Europe/Minsk", "(GMT+02:00) Minsk");
            Add(7200000, "Europe/Riga", "(GMT+02:00) Riga");
            Add(7200000, "Europe/Simferopol", "(GMT+02:00) Simferopol");
            Add(7200000, "Europe/Sofia", "(GMT+02:00) Sofia");
            Add(7200000, "Europe/Tallinn", "(GMT+02:00) Tallinn");
            Add(7200000, "Europe/Tiraspol", "(GMT+02:00) Tiraspol");
            Add(7200000, "Europe/Uzhgorod", "(GMT+02:00) Uzhgorod");
            Add(7200000, "Europe/Vilnius", "(GMT+02:00) Vilnius");
            Add(7200000, "Europe/Zaporozhye", "(GMT+02:00) Zaporozhye");
            // 3 × 3,600,000 = 10,800,000. Both Africa/Asmara and Africa/Asmera are kept, each
            // under its own key and label.
            Add(10800000, "Africa/Addis_Ababa", "(GMT+03:00) Addis Ababa");
            Add(10800000, "Africa/Asmara", "(GMT+03:00) Asmara");
            Add(10800000, "Africa/Asmera", "(GMT+03:00) Asmera");
            Add(10800000, "Africa/Dar_es_Salaam", "(GMT+03:00) Dar es Salaam");
            Add(10800000, "Africa/Djibouti", "(GMT+03:00) Djibouti");
            Add(10800000, "Africa/Kampala", "(GMT+03:00) Kampala");
            Add(10800000, "Africa/Khartoum", "(GMT+03:00) Khartoum");
            Add(10800000, "Africa/Mogadishu", "(GMT+03:00) Mogadishu");
            Add(10800000, "Africa/Nairobi", "(GMT+03:00) Nairobi");
            Add(10800000, "Antarctica/Syowa", "(GMT+03:00) Syowa");
            Add(10800000, "Asia/Aden", "(GMT+03:00) Aden");
            Add(10800000, "Asia/Baghdad", "(GMT+03:00) Baghdad");
            Add(10800000, "Asia/Bahrain", "(GMT+03:00) Bahrain");
            Add(10800000, "Asia/Kuwait", "(GMT+03:00) Kuwait");
            Add(10800000, "Asia/Qatar", "(GMT+03:00) Qatar");
            Add(10800000, "Asia/Riyadh", "(GMT+03:00) Riyadh");
            Add(10800000, "Europe/Moscow", "(GMT+03:00) Moscow");
            Add(10800000, "Europe/Samara", "(GMT+03:00) Samara");
            Add(10800000, "Europe/Volgograd", "(GMT+03:00) Volgograd");
            Add(10800000, "Indian/Antananarivo", "(GMT+03:00) Antananarivo");
            Add(10800000, "Indian/Comoro", "(GMT+03:00) Comoro");
            Add(10800000, "Indian/Mayotte", "(GMT+03:00) Mayotte");
            // 11,224,000 ms is 3 h 7 min 4 s (10,800,000 + 420,000 + 4,000). The label shows only
            // hours and minutes, "(GMT+03:07)". These three entries sort after the +03:00 group
            // and before Tehran at 12600000.
            Add(11224000, "Asia/Riyadh87", "(GMT+03:07) Riyadh87");
            Add(11224000, "Asia/Riyadh88", "(GMT+03:07) Riyadh88");
            Add(11224000, "Asia/Riyadh89", "(GMT+03:07) Riyadh89");
            // 3 × 3,600,000 + 30 × 60,000 = 12,600,000, labelled GMT+03:30.
            Add(12600000, "Asia/Tehran", "(GMT+03:30) Tehran");
            // 4 × 3,600,000 = 14,400,000, labelled GMT+04:00.
            Add(14400000, "Asia/Baku", "(GMT+04:00) Baku");
            Add(14400000, "Asia/Dubai", "(GMT+04:00) Dubai");
            Add(14400000, "Asia/Muscat", "(GMT+04:00) Muscat");
            Add(14400000, "Asia/Tbilisi", "(GMT+04:00) Tbilisi");
            Add(14400000, "Asia/Yerevan", "(GMT+04:00) Yerevan");
            Add(14400000, "Indian/Mahe", "(GMT+04:00) Mahe");
            Add(14400000, "Indian/Mauritius", "(GMT+04:00) Mauritius");
            Add(14400000, "Indian/Reunion", "(GMT+04:00) Reunion");
            // 4 × 3,600,000 + 30 × 60,000 = 16,200,000, labelled GMT+04:30; the only entry at this
            // offset.
            Add(16200000, "Asia/Kabul", "(GMT+04:30) Kabul");
            // 5 × 3,600,000 = 18,000,000. Asia/Ashgabat and Asia/Ashkhabad are both kept, labelled
            // separately.
            Add(18000000, "Antarctica/Mawson", "(GMT+05:00) Mawson");
            Add(18000000, "Asia/Aqtau", "(GMT+05:00) Aqtau");
            Add(18000000, "Asia/Aqtobe", "(GMT+05:00) Aqtobe");
            Add(18000000, "Asia/Ashgabat", "(GMT+05:00) Ashgabat");
            Add(18000000, "Asia/Ashkhabad", "(GMT+05:00) Ashkhabad");
            Add(18000000, "Asia/Dushanbe", "(GMT+05:00) Dushanbe");
            Add(18000000, "Asia/Karachi", "(GMT+05:00) Karachi");
            Add(18000000, "Asia/Oral", "(GMT+05:00) Oral");
            Add(18000000, "Asia/Samarkand", "(GMT+05:00) Samarkand");
            Add(18000000, "Asia/Tashkent", "(GMT+05:00) Tashkent");
            Add(18000000, "Asia/Yekaterinburg", "(GMT+05:00) Yekaterinburg");
            Add(18000000, "Indian/Kerguelen", "(GMT+05:00) Kerguelen");
            Add(18000000, "Indian/Maldives", "(GMT+05:00) Maldives");
            // 5 × 3,600,000 + 30 × 60,000 = 19,800,000, labelled GMT+05:30.
            Add(19800000, "Asia/Calcutta", "(GMT+05:30) Calcutta");
            Add(19800000, "Asia/Colombo", "(GMT+05:30) Colombo");
            Add(19800000, "Asia/Kolkata", "(GMT+05:30) Kolkata");
            // Quarter-hour offset: 18,000,000 + 45 × 60,000 = 20,700,000, labelled GMT+05:45.
            Add(20700000, "Asia/Kathmandu", "(GMT+05:45) Kathmandu");
            Add(20700000, "Asia/Katmandu", "(GMT+05:45) Katmandu");
            // 6 × 3,600,000 = 21,600,000, labelled GMT+06:00.
            Add(21600000, "Antarctica/Vostok", "(GMT+06:00) Vostok");
            Add(21600000, "Asia/Almaty", "(GMT+06:00) Almaty");
            Add(21600000, "Asia/Bishkek", "(GMT+06:00) Bishkek");
            Add(21600000, "Asia/Dacca", "(GMT+06:00) Dacca");
            Add(21600000, "Asia/Dhaka", "(GMT+06:00) Dhaka");
            Add(21600000, "Asia/Novokuznetsk", "(GMT+06:00) Novokuznetsk");
            Add(21600000, "Asia/Novosibirsk", "(GMT+06:00) Novosibirsk");
            Add(21600000, "Asia/Omsk", "(GMT+06:00) Omsk");
            Add(21600000, "Asia/Qyzylorda", "(GMT+06:00) Qyzylorda");
            Add(21600000, "Asia/Thimbu", "(GMT+06:00) Thimbu");
            Add(21600000, "Asia/Thimphu", "(GMT+06:00) Thimphu");
            Add(21600000, "Indian/Chagos", "(GMT+06:00) Chagos");
            // 6 × 3,600,000 + 30 × 60,000 = 23,400,000, labelled GMT+06:30.
            Add(23400000, "Asia/Rangoon", "(GMT+06:30) Rangoon");
            Add(23400000, "Indian/Cocos", "(GMT+06:30) Cocos");
            // 7 × 3,600,000 = 25,200,000, labelled GMT+07:00.
            Add(25200000, "Antarctica/Davis", "(GMT+07:00) Davis");
            Add(25200000, "Asia/Bangkok", "(GMT+07:00) Bangkok");
            Add(25200000, "Asia/Ho_Chi_Minh", "(GMT+07:00) Ho Chi Minh");
            Add(25200000, "Asia/Hovd", "(GMT+07:00) Hovd");
            Add(25200000, "Asia/Jakarta", "(GMT+07:00) Jakarta");
            Add(25200000, "Asia/Krasnoyarsk", "(GMT+07:00) Krasnoyarsk");
            Add(25200000, "Asia/Phnom_Penh", "(GMT+07:00) Phnom Penh");
            Add(25200000, "Asia/Pontianak", "(GMT+07:00) Pontianak");
            Add(25200000, "Asia/Saigon", "(GMT+07:00) Saigon");
            Add(25200000, "Asia/Vientiane", "(GMT+07:00) Vientiane");
            Add(25200000, "Indian/Christmas", "(GMT+07:00) Christmas");
            // 8 × 3,600,000 = 28,800,000. Asia/Macao and Asia/Macau, and Asia/Ulaanbaatar and
            // Asia/Ulan_Bator, stay separate entries.
            Add(28800000, "Antarctica/Casey", "(GMT+08:00) Casey");
            Add(28800000, "Asia/Brunei", "(GMT+08:00) Brunei");
            Add(28800000, "Asia/Choibalsan", "(GMT+08:00) Choibalsan");
            Add(28800000, "Asia/Chongqing", "(GMT+08:00) Chongqing");
            Add(28800000, "Asia/Chungking", "(GMT+08:00) Chungking");
            Add(28800000, "Asia/Harbin", "(GMT+08:00) Harbin");
            Add(28800000, "Asia/Hong_Kong", "(GMT+08:00) Hong Kong");
            Add(28800000, "Asia/Irkutsk", "(GMT+08:00) Irkutsk");
            Add(28800000, "Asia/Kashgar", "(GMT+08:00) Kashgar");
            Add(28800000, "Asia/Kuala_Lumpur", "(GMT+08:00) Kuala Lumpur");
            Add(28800000, "Asia/Kuching", "(GMT+08:00) Kuching");
            Add(28800000, "Asia/Macao", "(GMT+08:00) Macao");
            Add(28800000, "Asia/Macau", "(GMT+08:00) Macau");
            Add(28800000, "Asia/Makassar", "(GMT+08:00) Makassar");
            Add(28800000, "Asia/Manila", "(GMT+08:00) Manila");
            Add(28800000, "Asia/Shanghai", "(GMT+08:00) Shanghai");
            Add(28800000, "Asia/Singapore", "(GMT+08:00) Singapore");
            Add(28800000, "Asia/Taipei", "(GMT+08:00) Taipei");
            Add(28800000, "Asia/Ujung_Pandang", "(GMT+08:00) Ujung Pandang");
            Add(28800000, "Asia/Ulaanbaatar", "(GMT+08:00) Ulaanbaatar");
            Add(28800000, "Asia/Ulan_Bator", "(GMT+08:00) Ulan Bator");
            Add(28800000, "Asia/Urumqi", "(GMT+08:00) Urumqi");
            Add(28800000, "Australia/Perth", "(GMT+08:00) Perth");
            Add(28800000, "Australia/West", "(GMT+08:00) West");
            // 28,800,000 + 45 × 60,000 = 31,500,000, labelled GMT+08:45; the only entry at this
            // offset.
            Add(31500000, "Australia/Eucla", "(GMT+08:45) Eucla");
            // 9 × 3,600,000 = 32,400,000, labelled GMT+09:00.
            Add(32400000, "Asia/Dili", "(GMT+09:00) Dili");
            Add(32400000, "Asia/Jayapura", "(GMT+09:00) Jayapura");
            Add(32400000, "Asia/Pyongyang", "(GMT+09:00) Pyongyang");
            Add(32400000, "Asia/Seoul", "(GMT+09:00) Seoul");
            Add(32400000, "Asia/Tokyo", "(GMT+09:00) Tokyo");
            Add(32400000, "Asia/Yakutsk", "(GMT+09:00) Yakutsk");
            Add(32400000, "Pacific/Palau", "(GMT+09:00) Palau");
            // 9 × 3,600,000 + 30 × 60,000 = 34,200,000, labelled GMT+09:30.
            Add(34200000, "Australia/Adelaide", "(GMT+09:30) Adelaide");
            Add(34200000, "Australia/Broken_Hill", "(GMT+09:30) Broken Hill");
            Add(34200000, "Australia/Darwin", "(GMT+09:30) Darwin");
            Add(34200000, "Australia/North", "(GMT+09:30) North");
            Add(34200000, "Australia/South", "(GMT+09:30) South");
            Add(34200000, "Australia/Yancowinna", "(GMT+09:30) Yancowinna");
            // 10 × 3,600,000 = 36,000,000. Australia/ and Pacific/ codes mix in this group,
            // ordered by the label after the shared prefix.
            Add(36000000, "Antarctica/DumontDUrville", "(GMT+10:00) DumontDUrville");
            Add(36000000, "Asia/Sakhalin", "(GMT+10:00) Sakhalin");
            Add(36000000, "Asia/Vladivostok", "(GMT+10:00) Vladivostok");
            Add(36000000, "Australia/ACT", "(GMT+10:00) ACT");
            Add(36000000, "Australia/Brisbane", "(GMT+10:00) Brisbane");
            Add(36000000, "Australia/Canberra", "(GMT+10:00) Canberra");
            Add(36000000, "Australia/Currie", "(GMT+10:00) Currie");
            Add(36000000, "Australia/Hobart", "(GMT+10:00) Hobart");
            Add(36000000, "Australia/Lindeman", "(GMT+10:00) Lindeman");
            Add(36000000, "Australia/Melbourne", "(GMT+10:00) Melbourne");
            Add(36000000, "Australia/NSW", "(GMT+10:00) NSW");
            Add(36000000, "Australia/Queensland", "(GMT+10:00) Queensland");
            Add(36000000, "Australia/Sydney", "(GMT+10:00) Sydney");
            Add(36000000, "Australia/Tasmania", "(GMT+10:00) Tasmania");
            Add(36000000, "Australia/Victoria", "(GMT+10:00) Victoria");
            Add(36000000, "Pacific/Chuuk", "(GMT+10:00) Chuuk");
            Add(36000000, "Pacific/Guam", "(GMT+10:00) Guam");
            Add(36000000, "Pacific/Port_Moresby", "(GMT+10:00) Port Moresby");
            Add(36000000, "Pacific/Saipan", "(GMT+10:00) Saipan");
            Add(36000000, "Pacific/Truk", "(GMT+10:00) Truk");
            Add(36000000, "Pacific/Yap", "(GMT+10:00) Yap");
            // 10 × 3,600,000 + 30 × 60,000 = 37,800,000, labelled GMT+10:30.
            Add(37800000, "Australia/LHI", "(GMT+10:30) LHI");
            Add(37800000, "Australia/Lord_Howe", "(GMT+10:30) Lord Howe");
            // 11 × 3,600,000 = 39,600,000, the same size as the first group but east of GMT.
            Add(39600000, "Antarctica/Macquarie", "(GMT+11:00) Macquarie");
            Add(39600000, "Asia/Anadyr", "(GMT+11:00) Anadyr");
            Add(39600000, "Asia/Kamchatka", "(GMT+11:00) Kamchatka");
            Add(39600000, "Asia/Magadan", "(GMT+11:00) Magadan");
            Add(39600000, "Pacific/Efate", "(GMT+11:00) Efate");
            Add(39600000, "Pacific/Guadalcanal", "(GMT+11:00) Guadalcanal");
            Add(39600000, "Pacific/Kosrae", "(GMT+11:00) Kosrae");
            Add(39600000, "Pacific/Noumea", "(GMT+11:00) Noumea");
            Add(39600000, "Pacific/Pohnpei", "(GMT+11:00) Pohnpei");
            Add(39600000, "Pacific/Ponape", "(GMT+11:00) Ponape");
            // 11 × 3,600,000 + 30 × 60,000 = 41,400,000, labelled GMT+11:30.
            Add(41400000, "Pacific/Norfolk", "(GMT+11:30) Norfolk");
            // 12 × 3,600,000 = 43,200,000, labelled GMT+12:00.
            Add(43200000, "Antarctica/McMurdo", "(GMT+12:00) McMurdo");
            Add(43200000, "Antarctica/South_Pole", "(GMT+12:00) South Pole");
            Add(43200000, "Pacific/Auckland", "(GMT+12:00) Auckland");
            Add(43200000, "Pacific/Fiji", "(GMT+12:00) Fiji");
            Add(43200000, "Pacific/Funafuti", "(GMT+12:00) Funafuti");
            Add(43200000, "Pacific/Kwajalein", "(GMT+12:00) Kwajalein");
            Add(43200000, "Pacific/Majuro", "(GMT+12:00) Majuro");
            Add(43200000, "Pacific/Nauru", "(GMT+12:00) Nauru");
            Add(43200000, "Pacific/Tarawa", "(GMT+12:00) Tarawa");
            Add(43200000, "Pacific/Wake", "(GMT+12:00) Wake");
            Add(43200000, "Pacific/Wallis", "(GMT+12:00) Wallis");
            // 43,200,000 + 45 × 60,000 = 45,900,000, labelled GMT+12:45.
            Add(45900000, "Pacific/Chatham", "(GMT+12:45) Chatham");
            // Offsets go past twelve hours: 13 × 3,600,000 = 46,800,000, labelled GMT+13:00.
            Add(46800000, "Pacific/Enderbury", "(GMT+13:00) Enderbury");
            Add(46800000, "Pacific/Tongatapu", "(GMT+13:00) Tongatapu");
            // 14 × 3,600,000 = 50,400,000 is the largest offset, so this entry is the last item of
            // the sorted list and of both All properties.
            Add(50400000, "Pacific/Kiritimati", "(GMT+14:00) Kiritimati");
        }

        /// <summary>
        /// Looks a code up in the dictionary, so both entries kept off the list are still found by
        /// code; Get(UTC_CODE) returns the UTC entry. For an unregistered code, the fallback passed
        /// to DictionaryUtil.GetOrDefault is timeZones[0], which after the sort is the "(GMT-11:00)
        /// Apia" entry, not the "(none)" entry.
        /// </summary>
        public static MxTimeZone Get(string code)
        {
            // The fallback argument is evaluated on every call, even when the code is found. Init
            // leaves the list non-empty, so indexing [0] does not throw.
            return DictionaryUtil.GetOrDefault(timeZonesDictionary, code, timeZones[0]);
        }
    }
}
