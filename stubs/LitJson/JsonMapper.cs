// Stand-in for LitJson (JsonMapper, JsonData, JsonWriter, the importer and exporter delegates):
// parsing is handed on to Newtonsoft.Json; ToObject<T> sets T's public fields, readonly ones too,
// converting values through the registered importers.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace LitJson
{
    public delegate void ExporterFunc<T>(T obj, JsonWriter writer);

    public delegate TValue ImporterFunc<TJson, TValue>(TJson input);

    /// <summary>
    /// Writes JSON text, as an exporter is given to write a value with.
    /// </summary>
    public class JsonWriter
    {
        private readonly StringBuilder _text = new StringBuilder();

        public void Write(double number)
        {
            _text.Append(number.ToString("R", CultureInfo.InvariantCulture));
        }

        public override string ToString()
        {
            return _text.ToString();
        }
    }

    /// <summary>
    /// A parsed JSON value: an array or object indexed by position (an object's properties in
    /// order) or by key.
    /// </summary>
    public class JsonData
    {
        private readonly JToken _token;

        internal JsonData(JToken inToken)
        {
            _token = inToken;
        }

        public int Count
        {
            get { return ((JContainer)_token).Count; }
        }

        public JsonData this[int index]
        {
            get { return new JsonData(_token is JObject obj ? obj.Properties().ElementAt(index).Value : _token[index]); }
        }

        public JsonData this[string key]
        {
            get { return new JsonData(_token[key]); }
        }

        public string ToJson()
        {
            return _token.ToString(Formatting.None);
        }
    }

    public static class JsonMapper
    {
        private static readonly Dictionary<Type, Action<object, JsonWriter>> _exporters = new Dictionary<Type, Action<object, JsonWriter>>();
        private static readonly Dictionary<(Type, Type), Func<object, object>> _importers = new Dictionary<(Type, Type), Func<object, object>>();

        public static void RegisterExporter<T>(ExporterFunc<T> exporter)
        {
            _exporters[typeof(T)] = (obj, writer) => exporter((T)obj, writer);
        }

        /// <summary>
        /// Converts a JSON value read as TJson into a TValue field.
        /// </summary>
        public static void RegisterImporter<TJson, TValue>(ImporterFunc<TJson, TValue> importer)
        {
            _importers[(typeof(TJson), typeof(TValue))] = input => importer((TJson)input);
        }

        public static JsonData ToObject(string json)
        {
            return new JsonData(Parse(json));
        }

        /// <summary>
        /// Makes a T and sets each public field named by a key of the JSON object.
        /// </summary>
        public static T ToObject<T>(string json)
        {
            object result = Activator.CreateInstance(typeof(T), true);

            foreach (JProperty property in ((JObject)Parse(json)).Properties())
            {
                FieldInfo field = typeof(T).GetField(property.Name, BindingFlags.Instance | BindingFlags.Public);
                if (field != null)
                    field.SetValue(result, ImportValue(property.Value, field.FieldType));
            }

            return (T)result;
        }

        private static JToken Parse(string inJson)
        {
            using (var reader = new JsonTextReader(new StringReader(inJson)) { DateParseHandling = DateParseHandling.None })
                return JToken.ReadFrom(reader);
        }

        /// <summary>
        /// Reads the value as LitJson does (int, long, double, string, bool), then converts it to
        /// the field's type: as it is, through a registered importer, or by a plain conversion.
        /// </summary>
        private static object ImportValue(JToken inToken, Type inType)
        {
            object value = ((JValue)inToken).Value;
            if (value is long number && number >= int.MinValue && number <= int.MaxValue)
                value = (int)number;

            if (value == null || inType.IsInstanceOfType(value))
                return value;

            if (_importers.TryGetValue((value.GetType(), inType), out var importer))
                return importer(value);

            return inType.IsEnum ? Enum.ToObject(inType, value) : Convert.ChangeType(value, inType, CultureInfo.InvariantCulture);
        }
    }
}
