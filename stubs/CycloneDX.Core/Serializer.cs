// Stub of CycloneDX.Core (not served): JSON reading and writing of a bill of materials.
using CycloneDX.Models;
using Newtonsoft.Json;

namespace CycloneDX.Json
{
    public static class Serializer
    {
        private static readonly JsonSerializerSettings settings = new JsonSerializerSettings
        {
            Formatting = Formatting.Indented,
            DateFormatString = "yyyy-MM-ddTHH:mm:ssZ",
            DateTimeZoneHandling = DateTimeZoneHandling.Utc,
            ObjectCreationHandling = ObjectCreationHandling.Replace,
        };

        public static string Serialize(Bom bom) => JsonConvert.SerializeObject(bom, settings);

        public static Bom Deserialize(string jsonString)
        {
            var bom = JsonConvert.DeserializeObject<Bom>(jsonString, settings);
            if (bom != null)
            {
                FillLists(bom);
            }
            return bom;
        }

        // Lists absent from the JSON are read as empty ones, as the model starts them.
        private static void FillLists(Bom bom)
        {
            bom.Components ??= new List<Component>();
            bom.Dependencies ??= new List<Dependency>();
            foreach (var component in bom.Components)
            {
                FillLists(component);
            }
            foreach (var dependency in bom.Dependencies)
            {
                dependency.Dependencies ??= new List<Dependency>();
            }
        }

        private static void FillLists(Component component)
        {
            component.Hashes ??= new List<Hash>();
            component.Licenses ??= new List<LicenseChoice>();
            component.Properties ??= new List<Property>();
            component.Components ??= new List<Component>();
            foreach (var child in component.Components)
            {
                FillLists(child);
            }
        }
    }
}
