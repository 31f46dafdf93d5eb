/*
 * Unlocks a numbered series of Steam achievements one at a time, each named by the base name plus
 * a number from MinId to MaxId. Init asks Steam which ones are already achieved, starts from the
 * first one that isn't, and registers the stored-achievement callback. Update, driven each frame,
 * waits AchievementGetTime seconds and then sets and stores the current achievement. The next one
 * starts only after OnAchievementStored confirms it, resets the timer and advances the index.
 */
using UnityEngine;
using Steamworks;

public class AchievementManager
{
    static CGameID _gameId;
    static float _time;
    static int _currentId;
    public static int MinId = 1;
    public static int MaxId = 12740;
    public static string AchievementBaseName = "Ach";
    public static float AchievementGetTime = 1f;
    static bool _initIsComplete = false;
    static Callback<UserAchievementStored_t> _userAchievementStored;

    public static void Update()
    {
        if (!_initIsComplete)
        {
            return;
        }
        if (_currentId > MaxId)
        {
            return;
        }

        _time += Time.deltaTime;
        if (_time >= AchievementGetTime)
        {
            // Parks the timer so a second unlock doesn't fire while Steam confirms; with the
            // default one second, a missing callback means a retry only after about 101 seconds.
            _time = -100;
            UnlockAchievement(AchievementBaseName + _currentId);
        }
    }

    public static void Init(CGameID gameId)
    {

        _gameId = gameId;

        // grab currently unlocked achievements from Steam server
        bool achieved = false;
        // Stops at the first unachieved number; lookups that fail are logged and skipped.
        for (int i = MinId; i <= MaxId; i++)
        {
            var achieveName = AchievementBaseName + i;
            var steamSuccess = SteamUserStats.GetAchievement(achieveName, out achieved);
            if (!steamSuccess)
            {
                Debug.LogWarning("SteamUserStats.GetAchievement failed for Achievement " + achieveName + "\nIs it registered in the Steam Partner site?");
                continue;
            }
            if (achieved)
            {
                continue; //進捗済みなので無視
            }
            else
            {
                _currentId = i; //未進捗の進捗からスタート
                break;
            }
        }

        // Init can run again when stats are received again, so the old handle is released before a
        // new one is made.
        if (_userAchievementStored != null)
        {
            _userAchievementStored.Dispose();
        }
        // Create our callback handle for Steam Stats and Achievements.
        _userAchievementStored = Callback<UserAchievementStored_t>.Create(OnAchievementStored);

        _initIsComplete = true;
        Debug.Log("AchievementManager init complete. Start from " + AchievementBaseName + _currentId);
    }

    static void OnAchievementStored(UserAchievementStored_t pCallback)
    {
        // we may get callbacks for other games' stats arriving, ignore them
        if ((ulong)_gameId == pCallback.m_nGameID)
        {
            string achieveName = pCallback.m_rgchAchievementName;
            if (0 == pCallback.m_nMaxProgress)
            {
                Debug.Log("Achievement '" + achieveName + "' unlocked!");
            }
            else
            {
                Debug.Log("Achievement '" + achieveName + "' progress callback, (" + pCallback.m_nCurProgress + "," + pCallback.m_nMaxProgress + ")");
            }

            // Any achievement with the base name advances the index by one and restarts the wait.
            if (achieveName.StartsWith(AchievementBaseName))
            {
                _time = 0;
                _currentId = _currentId + 1;
            }



        }
    }

    static void UnlockAchievement(string name)
    {
        bool ret = SteamUserStats.SetAchievement(name);
        if (ret)
        {
            SteamUserStats.StoreStats();
        }
    }
}
