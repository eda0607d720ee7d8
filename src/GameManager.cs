/*
 * Static facade that records game state and package name in GameR's static fields and passes
 * platform actions (package check, rating, sharing, leaderboards, achievements) to U3dCall.
 * Lifecycle methods set the state and log a tagged line. Load, pause, game over and exit also show
 * a full-screen ad through AdsManager. Menu transitions show no ad.
 */
using UnityEngine;

public class GameManager
{
    public static void SetGameState(GameStateRALMEVEL gs)
    {
        GameR.gameState = gs;
    }
    public static void SetPackage(string pn)
    {
        GameR.packageName = pn;
    }
    public static bool CheckPackage()
    {
        return U3dCall.CheckPackage();
    }
    public static void RateGame()
    {
        U3dCall.RateGame();
    }
    public static void ShareOther()
    {
        U3dCall.ShareOther();
    }
    public static void OpenDownload(string pName)
    {
        Application.OpenURL("market://details?id=" + pName);
    }
    public static void ShowLeaderboardsRequested(int maxlevel, int type)
    {
        U3dCall.ShowLeaderboardsRequested(maxlevel, type);
    }
    public static void ShowAchievementsRequested(int maxlevel)
    {
        U3dCall.ShowAchievementsRequested(maxlevel);
    }
    public static void GameStart()
    {
        // GameStart and ExitMenu both set MENU and differ only in their log text.
        GameManager.SetGameState(GameStateRALMEVEL.MENU);
        Debug.Log("RALMEVEL++GameStart");
    }

    public static void LoadGame()
    {
        GameManager.SetGameState(GameStateRALMEVEL.GAMEPLAY);
        Debug.Log("RALMEVEL++LoadGame");
        // Entering gameplay is the only transition that also hides the banner.
        AdsManager.ShowFullAds();
        AdsManager.HideBanner();
        
    }

    public static void GamePause()
    {
        GameManager.SetGameState(GameStateRALMEVEL.PAUSE);
        Debug.Log("RALMEVEL++GamePause");
        AdsManager.ShowFullAds();
    }
    public static void GameOver()
    {
        GameManager.SetGameState(GameStateRALMEVEL.GAMEOVER);
        Debug.Log("RALMEVEL++GameOver");
        AdsManager.ShowFullAds();
    }

    public static void ExitMenu()
    {
        GameManager.SetGameState(GameStateRALMEVEL.MENU);
        Debug.Log("RALMEVEL++ExitMenu");
    }
    public static void ExitGame()
    {
        GameManager.SetGameState(GameStateRALMEVEL.EXIT);
        Debug.Log("RALMEVEL++ExitGame");
        AdsManager.ShowFullAds();
    }
    public static void GetFreeCoint()
    {
        Debug.Log("RALMEVEL++GetFreeCoint");
        // The reward is left to AdsManager, and the game state stays as it was.
        AdsManager.GetFreeCoins();
    }
}
