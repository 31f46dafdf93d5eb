// Stand-in for Steamworks.NET and the Steam client with its stats servers, which can't run here:
// the player's achievements live in a text file, one line "Name 0" or "Name 1" each, at the path in
// STEAM_ACHIEVEMENTS, else achievements.txt in the working directory. Callbacks wait in a queue until
// SteamAPI.RunCallbacks, as Steam's do.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Steamworks
{
    public enum EResult
    {
        /// <summary>
        /// Here k_EResultOK is 0, whereas in Steamworks.NET it is 1.
        /// </summary>
        k_EResultOK,
        k_EResultFail,
        k_EResultInvalidParam
    }

    public struct AppId_t
    {
        public uint m_AppId;

        public AppId_t(uint appId)
        {
            m_AppId = appId;
        }
    }

    public struct CGameID
    {
        ulong _id;

        public CGameID(AppId_t appId)
        {
            _id = appId.m_AppId;
        }

        public static explicit operator ulong(CGameID gameId)
        {
            return gameId._id;
        }
    }

    public struct UserStatsReceived_t
    {
        public ulong m_nGameID;
        public EResult m_eResult;
    }

    public struct UserStatsStored_t
    {
        public ulong m_nGameID;
        public EResult m_eResult;
    }

    public struct UserAchievementStored_t
    {
        public ulong m_nGameID;
        public string m_rgchAchievementName;
        public uint m_nCurProgress;
        public uint m_nMaxProgress;
    }

    public class Callback<T>
    {
        static readonly List<Action<T>> _handlers = new List<Action<T>>();
        Action<T> _handler;

        // Each handle stays registered until it is disposed.
        public static Callback<T> Create(Action<T> handler)
        {
            _handlers.Add(handler);
            return new Callback<T> { _handler = handler };
        }

        public void Dispose()
        {
            _handlers.Remove(_handler);
        }

        internal static void Dispatch(T callback)
        {
            foreach (var handler in _handlers)
            {
                handler(callback);
            }
        }
    }

    public static class SteamAPI
    {
        static readonly Queue<Action> _pending = new Queue<Action>();

        /// <summary>
        /// Always succeeds in this stub, whereas the real SteamAPI.Init returns false when the
        /// Steam client is not running.
        /// </summary>
        public static bool Init()
        {
            return true;
        }

        public static void RunCallbacks()
        {
            while (_pending.Count > 0)
            {
                _pending.Dequeue()();
            }
        }

        internal static void Post<T>(T callback)
        {
            _pending.Enqueue(() => Callback<T>.Dispatch(callback));
        }
    }

    public static class SteamUtils
    {
        public static AppId_t GetAppID()
        {
            // This stub always gives app ID 1, whereas Steam gives the ID of the running game.
            return new AppId_t(1);
        }
    }

    public static class SteamUserStats
    {
        static readonly Dictionary<string, bool> _achievements = new Dictionary<string, bool>();
        static readonly List<string> _newlySet = new List<string>();

        static string FilePath
        {
            get { return Environment.GetEnvironmentVariable("STEAM_ACHIEVEMENTS") ?? "achievements.txt"; }
        }

        static ulong GameId
        {
            get { return (ulong)new CGameID(SteamUtils.GetAppID()); }
        }

        public static bool RequestCurrentStats()
        {
            _achievements.Clear();
            var result = EResult.k_EResultFail;
            if (File.Exists(FilePath))
            {
                foreach (var line in File.ReadAllLines(FilePath))
                {
                    var parts = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
                    if (parts.Length == 2)
                    {
                        _achievements[parts[0]] = parts[1] == "1";
                    }
                }
                result = EResult.k_EResultOK;
            }
            SteamAPI.Post(new UserStatsReceived_t { m_nGameID = GameId, m_eResult = result });
            return true;
        }

        public static bool GetAchievement(string name, out bool achieved)
        {
            return _achievements.TryGetValue(name, out achieved);
        }

        public static bool SetAchievement(string name)
        {
            bool achieved;
            if (!_achievements.TryGetValue(name, out achieved))
            {
                return false;
            }
            if (!achieved)
            {
                _achievements[name] = true;
                _newlySet.Add(name);
            }
            return true;
        }

        public static bool StoreStats()
        {
            File.WriteAllLines(FilePath, _achievements.Select(pair => pair.Key + (pair.Value ? " 1" : " 0")));
            foreach (var name in _newlySet)
            {
                SteamAPI.Post(new UserAchievementStored_t { m_nGameID = GameId, m_rgchAchievementName = name });
            }
            _newlySet.Clear();
            SteamAPI.Post(new UserStatsStored_t { m_nGameID = GameId, m_eResult = EResult.k_EResultOK });
            return true;
        }
    }
}
