// Stand-in for Unity's UnityEngine.JsonUtility, through Newtonsoft.Json with Unity's rules: public
// and [SerializeField] fields are written and read, properties are not, [NonSerialized] fields
// are skipped, and so are fields whose class is neither [Serializable] nor a Unity type. A field
// holding a Unity object (an asset: sprite, prefab, data asset) is written as the asset's name and
// read back through AssetResolver, which the host sets; a data asset may also be written inline.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace UnityEngine
{
    public static class JsonUtility
    {
        class UnityFieldsResolver : DefaultContractResolver
        {
            protected override List<MemberInfo> GetSerializableMembers(Type objectType)
            {
                var temp_fields = new List<MemberInfo>();
                for (var temp_type = objectType; temp_type != null && temp_type != typeof(object); temp_type = temp_type.BaseType)
                {
                    temp_fields.InsertRange(0, temp_type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .Where(IsSerialized));
                }
                return temp_fields;
            }

            protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
            {
                var temp_property = base.CreateProperty(member, memberSerialization);
                temp_property.Readable = true;
                temp_property.Writable = true;
                return temp_property;
            }
        }

        class AssetReferenceConverter : JsonConverter
        {
            public override bool CanConvert(Type objectType)
            {
                return typeof(Object).IsAssignableFrom(objectType);
            }

            public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
            {
                if (reader.TokenType == JsonToken.Null) return null;
                if (reader.TokenType == JsonToken.String)
                {
                    return AssetResolver == null ? null : AssetResolver(objectType, (string)reader.Value);
                }
                var temp_asset = CreateUnityObject(objectType);
                serializer.Populate(reader, temp_asset);
                return temp_asset;
            }

            public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
            {
                writer.WriteValue(((Object)value).name);
            }
        }

        /// <summary>Finds an asset of a type by its name (set by the host).</summary>
        internal static Func<Type, string, Object> AssetResolver;

        static readonly JsonSerializerSettings s_settings = new JsonSerializerSettings
        {
            ContractResolver = new UnityFieldsResolver(),
            Converters = { new AssetReferenceConverter() },
            ObjectCreationHandling = ObjectCreationHandling.Replace,
            ReferenceLoopHandling = ReferenceLoopHandling.Ignore
        };

        internal static bool IsSerialized(FieldInfo a_field)
        {
            if (a_field.IsNotSerialized || a_field.IsInitOnly || a_field.IsLiteral) return false;
            if (!a_field.IsPublic && a_field.GetCustomAttribute<SerializeField>() == null) return false;
            if (a_field.Name.Contains("<")) return false;
            var temp_type = a_field.FieldType;
            if (temp_type.IsArray) temp_type = temp_type.GetElementType();
            else if (temp_type.IsGenericType && temp_type.GetGenericTypeDefinition() == typeof(List<>)) temp_type = temp_type.GetGenericArguments()[0];
            return temp_type.IsPrimitive || temp_type.IsEnum || temp_type == typeof(string) || temp_type.IsSerializable
                || typeof(Object).IsAssignableFrom(temp_type) || temp_type.Namespace == "UnityEngine";
        }

        /// <summary>Makes a ScriptableObject or other Unity object as Unity would.</summary>
        static object CreateUnityObject(Type a_type)
        {
            if (typeof(ScriptableObject).IsAssignableFrom(a_type)) return ScriptableObject.CreateInstance(a_type);
            return Activator.CreateInstance(a_type, true);
        }

        public static T FromJson<T>(string json)
        {
            return JsonConvert.DeserializeObject<T>(json, s_settings);
        }

        public static object FromJson(string json, Type type)
        {
            return JsonConvert.DeserializeObject(json, type, s_settings);
        }

        public static void FromJsonOverwrite(string json, object objectToOverwrite)
        {
            JsonConvert.PopulateObject(json, objectToOverwrite, s_settings);
        }

        public static string ToJson(object obj)
        {
            return ToJson(obj, false);
        }

        public static string ToJson(object obj, bool prettyPrint)
        {
            return JsonConvert.SerializeObject(obj, prettyPrint ? Formatting.Indented : Formatting.None, s_settings);
        }
    }
}
