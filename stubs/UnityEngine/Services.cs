// Stand-in for UnityEngine's static services: Time, Debug, Application, PlayerPrefs, plus
// WaitForSeconds and SerializeField. PlayerPrefs are kept in PlayerPrefs.txt in the working folder.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
    }

    public static class Debug
    {
        /// <summary>
        /// Writes to standard error, as the player's log.
        /// </summary>
        public static void Log(object message)
        {
            Console.Error.WriteLine(message);
        }
    }

    public static class Application
    {
        public static int targetFrameRate;

        public static void Quit()
        {
            Engine.quit = true;
        }
    }

    public class WaitForSeconds
    {
        internal readonly float m_seconds;

        public WaitForSeconds(float seconds)
        {
            m_seconds = seconds;
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }

    public static class PlayerPrefs
    {
        private const string m_file = "PlayerPrefs.txt";
        private static Dictionary<string, string> m_values;

        public static int GetInt(string key, int defaultValue)
        {
            return values().TryGetValue("int " + key, out string value) ? int.Parse(value) : defaultValue;
        }

        public static string GetString(string key, string defaultValue)
        {
            return values().TryGetValue("string " + key, out string value) ? value : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            set("int " + key, value.ToString());
        }

        public static void SetString(string key, string value)
        {
            set("string " + key, value);
        }

        public static void DeleteAll()
        {
            values().Clear();
            save();
        }

        // Each line of the file is a kind and key, a tab, then the value.
        private static Dictionary<string, string> values()
        {
            if (m_values == null)
            {
                m_values = new Dictionary<string, string>();
                if (File.Exists(m_file))
                {
                    foreach (string line in File.ReadAllLines(m_file))
                    {
                        string[] parts = line.Split('\t', 2);
                        m_values[parts[0]] = parts[1];
                    }
                }
            }
            return m_values;
        }

        private static void set(string key, string value)
        {
            values()[key] = value;
            // Each set rewrites the whole file at once; Unity keeps changes in memory until
            // PlayerPrefs.Save or quit.
            save();
        }

        private static void save()
        {
            var lines = new List<string>();
            foreach (KeyValuePair<string, string> pair in values())
            {
                lines.Add(pair.Key + "\t" + pair.Value);
            }
            File.WriteAllLines(m_file, lines);
        }
    }
}
