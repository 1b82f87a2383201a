// Stand-in of the BackEnd server SDK for running the game here: the "server" itself, an in-memory
// JSON store seeded from server.json and saved to backend_server.json in the data folder.
using System;
using System.Globalization;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using LitJson;

namespace BackEnd
{
    /// <summary>
    /// Holds what the server knows: the settings (version, adminPosts, coupons, charts), the
    /// accounts (with their received admin posts, user posts and used coupons), the game tables
    /// (table name → rows), the logs, the device id and the saved session. Loaded on first use,
    /// saved after every change. Calls run one at a time under <see cref="Run"/>, and fail while the
    /// device is offline (Engine.Reachability).
    /// </summary>
    internal static class BackendServer
    {
        private static readonly object gate = new object();
        private static JsonData root;
        private static string current;
        private static string loadedPath;

        internal static string SavePath => Path.Combine(UnityEngine.Application.persistentDataPath, "backend_server.json");

        internal static JsonData Root => root;

        /// <summary>The logged-in account, or null.</summary>
        internal static JsonData CurrentAccount => current == null ? null : Find("inDate", current);

        internal static BackendReturnObject Run(Func<BackendReturnObject> call)
        {
            if (UnityEngine.Application.internetReachability == UnityEngine.NetworkReachability.NotReachable)
            {
                return Fail("408", "RequestTimeout: the device is offline");
            }
            lock (gate)
            {
                Load();
                return call();
            }
        }

        /// <summary>Runs a call that needs a logged-in account; 401 when nobody is logged in.</summary>
        internal static BackendReturnObject AsUser(Func<JsonData, BackendReturnObject> call)
            => Run(() => CurrentAccount == null ? NotLoggedIn() : call(CurrentAccount));

        private static void Load()
        {
            string path = SavePath;
            if (root != null && loadedPath == path)
            {
                return;
            }
            loadedPath = path;
            root = File.Exists(path) ? JsonMapper.ToObject(File.ReadAllText(path)) : ReadSettings();
            foreach (string list in new[] { "adminPosts", "coupons", "charts", "accounts", "logs" })
            {
                if (!root.ContainsKey(list) || root[list] == null)
                {
                    root[list] = NewArray();
                }
            }
            if (!root.ContainsKey("tables") || root["tables"] == null || !root["tables"].IsObject)
            {
                root["tables"] = NewObject();
            }
            current = Str(root, "session");
        }

        /// <summary>The settings server.json, which Stubs.csproj copies beside the binaries.</summary>
        private static JsonData ReadSettings()
            => JsonMapper.ToObject(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "server.json")));

        internal static void Save()
        {
            string path = SavePath;
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path + ".tmp", ToText(root));
            File.Move(path + ".tmp", path, true);
        }

        internal static void LogIn(JsonData account) => current = Str(account, "inDate");

        /// <summary>Keeps the session of the given account across runs.</summary>
        internal static void KeepSession(string inDate)
        {
            current = inDate;
            root["session"] = inDate;
            Save();
        }

        /// <summary>The account whose field holds value (and field2 value2, if given), or null.</summary>
        internal static JsonData Find(string field, string value, string field2 = null, string value2 = null)
        {
            int at = Where(root["accounts"], field, value, field2, value2);
            return at < 0 ? null : root["accounts"][at];
        }

        /// <summary>The index of the item of list whose field k1 holds v1 (and k2 v2, if given); -1 if none.</summary>
        internal static int Where(JsonData list, string k1, string v1, string k2 = null, string v2 = null)
        {
            for (int i = 0; i < list.Count; i++)
            {
                if (Str(list[i], k1) == v1 && (k2 == null || Str(list[i], k2) == v2))
                {
                    return i;
                }
            }
            return -1;
        }

        /// <summary>The rows of this game table, or an empty array.</summary>
        internal static JsonData TableRows(string name)
            => !string.IsNullOrEmpty(name) && root["tables"].ContainsKey(name) ? root["tables"][name] : NewArray();

        internal static JsonData NewAccount()
        {
            JsonData account = NewObject();
            account["inDate"] = NewInDate();
            account["nickname"] = null;
            root["accounts"].Add(account);
            return account;
        }

        /// <summary>A unique timestamp like "2026-12-14T10:11:12.345Z", later than every one before.</summary>
        internal static string NewInDate()
        {
            const string format = "yyyy-MM-dd'T'HH:mm:ss.fff'Z'";
            string made = DateTime.UtcNow.ToString(format, CultureInfo.InvariantCulture);
            string last = Str(root, "lastInDate");
            if (last != null && string.CompareOrdinal(made, last) <= 0)
            {
                DateTime lastTime = DateTime.ParseExact(last, format, CultureInfo.InvariantCulture,
                    DateTimeStyles.AdjustToUniversal | DateTimeStyles.AssumeUniversal);
                made = lastTime.AddMilliseconds(1).ToString(format, CultureInfo.InvariantCulture);
            }
            root["lastInDate"] = made;
            return made;
        }

        /// <summary>This device's id, made once and kept in the store.</summary>
        internal static string DeviceId()
        {
            if (Str(root, "deviceId") == null)
            {
                root["deviceId"] = Guid.NewGuid().ToString("N");
            }
            return Str(root, "deviceId");
        }

        /// <summary>The array obj[key], made empty first if missing.</summary>
        internal static JsonData ArrayOf(JsonData obj, string key)
        {
            if (!obj.ContainsKey(key) || obj[key] == null || !obj[key].IsArray)
            {
                obj[key] = NewArray();
            }
            return obj[key];
        }

        /// <summary>
        /// The index of the first item of list that is the string value (key null) or whose key
        /// holds it, plain or typed {"S":..}; -1 if none.
        /// </summary>
        internal static int IndexOf(JsonData list, string value, string key = null)
        {
            for (int i = 0; i < list.Count; i++)
            {
                JsonData field = key == null ? list[i] : list[i].IsObject && list[i].ContainsKey(key) ? list[i][key] : null;
                string text = field != null && field.IsObject ? Str(field, "S") : field?.ToString();
                if (text != null && text == value)
                {
                    return i;
                }
            }
            return -1;
        }

        internal static void RemoveAt(JsonData list, int index) => ((System.Collections.IList)list).RemoveAt(index);

        internal static string Hash(string password)
            => Convert.ToHexString(SHA256.HashData(Encoding.UTF8.GetBytes(password ?? "")));

        internal static string Str(JsonData obj, string key)
            => obj != null && obj.IsObject && obj.ContainsKey(key) && obj[key] != null ? obj[key].ToString() : null;

        internal static JsonData Text(string value)
            => value == null ? null : new JsonData(value);

        /// <summary>A JSON object with one member, e.g. Obj("S", "text") for {"S":"text"}.</summary>
        internal static JsonData Obj(string key, JsonData value)
        {
            JsonData data = NewObject();
            data[key] = value;
            return data;
        }

        internal static JsonData NewObject()
        {
            JsonData data = new JsonData();
            data.SetJsonType(JsonType.Object);
            return data;
        }

        internal static JsonData NewArray()
        {
            JsonData data = new JsonData();
            data.SetJsonType(JsonType.Array);
            return data;
        }

        internal static JsonData Copy(JsonData data)
            => JsonMapper.ToObject(ToText(data));

        /// <summary>
        /// The JSON text of data as it is now. JsonData.ToJson() keeps the text of its first call and
        /// misses later changes made inside nested members, so the store never uses it.
        /// </summary>
        internal static string ToText(JsonData data)
        {
            StringWriter text = new StringWriter(CultureInfo.InvariantCulture);
            data.ToJson(new JsonWriter(text));
            return text.ToString();
        }

        internal static BackendReturnObject Ok(string status, JsonData value = null, string inDate = null)
            => new BackendReturnObject(status, "Success", value, inDate);

        internal static BackendReturnObject Fail(string status, string message)
            => new BackendReturnObject(status, message, null, null);

        private static BackendReturnObject NotLoggedIn()
            => Fail("401", "BadUnauthorizedException: nobody is logged in");
    }
}
