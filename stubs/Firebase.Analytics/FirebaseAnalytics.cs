// Stand-in for Firebase Analytics (an analytics service): LogEvent prints
// `[analytics] <event> <name>=<value> ...` in the order given.
using System;
using System.Linq;

namespace Firebase.Analytics
{
    public class Parameter
    {
        internal readonly string name;
        internal readonly object value;
        public Parameter(string name, string value) { this.name = name; this.value = value; }
        public Parameter(string name, long value) { this.name = name; this.value = value; }
    }

    public static class FirebaseAnalytics
    {
        /// <summary>
        /// Empty here, so the flag is ignored and LogEvent prints whether collection was enabled or
        /// not.
        /// </summary>
        public static void SetAnalyticsCollectionEnabled(bool enabled) { }
        public static void LogEvent(string name) => LogEvent(name, new Parameter[0]);
        public static void LogEvent(string name, params Parameter[] parameters) =>
            Console.WriteLine(string.Join(" ", new[] { "[analytics] " + name }.Concat(parameters.Select(p => p.name + "=" + p.value))));
    }
}
