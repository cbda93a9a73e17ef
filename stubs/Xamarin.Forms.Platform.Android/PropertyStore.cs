// Stand-in for the properties store of Xamarin.Forms.Platform.Android: Application.Properties kept in $ANDROID_DATA/PropertyStore.forms.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Xamarin.Forms.Internals;

namespace Xamarin.Forms.Platform.Android
{
    /// <summary>
    /// Keeps the values as JSON, with a type code for each, in the folder named by ANDROID_DATA.
    /// The platform's store instead writes the dictionary to the app's isolated storage with a
    /// DataContractSerializer.
    /// </summary>
    internal sealed class PropertyStore : IDeserializer
    {
        private const string FileName = "PropertyStore.forms";

        // Each value is kept with its type code, so it reads back as the same type.
        public Task<IDictionary<string, object>> DeserializePropertiesAsync()
        {
            IDictionary<string, object> properties = new Dictionary<string, object>();
            var path = StorePath();
            if (!File.Exists(path))
            {
                return Task.FromResult(properties);
            }

            JObject stored;
            using (var reader = new JsonTextReader(new StringReader(File.ReadAllText(path))) { DateParseHandling = DateParseHandling.None })
            {
                stored = JObject.Load(reader);
            }
            foreach (var entry in stored.Properties())
            {
                var code = (TypeCode)Enum.Parse(typeof(TypeCode), (string)entry.Value["type"]);
                var text = (string)entry.Value["value"];
                properties[entry.Name] = Read(code, text);
            }
            return Task.FromResult(properties);
        }

        // Values that are not primitive (or DateTime) are left out, as Android's store cannot keep them.
        public Task SerializePropertiesAsync(IDictionary<string, object> properties)
        {
            var stored = new JObject();
            foreach (var pair in properties)
            {
                var code = pair.Value == null ? TypeCode.Empty : Type.GetTypeCode(pair.Value.GetType());
                if (code == TypeCode.Object || code == TypeCode.DBNull)
                {
                    continue;
                }
                stored[pair.Key] = new JObject
                {
                    ["type"] = code.ToString(),
                    ["value"] = Write(code, pair.Value)
                };
            }

            var path = StorePath();
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path, stored.ToString(Formatting.Indented));
            return Task.CompletedTask;
        }

        // Read at each call: the launcher points it at the device's private folder.
        private static string StorePath()
        {
            var data = Environment.GetEnvironmentVariable("ANDROID_DATA");
            if (string.IsNullOrEmpty(data))
            {
                throw new InvalidOperationException("ANDROID_DATA is not set: the app has no private folder.");
            }
            return Path.Combine(data, FileName);
        }

        private static string Write(TypeCode code, object value)
        {
            switch (code)
            {
                case TypeCode.Empty:
                    return null;
                case TypeCode.DateTime:
                    return ((DateTime)value).ToString("o", CultureInfo.InvariantCulture);
                case TypeCode.Double:
                    return ((double)value).ToString("R", CultureInfo.InvariantCulture);
                case TypeCode.Single:
                    return ((float)value).ToString("R", CultureInfo.InvariantCulture);
                default:
                    return Convert.ToString(value, CultureInfo.InvariantCulture);
            }
        }

        private static object Read(TypeCode code, string text)
        {
            switch (code)
            {
                case TypeCode.Empty:
                    return null;
                case TypeCode.DateTime:
                    return DateTime.Parse(text, CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind);
                default:
                    return Convert.ChangeType(text, code, CultureInfo.InvariantCulture);
            }
        }
    }
}
