// Stand-in for Firebase Analytics (Firebase.Analytics): a plain stand-in for running the game
// here. Events are not sent anywhere; each one is kept in FirebaseAnalytics.Events and written
// to the log.
using System.Collections.Generic;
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

    /// <summary>One logged event: its name and its parameters in the order given.</summary>
    public class LoggedEvent
    {
        public LoggedEvent(string name, Parameter[] parameters)
        {
            Name = name;
            Parameters = parameters;
        }

        public string Name { get; }

        public Parameter[] Parameters { get; }

        public override string ToString()
        {
            return Name + " (" + string.Join(", ", (IEnumerable<Parameter>)Parameters) + ")";
        }
    }

    public static class FirebaseAnalytics
    {
        private static readonly object gate = new object();

        /// <summary>Every event logged since start (or since the list was cleared), oldest first.</summary>
        public static readonly List<LoggedEvent> Events = new List<LoggedEvent>();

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
            LoggedEvent logged = new LoggedEvent(name, (Parameter[])(parameters ?? new Parameter[0]).Clone());
            lock (gate)
            {
                Events.Add(logged);
            }
            UnityEngine.Debug.Log("[Firebase] " + logged);
        }
    }
}
