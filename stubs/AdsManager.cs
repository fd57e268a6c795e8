// Stand-in for the ad service: shows no ad, prints and counts each call.
using UnityEngine;

public class AdsManager : MonoBehaviour
{
    public static AdsManager Instance;
    public int gameCompleteCalls, gamePauseCalls;

    void Awake()
    {
        Instance = this;
    }

    public void OnGameComplete()
    {
        gameCompleteCalls++;
        Debug.Log("AdsManager.OnGameComplete " + gameCompleteCalls);
    }

    public void OnGamePause()
    {
        gamePauseCalls++;
        Debug.Log("AdsManager.OnGamePause " + gamePauseCalls);
    }
}
