// Stand-in for the Windows registry (Microsoft.Win32.Registry and RegistryKey), which .NET does
// not provide off Windows. Each hive is a JSON file, LocalMachine.json or CurrentUser.json, in the
// folder Registry under LocalApplicationData: one object mapping each key path, with backslashes,
// to an object of value names and values. Key paths and value names match ignoring case, as on
// Windows. It holds only the members this code calls, and reads the file at every call.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json;

namespace Microsoft.Win32
{
    internal enum RegistryValueKind
    {
        String = 1
    }

    internal static class Registry
    {
        public static readonly RegistryKey LocalMachine = new RegistryKey(nameof(LocalMachine), string.Empty);
        public static readonly RegistryKey CurrentUser = new RegistryKey(nameof(CurrentUser), string.Empty);
    }

    internal sealed class RegistryKey : IDisposable
    {
        private readonly string _hiveName;
        private readonly string _path;

        internal RegistryKey(string hiveName, string path)
        {
            _hiveName = hiveName;
            _path = path;
        }

        /// <summary>
        /// Null when the key is absent.
        /// </summary>
        public RegistryKey? OpenSubKey(string name)
        {
            var path = SubKeyPath(name);
            return LoadHive().ContainsKey(path) ? new RegistryKey(_hiveName, path) : null;
        }

        public RegistryKey CreateSubKey(string name, bool writable)
        {
            var path = SubKeyPath(name);
            var hive = LoadHive();
            if (!hive.ContainsKey(path))
            {
                hive[path] = new Dictionary<string, object?>(StringComparer.OrdinalIgnoreCase);
                SaveHive(hive);
            }

            return new RegistryKey(_hiveName, path);
        }

        public object? GetValue(string name)
        {
            return GetValue(name, null);
        }

        public object? GetValue(string name, object? defaultValue)
        {
            return LoadHive().TryGetValue(_path, out var values) && values.TryGetValue(name, out var value) ? value : defaultValue;
        }

        public void SetValue(string name, object value, RegistryValueKind valueKind)
        {
            var hive = LoadHive();
            if (!hive.TryGetValue(_path, out var values))
            {
                values = hive[_path] = new Dictionary<string, object?>(StringComparer.OrdinalIgnoreCase);
            }

            values[name] = value;
            SaveHive(hive);
        }

        public string[] GetValueNames()
        {
            return LoadHive().TryGetValue(_path, out var values) ? values.Keys.ToArray() : Array.Empty<string>();
        }

        /// <summary>
        /// Throws when the value is absent, as the registry does.
        /// </summary>
        public void DeleteValue(string name)
        {
            var hive = LoadHive();
            if (!hive.TryGetValue(_path, out var values) || !values.Remove(name))
            {
                throw new ArgumentException($"No value named {name} under {_path}.");
            }

            SaveHive(hive);
        }

        public void Close()
        {
        }

        public void Dispose()
        {
        }

        private string SubKeyPath(string name)
        {
            return _path.Length == 0 ? name : _path + "\\" + name;
        }

        private string HiveFilePath()
        {
            var folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Registry");
            return Path.Combine(folder, _hiveName + ".json");
        }

        private Dictionary<string, Dictionary<string, object?>> LoadHive()
        {
            var hive = new Dictionary<string, Dictionary<string, object?>>(StringComparer.OrdinalIgnoreCase);
            var filePath = HiveFilePath();
            if (File.Exists(filePath))
            {
                // Strings stay strings: a time written as text must not come back as a DateTime.
                var keys = JsonConvert.DeserializeObject<Dictionary<string, Dictionary<string, object?>>>(
                    File.ReadAllText(filePath), new JsonSerializerSettings { DateParseHandling = DateParseHandling.None });
                foreach (var key in keys ?? new Dictionary<string, Dictionary<string, object?>>())
                {
                    hive[key.Key] = new Dictionary<string, object?>(key.Value, StringComparer.OrdinalIgnoreCase);
                }
            }

            return hive;
        }

        private void SaveHive(Dictionary<string, Dictionary<string, object?>> hive)
        {
            var filePath = HiveFilePath();
            Directory.CreateDirectory(Path.GetDirectoryName(filePath)!);
            File.WriteAllText(filePath, JsonConvert.SerializeObject(hive, Formatting.Indented));
        }
    }
}
