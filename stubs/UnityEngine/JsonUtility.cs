// Stand-in for Unity's UnityEngine.JsonUtility, through Newtonsoft.Json with Unity's rules: public
// and [SerializeField] fields are written and read, properties are not, [NonSerialized] fields
// are skipped, and so are fields whose class is neither [Serializable] nor a Unity type. A field
// holding a Unity object (an asset: sprite, prefab, data asset) is written as the asset's name and
// read back through AssetResolver, which the host sets; a data asset may also be written inline.
// As Unity's serializer does, what it reads never holds a null string, list or serializable class:
// those come back empty.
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
            return (T)FromJson(json, typeof(T));
        }

        /// <summary>Text that is not JSON throws ArgumentException, as Unity's parser does.</summary>
        public static object FromJson(string json, Type type)
        {
            object temp_result;
            try
            {
                temp_result = JsonConvert.DeserializeObject(json, type, s_settings);
            }
            catch (JsonReaderException e)
            {
                throw new ArgumentException("JSON parse error: " + e.Message, e);
            }
            FillEmpty(temp_result, 0);
            return temp_result;
        }

        public static void FromJsonOverwrite(string json, object objectToOverwrite)
        {
            JsonConvert.PopulateObject(json, objectToOverwrite, s_settings);
            FillEmpty(objectToOverwrite, 0);
        }

        /// <summary>Gives null serialized strings, lists, arrays and serializable classes empty values.</summary>
        static void FillEmpty(object a_target, int a_depth)
        {
            if (a_target == null || a_depth > 10) return;
            for (var temp_type = a_target.GetType(); temp_type != null && temp_type != typeof(object); temp_type = temp_type.BaseType)
            {
                foreach (var temp_field in temp_type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).Where(IsSerialized))
                {
                    var temp_fieldType = temp_field.FieldType;
                    var temp_value = temp_field.GetValue(a_target);
                    if (temp_value == null)
                    {
                        if (temp_fieldType == typeof(string)) temp_value = "";
                        else if (temp_fieldType.IsArray) temp_value = Array.CreateInstance(temp_fieldType.GetElementType(), 0);
                        else if (typeof(Object).IsAssignableFrom(temp_fieldType) || temp_fieldType.IsAbstract || temp_fieldType.GetConstructor(Type.EmptyTypes) == null) continue;
                        else temp_value = Activator.CreateInstance(temp_fieldType);
                        temp_field.SetValue(a_target, temp_value);
                    }
                    if (temp_value is System.Collections.IList && !(temp_value is Array))
                    {
                        foreach (var temp_item in (System.Collections.IList)temp_value) FillEmpty(temp_item, a_depth + 1);
                    }
                    else if (!temp_fieldType.IsValueType && temp_fieldType != typeof(string) && !(temp_value is Object)) FillEmpty(temp_value, a_depth + 1);
                }
            }
        }

        public static string ToJson(object obj)
        {
            return JsonConvert.SerializeObject(obj, Formatting.None, s_settings);
        }
    }
}
