// Stand-in for UnityEngine.JsonUtility: JSON as Unity's serializer sees an object (public fields and
// [SerializeField] ones, nested [Serializable] classes, lists and arrays; no properties), through Newtonsoft.Json.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace UnityEngine
{
    public static class JsonUtility
    {
        private static readonly JsonSerializerSettings _settings = new JsonSerializerSettings
        {
            ContractResolver = new UnityContractResolver(),
            ObjectCreationHandling = ObjectCreationHandling.Replace,
            MissingMemberHandling = MissingMemberHandling.Ignore,
        };

        public static string ToJson(object obj, bool prettyPrint = false) =>
            obj == null ? string.Empty : JsonConvert.SerializeObject(obj, prettyPrint ? Formatting.Indented : Formatting.None, _settings);

        /// <summary>
        /// Unity accepts only an object type here and throws for a top-level array or primitive.
        /// This stub hands any type to Newtonsoft.
        /// </summary>
        public static T FromJson<T>(string json) => (T)FromJson(json, typeof(T));

        /// <summary> A new object of the type (made by its default constructor) with the fields the JSON names; the others keep their initial values. </summary>
        public static object FromJson(string json, Type type) =>
            string.IsNullOrEmpty(json) ? null : JsonConvert.DeserializeObject(json, type, _settings);

        private sealed class UnityContractResolver : DefaultContractResolver
        {
            /// <summary> The fields Unity serializes: public or [SerializeField], not static/readonly/[NonSerialized], of a type it serializes; base types' too. </summary>
            protected override List<MemberInfo> GetSerializableMembers(Type objectType)
            {
                var fields = new List<MemberInfo>();
                for (var type = objectType; type != null && type != typeof(object); type = type.BaseType)
                    fields.InsertRange(0, type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .Where(f => (f.IsPublic || f.IsDefined(typeof(SerializeField))) && !f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute)) && IsSerializable(f.FieldType)));
                return fields;
            }

            protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
            {
                var property = base.CreateProperty(member, memberSerialization);
                property.Readable = property.Writable = true;
                property.ValueProvider = new NoNullValueProvider(property.ValueProvider, ((FieldInfo)member).FieldType);
                return property;
            }

            protected override JsonObjectContract CreateObjectContract(Type objectType)
            {
                var contract = base.CreateObjectContract(objectType);
                contract.DefaultCreator = () => Create(objectType);
                contract.DefaultCreatorNonPublic = false;
                return contract;
            }

            private static bool IsSerializable(Type inType)
            {
                if (inType.IsArray)
                    return inType.GetArrayRank() == 1 && IsSerializableElement(inType.GetElementType());
                if (inType.IsGenericType && inType.GetGenericTypeDefinition() == typeof(List<>))
                    return IsSerializableElement(inType.GetGenericArguments()[0]);
                return IsSerializableElement(inType);
            }

            private static bool IsSerializableElement(Type inType) =>
                inType.IsPrimitive || inType.IsEnum || inType == typeof(string) ||
                (inType.IsDefined(typeof(SerializableAttribute), false) && !inType.IsGenericType && !inType.IsAbstract && inType.Assembly != typeof(object).Assembly);
        }

        /// <summary> Unity's serializer writes no nulls: an empty string, list or array, or a new object stands for one. </summary>
        private sealed class NoNullValueProvider : IValueProvider
        {
            private readonly IValueProvider _inner;
            private readonly Type _type;

            public NoNullValueProvider(IValueProvider inInner, Type inType) { _inner = inInner; _type = inType; }

            public void SetValue(object target, object value) => _inner.SetValue(target, value);

            public object GetValue(object target) => _inner.GetValue(target) ??
                (_type == typeof(string) ? string.Empty : _type.IsArray ? Array.CreateInstance(_type.GetElementType(), 0) : Create(_type));
        }

        /// <summary> As Unity, an object is made by its default constructor, public or not (or bare if it has none). </summary>
        private static object Create(Type inType) =>
            inType.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) is ConstructorInfo constructor
                ? constructor.Invoke(null) : RuntimeHelpers.GetUninitializedObject(inType);
    }
}
