/*
 * Starts the Steam API in Awake and, only if that succeeded, runs its queued callbacks on every
 * Update.
 */
using UnityEngine;
using Steamworks;

public class SteamManager : MonoBehaviour
{
    public static bool Initialized;

    void Awake()
    {
        Initialized = SteamAPI.Init();
    }

    void Update()
    {
        if (Initialized)
        {
            SteamAPI.RunCallbacks();
        }
    }
}
