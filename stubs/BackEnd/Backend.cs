// Stand-in of the BackEnd server SDK for running the game here: the entry point, the call result
// and the parameter bag. The "server" is BackendServer, an in-memory store saved to a JSON file.
using System;
using System.Collections.Generic;
using System.Globalization;
using LitJson;

namespace BackEnd
{
    public enum FederationType
    {
        Google
    }

    public static partial class Backend
    {
        public static readonly BackendUtils Utils = new BackendUtils();
        public static readonly BackendAndroid Android = new BackendAndroid();
        public static readonly BackendMember BMember = new BackendMember();
        public static readonly BackendGameInfo GameInfo = new BackendGameInfo();
        public static readonly BackendChart Chart = new BackendChart();

        public static bool IsInitialized { get; private set; }

        public static void Initialize(Action callback)
        {
            IsInitialized = true;
            callback?.Invoke();
        }
    }

    /// <summary>
    /// The answer of one server call: an HTTP-like status code, a message, the returned JSON text
    /// and the inDate of the row the call created or logged into (if any).
    /// </summary>
    public class BackendReturnObject
    {
        private string statusCode = "";
        private string message = "";
        private string returnValue = "";
        private string inDate = "";

        public BackendReturnObject()
        {
        }

        internal BackendReturnObject(string statusCode, string message, JsonData value, string inDate)
        {
            this.statusCode = statusCode;
            this.message = message ?? "";
            returnValue = value == null ? "" : BackendServer.ToText(value);
            this.inDate = inDate ?? "";
        }

        public bool IsSuccess() => statusCode.StartsWith("2", StringComparison.Ordinal);

        /// <summary>The return value parsed anew on each call; null when the call returned nothing.</summary>
        public JsonData GetReturnValuetoJSON() => returnValue.Length == 0 ? null : JsonMapper.ToObject(returnValue);

        public string GetReturnValue() => returnValue;
        public string GetInDate() => inDate;
        public string GetStatusCode() => statusCode;

        public void Clear()
        {
            statusCode = "";
            message = "";
            returnValue = "";
            inDate = "";
        }

        public override string ToString()
            => "StatusCode : " + statusCode + " Message : " + message + " ReturnValue : " + returnValue;
    }

    /// <summary>
    /// Column values for a server call, kept typed DynamoDB-style: {"S":..}, {"N":..}, {"BOOL":..},
    /// {"L":[..]}, {"M":{..}}. Adding a key again replaces its value.
    /// </summary>
    public class Param
    {
        internal readonly JsonData Values = BackendServer.NewObject();

        public void Add(string key, string value) => Set(key, S(value));
        public void Add(string key, int value) => Set(key, N(value));
        public void Add(string key, long value) => Set(key, N(value.ToString(CultureInfo.InvariantCulture)));
        public void Add(string key, double value) => Set(key, N(value.ToString("R", CultureInfo.InvariantCulture)));
        public void Add(string key, Param value) => Set(key, BackendServer.Obj("M", BackendServer.Copy((value ?? new Param()).Values)));
        public void Add(string key, Dictionary<string, int> value) => Set(key, BackendServer.Obj("M", Map(value, N)));
        public void Add(string key, Dictionary<string, string> value) => Set(key, BackendServer.Obj("M", Map(value, S)));
        public void Add(string key, string[] value) => Set(key, BackendServer.Obj("L", List(value, S)));
        public void Add(string key, int[] value) => Set(key, BackendServer.Obj("L", List(value, N)));

        private void Set(string key, JsonData typed) => Values[key ?? ""] = typed;

        private static JsonData S(string value)
            => value == null ? BackendServer.Obj("NULL", true) : BackendServer.Obj("S", value);

        private static JsonData N(int value) => N(value.ToString(CultureInfo.InvariantCulture));

        private static JsonData N(string number) => BackendServer.Obj("N", number);

        private static JsonData Map<T>(Dictionary<string, T> items, Func<T, JsonData> typed)
        {
            JsonData map = BackendServer.NewObject();
            foreach (KeyValuePair<string, T> pair in items ?? new Dictionary<string, T>())
            {
                map[pair.Key] = typed(pair.Value);
            }
            return map;
        }

        private static JsonData List<T>(T[] items, Func<T, JsonData> typed)
        {
            JsonData list = BackendServer.NewArray();
            foreach (T item in items ?? new T[0])
            {
                list.Add(typed(item));
            }
            return list;
        }
    }
}

namespace BackEnd.Util
{
    // Some game scripts say `using BackEnd.Util;` without using anything from it; this keeps the
    // namespace present.
    internal static class BackendUtilNamespace
    {
    }
}
