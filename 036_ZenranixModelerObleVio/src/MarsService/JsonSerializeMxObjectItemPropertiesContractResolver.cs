/*
 * Json.NET contract resolver that writes property names in camelCase. On MxObjectItem it leaves
 * out the "properties" member unless the wrapped object's runtime type has public properties that
 * MxObject does not already have. A model that only carries the base fields is then sent without
 * "properties". The reading converter rebuilds such a model as a default instance.
 */
using System;
using System.Linq;
using System.Reflection;
using Zenranix.Modeler.ObleVio.MarsService.Model;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace Zenranix.Modeler.ObleVio.MarsService
{
    public class JsonSerializeMxObjectItemPropertiesContractResolver : CamelCasePropertyNamesContractResolver
    {
        public static readonly JsonSerializeMxObjectItemPropertiesContractResolver Instance = new JsonSerializeMxObjectItemPropertiesContractResolver();

        protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
        {
            var property = base.CreateProperty(member, memberSerialization);

            // The name is compared after camel-casing, so this matches the C# property Properties
            // declared on MxObjectItem.
            if (property.DeclaringType == typeof(MxObjectItem) && property.PropertyName == "properties")
            {
                property.ShouldSerialize = instance =>
                                           {
                                               var obj = instance as MxObjectItem;
                                               var baseProperties = typeof(MxObject).GetProperties().Select(p => p.Name);

                                               // Compares names only. A subclass that adds even one
                                               // public property, such as a message template, makes
                                               // the member serialize.
                                               return obj.Value
                                                         .GetType()
                                                         .GetProperties()
                                                         .Select(p => p.Name)
                                                         .Any(p => !baseProperties.Contains(p));
                                           };
            }

            return property;
        }
    }
}
