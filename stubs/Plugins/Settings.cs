// Stand-in for Xam.Plugins.Settings (not served here): CrossSettings.Current keeps each value in a
// file under LocalApplicationData, so that it outlives a restart, as Android's preferences do.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Plugin.Settings.Abstractions;

namespace Plugin.Settings.Abstractions
{
    public interface ISettings
    {
        T GetValueOrDefault<T>(string key, T defaultValue);
        bool AddOrUpdateValue<T>(string key, T value);
    }
}

namespace Plugin.Settings
{
    public static class CrossSettings
    {
        public static ISettings Current { get; } = new FileSettings();
    }

    class FileSettings : ISettings
    {
        readonly object gate = new object();
        string loadedPath;
        Dictionary<string, string> values;

        static string FilePath => Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "settings.txt");

        Dictionary<string, string> Values()
        {
            var path = FilePath;
            if (path != loadedPath)
            {
                loadedPath = path;
                values = File.Exists(path)
                    ? File.ReadAllLines(path).Select(l => l.Split(new[] { '\t' }, 2)).ToDictionary(p => p[0], p => p[1])
                    : new Dictionary<string, string>();
            }
            return values;
        }

        public T GetValueOrDefault<T>(string key, T defaultValue)
        {
            lock (gate)
            {
                string text;
                return Values().TryGetValue(key, out text) ? (T)Convert.ChangeType(text, typeof(T)) : defaultValue;
            }
        }

        public bool AddOrUpdateValue<T>(string key, T value)
        {
            lock (gate)
            {
                var all = Values();
                all[key] = Convert.ToString(value);
                Directory.CreateDirectory(Path.GetDirectoryName(loadedPath));
                File.WriteAllLines(loadedPath, all.Select(p => p.Key + "\t" + p.Value));
                return true;
            }
        }
    }
}
