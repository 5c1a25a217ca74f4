// Stand-in for SecPlayerPrefs: a plain key=value file in the working directory, read on each call.
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace SecPlayerPrefs
{
    public static class SecurePlayerPrefs
    {
        private const string FileName = "prefs.txt";

        public static bool HasKey(string key) => Read().ContainsKey(key);

        public static int GetInt(string key) => Read().TryGetValue(key, out string value) ? int.Parse(value) : 0;

        public static bool GetBool(string key) => GetInt(key) == 1;

        public static void SetBool(string key, bool value) => SetInt(key, value ? 1 : 0);

        public static void SetInt(string key, int value)
        {
            Dictionary<string, string> values = Read();
            values[key] = value.ToString();
            File.WriteAllLines(FileName, values.Select(pair => pair.Key + "=" + pair.Value));
        }

        private static Dictionary<string, string> Read() => !File.Exists(FileName)
            ? new Dictionary<string, string>()
            : File.ReadAllLines(FileName).Select(line => line.Split('=', 2)).ToDictionary(p => p[0], p => p[1]);
    }
}
