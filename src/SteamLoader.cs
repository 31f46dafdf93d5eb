using UnityEngine;
using Steamworks;

public class SteamLoader : MonoBehaviour
{

    private CGameID _gameId;
    private bool _requestedStats;

    Callback<UserStatsReceived_t> _userStatsReceived;
    Callback<UserStatsStored_t> _userStatsStored;

    void Awake()
    {
        if (!SteamManager.Initialized)
        {
            return;
        }
        // Callbacks are registered only when Steam initialized, so a failed init leaves this
        // component inert.
        _gameId = new CGameID(SteamUtils.GetAppID());

        _userStatsReceived = Callback<UserStatsReceived_t>.Create(OnUserStatsReceived);
        _userStatsStored = Callback<UserStatsStored_t>.Create(OnUserStatsStored);
        _requestedStats = false;

    }

    // Update is called once per frame
    void Update()
    {
        if (!SteamManager.Initialized)
        {
            return;
        }

        if (!_requestedStats)
        {
            if (!SteamManager.Initialized)
            {
                _requestedStats = true;
                return;
            }

            // The return value is kept, so the request is retried every frame until Steam accepts
            // it. A later reload goes only through the stored-failure path.
            _requestedStats = SteamUserStats.RequestCurrentStats();
        }

        AchievementManager.Update();
    }



    void OnUserStatsReceived(UserStatsReceived_t pCallback)
    {
        if (!SteamManager.Initialized)
        {
            return;
        }

        // we may get callbacks for other games' stats arriving, ignore them
        if ((ulong)_gameId == pCallback.m_nGameID)
        {
            if (EResult.k_EResultOK == pCallback.m_eResult)
            {
                Debug.Log("Received stats and achievements from Steam\n");

                // This is the only path that starts the achievement sequence, and it runs only on
                // an OK result for this app.
                AchievementManager.Init(_gameId);
            }
            else
            {
                Debug.Log("RequestStats - failed, " + pCallback.m_eResult);
            }
        }
    }

    void OnUserStatsStored(UserStatsStored_t pCallback)
    {
        // we may get callbacks for other games' stats arriving, ignore them
        if ((ulong)_gameId == pCallback.m_nGameID)
        {
            if (EResult.k_EResultOK == pCallback.m_eResult)
            {
                Debug.Log("StoreStats - success");
            }
            else if (EResult.k_EResultInvalidParam == pCallback.m_eResult)
            {
                // One or more stats we set broke a constraint. They've been reverted,
                // and we should re-iterate the values now to keep in sync.
                Debug.Log("StoreStats - some failed to validate");
                // Fake up a callback here so that we re-load the values.
                UserStatsReceived_t callback = new UserStatsReceived_t();
                callback.m_eResult = EResult.k_EResultOK;
                callback.m_nGameID = (ulong)_gameId;
                OnUserStatsReceived(callback);
            }
            else
            {
                Debug.Log("StoreStats - failed, " + pCallback.m_eResult);
            }
        }
    }

}
