// Stand-in for Google Play Games Services (GooglePlayGames.PlayGamesPlatform): a plain stand-in
// for running the game here. The device has one local player, and sign-in always succeeds.
// Achievement progress and leaderboard scores are kept in playgames.json under
// Application.persistentDataPath; saved games are in SavedGames.cs.
using System;
using System.Collections.Generic;
using System.IO;
using GooglePlayGames.BasicApi.SavedGame;
using LitJson;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
    /// <summary>
    /// Plays a single local player whose sign-in always succeeds, with no Google account and no
    /// network. Achievement progress and best scores live in two dictionaries that Update reloads
    /// from playgames.json, changes and writes back under a lock, and only while signed in.
    /// </summary>
    public class PlayGamesPlatform : ISocialPlatform
    {
        private const string LocalPlayerId = "local_player";
        private const string LocalPlayerName = "Player";
        private const string FileName = "playgames.json";

        private static readonly object gate = new object();
        private static PlayGamesPlatform instance;

        private readonly LocalUser user;
        private readonly SavedGameClient savedGame;
        private readonly Dictionary<string, double> achievements = new Dictionary<string, double>();
        private readonly Dictionary<string, long> scores = new Dictionary<string, long>();
        private string loadedFrom;

        /// <summary>The device's one player; only its sign-in state changes.</summary>
        private class LocalUser : ILocalUser
        {
            private readonly PlayGamesPlatform platform;

            public LocalUser(PlayGamesPlatform platform)
            {
                this.platform = platform;
            }

            public bool authenticated { get; set; }

            public string userName
            {
                get { return LocalPlayerName; }
            }

            public string id
            {
                get { return LocalPlayerId; }
            }

            public void Authenticate(Action<bool> callback)
            {
                platform.Authenticate(this, callback);
            }
        }

        private PlayGamesPlatform()
        {
            user = new LocalUser(this);
            savedGame = new SavedGameClient(this);
        }

        /// <summary>A fresh process: signed out, nothing loaded yet.</summary>
        internal static void Reset()
        {
            lock (gate)
            {
                instance = null;
            }
        }

        public static PlayGamesPlatform Instance
        {
            get
            {
                lock (gate)
                {
                    return instance ?? (instance = new PlayGamesPlatform());
                }
            }
        }

        /// <summary>UnityEngine.Social always uses this platform, so this only returns it.</summary>
        public static PlayGamesPlatform Activate()
        {
            return Instance;
        }

        public ILocalUser localUser
        {
            get { return user; }
        }

        /// <summary>The player's saved games (files under persistentDataPath/savedgames).</summary>
        public ISavedGameClient SavedGame
        {
            get { return savedGame; }
        }

        public void Authenticate(ILocalUser localUser, Action<bool> callback)
        {
            bool ok = localUser == null || localUser == user;
            if (ok)
            {
                user.authenticated = true;
            }
            callback?.Invoke(ok);
        }

        public bool IsAuthenticated()
        {
            return user.authenticated;
        }

        public void SignOut()
        {
            user.authenticated = false;
        }

        /// <summary>The id token of the device's account; it is the same on every call.</summary>
        public string GetIdToken()
        {
            return "local-id-token." + LocalPlayerId;
        }

        /// <summary>Keeps the best (highest) score of each leaderboard.</summary>
        public void ReportScore(long score, string board, Action<bool> callback)
        {
            bool ok = Update(() =>
            {
                long best;
                if (!scores.TryGetValue(board, out best) || score > best)
                {
                    scores[board] = score;
                }
            });
            callback?.Invoke(ok);
        }

        /// <summary>Keeps the highest progress (0 to 100) of each achievement.</summary>
        public void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            bool ok = Update(() =>
            {
                double clamped = Math.Max(0.0, Math.Min(100.0, progress));
                double old;
                if (!achievements.TryGetValue(achievementID, out old) || clamped > old)
                {
                    achievements[achievementID] = clamped;
                }
            });
            callback?.Invoke(ok);
        }

        /// <summary>
        /// Writes a summary to the log; no achievements screen is shown, unlike Play Games.
        /// </summary>
        public void ShowAchievementsUI()
        {
            lock (gate)
            {
                Load();
                int unlocked = 0;
                foreach (double p in achievements.Values)
                {
                    if (p >= 100.0)
                    {
                        unlocked++;
                    }
                }
                Debug.Log("[PlayGames] achievements UI: " + unlocked + " of " + achievements.Count + " unlocked");
            }
        }

        /// <summary>
        /// Logs each stored best score; no leaderboard screen is shown.
        /// </summary>
        public void ShowLeaderboardUI()
        {
            lock (gate)
            {
                Load();
                List<string> lines = new List<string>();
                foreach (KeyValuePair<string, long> pair in scores)
                {
                    lines.Add(pair.Key + "=" + pair.Value);
                }
                Debug.Log("[PlayGames] leaderboard UI: " + string.Join(", ", lines));
            }
        }

        private bool Update(Action change)
        {
            if (!user.authenticated)
            {
                return false;
            }
            lock (gate)
            {
                Load();
                change();
                Save();
            }
            return true;
        }

        private static string FilePath()
        {
            return Path.Combine(Application.persistentDataPath ?? ".", FileName);
        }

        // Loads the file the first time, and again when persistentDataPath points somewhere else.
        private void Load()
        {
            string path = FilePath();
            if (path == loadedFrom)
            {
                return;
            }
            loadedFrom = path;
            achievements.Clear();
            scores.Clear();
            if (!File.Exists(path))
            {
                return;
            }
            JsonData root = JsonMapper.ToObject(File.ReadAllText(path));
            if (root.ContainsKey("achievements"))
            {
                foreach (string key in root["achievements"].Keys)
                {
                    achievements[key] = Convert.ToDouble(Number(root["achievements"][key]));
                }
            }
            if (root.ContainsKey("scores"))
            {
                foreach (string key in root["scores"].Keys)
                {
                    scores[key] = Convert.ToInt64(Number(root["scores"][key]));
                }
            }
        }

        private static object Number(JsonData value)
        {
            if (value.IsInt)
            {
                return (int)value;
            }
            if (value.IsLong)
            {
                return (long)value;
            }
            return (double)value;
        }

        private void Save()
        {
            JsonData root = new JsonData();
            JsonData a = new JsonData();
            a.SetJsonType(JsonType.Object);
            foreach (KeyValuePair<string, double> pair in achievements)
            {
                a[pair.Key] = pair.Value;
            }
            JsonData s = new JsonData();
            s.SetJsonType(JsonType.Object);
            foreach (KeyValuePair<string, long> pair in scores)
            {
                s[pair.Key] = pair.Value;
            }
            root["achievements"] = a;
            root["scores"] = s;
            string path = FilePath();
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(path)));
            File.WriteAllText(path, root.ToJson());
        }
    }
}
