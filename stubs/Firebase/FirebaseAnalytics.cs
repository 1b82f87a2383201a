// Stand-in for Firebase Analytics (Firebase.Analytics): a plain stand-in for running the game
// here. Events are not sent anywhere; each one is written to the log.
using System.Globalization;

namespace Firebase.Analytics
{
    /// <summary>One named value attached to an event: a string, an integer or a number.</summary>
    public class Parameter
    {
        public Parameter(string parameterName, string parameterValue)
        {
            Name = parameterName;
            Value = parameterValue;
        }

        public Parameter(string parameterName, long parameterValue)
        {
            Name = parameterName;
            Value = parameterValue;
        }

        public Parameter(string parameterName, double parameterValue)
        {
            Name = parameterName;
            Value = parameterValue;
        }

        public string Name { get; }

        /// <summary>A string, a long or a double, as given to the constructor.</summary>
        public object Value { get; }

        public override string ToString()
        {
            return Name + "=" + System.Convert.ToString(Value, CultureInfo.InvariantCulture);
        }
    }

    public static class FirebaseAnalytics
    {
        public static void LogEvent(string name, string parameterName, string parameterValue)
        {
            LogEvent(name, new Parameter(parameterName, parameterValue));
        }

        public static void LogEvent(string name, string parameterName, long parameterValue)
        {
            LogEvent(name, new Parameter(parameterName, parameterValue));
        }

        public static void LogEvent(string name, string parameterName, double parameterValue)
        {
            LogEvent(name, new Parameter(parameterName, parameterValue));
        }

        public static void LogEvent(string name, params Parameter[] parameters)
        {
            UnityEngine.Debug.Log("[Firebase] " + name + " (" + string.Join(", ", (object[])parameters ?? new object[0]) + ")");
        }
    }
}
