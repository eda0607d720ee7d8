/*
 * Runs the in-game pause menu. ShowPanel pauses play, marks the game state as paused, reapplies
 * the saved control scheme, refreshes the sound and blur toggles, and disables each AudioSource
 * that FindObjectsOfType finds. HidePanel reverses this: it re-enables those sources, restarts
 * looping ones, and restores music volume and engine sound. Execute handles view events, stores
 * changed settings in SetManager, pushes them to the camera, input or view, and plays a click
 * after every event.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
[RequireComponent(typeof(PauseView))]
public class PauseViewPresenter : ViewPresenterMono<PauseViewPresenter, PauseView>
{
    /// <summary>
    /// Holds the scene's AudioSource list only while a loop toggles the sources; it is cleared
    /// afterwards except in ShowPanel.
    /// </summary>
    AudioSource[] audios;
    /// <summary>
    /// The payload type depends on the event: bool for LoadScene, int for CameraChange and
    /// ControlChange, and float for the volume events. A mismatched or null payload throws on the
    /// cast.
    /// </summary>
    protected override void Execute(ViewEvent ve, object o)
    {
        switch (ve)
        {
            case ViewEvent.LoadScene:
                bool isLevel = (bool)o;
                // Sets normal time speed so the next scene runs at full speed and the scaled
                // one-second Invoke in LoadScene actually elapses.
                Time.timeScale = 1;
                audios = FindObjectsOfType<AudioSource>();
                for (int i = 0; i < audios.Length; i++)
                {
                    audios[i].enabled = true;
                }
                audios = null;
                // Re-enabling every source above would also re-enable the engine sound, so it is
                // switched off again before leaving the scene.
                GameMgr.Instance.playerCarControll.engineSoundOn.enabled = false;
                LoadScene(isLevel);
                break;
            case ViewEvent.Resume:
                ResumeGame();
                break;
            case ViewEvent.Sound:
                SetManager.Instance.SoundMute = !SetManager.Instance.SoundMute;
                ViewComponent.UpdateSound(!SetManager.Instance.SoundMute);
                break;
            case ViewEvent.Blur:
                SetManager.Instance.Blur = !SetManager.Instance.Blur;
                ViewComponent.UpdateBulr(SetManager.Instance.Blur);
                break;
            case ViewEvent.CameraChange:
                int cameraType = (int)o;
                SetManager.Instance.CameraType = cameraType;
                SetCamera();
                // Camera and control positions are refreshed together because the view takes both
                // values in one call.
                ViewComponent.CameraControllPos(SetManager.Instance.CameraType,SetManager.Instance.ControlType);
                break;
            case ViewEvent.ControlChange:
                int controllIndex = (int)o;
                SetManager.Instance.ControlType = controllIndex;
                SetController();
                ViewComponent.CameraControllPos(SetManager.Instance.CameraType, SetManager.Instance.ControlType);
                break;
            case ViewEvent.Set:
                ViewComponent.ShowSet(SetManager.Instance.MusicVolume, SetManager.Instance.SoundVolume);
                ViewComponent.CameraControllPos(SetManager.Instance.CameraType, SetManager.Instance.ControlType);
                break;
            case ViewEvent.SoundVolueChange:
                float sv = (float)o;
                SetManager.Instance.SoundVolume = sv;
                break;
            case ViewEvent.MusicVolueChange:
                float mv = (float)o;
                SetManager.Instance.MusicVolume = mv;
                break;
            case ViewEvent.Game1:
                GameManager.OpenDownload("com.racing.extreme.speed.fast.dorberex");
                break;
            case ViewEvent.Game2:
                GameManager.OpenDownload("com.racing.highwar.duel.dorberex");
                break;
            case ViewEvent.Rank:
                GameManager.ShowLeaderboardsRequested(PlayerManager.Instance.Star, 1);
                break;
            case ViewEvent.Achievement:
                GameManager.ShowAchievementsRequested(PlayerManager.Instance.Star);
                break;
        }
        // Placed after the switch, so the click plays for every event, including ones no case
        // matches.
        SoundManager.Instance.PlayAudio("click");
    }
    /// <summary>
    /// true opens the Garage scene at once. false shows the loading overlay and an interstitial ad,
    /// then reloads the current scene after one second.
    /// </summary>
    private void LoadScene(bool b)
    {
        if (b)
        {
            GameManager.ExitMenu();
            SceneManager.LoadScene("Garage");
        }
        else
        {
            ViewComponent.Load.SetActive(true);
            Ads.ads.showAdMobInterstitialOnly();
            // Load is called by its name as a string, so renaming that method silently breaks the
            // reload.
            Invoke("Load", 1f);
        }
    }
    private void ResumeGame()
    {
        HidePanel();
        GameViewPresenter.Instance.ShowPanel();
        GameMgr.Instance.GamePause(true);
    }
    /// <summary>
    /// Maps ControlType 0 to tilt, 1 to buttons and 2 to wheel. For example, 2 ends in
    /// SwitchController(2). Any other value leaves input unchanged.
    /// </summary>
    public void SetController()
    {
        switch (SetManager.Instance.ControlType)
        {
            case 0:
                SetTiltController();
                break;
            case 1:
                SetButtonController();
                break;
            case 2:
                SetWheelController();
                break;
        }
    }
    /// <summary>
    /// Maps CameraType 0, 1 and 2 to TPS, FPS and WHEEL. Other values keep the current camera mode.
    /// </summary>
    public void SetCamera()
    {
        switch (SetManager.Instance.CameraType)
        {
            case 0:
                RCC_Camera.Instance.cameraMode = RCC_Camera.CameraMode.TPS;
                break;
            case 1:
                RCC_Camera.Instance.cameraMode =RCC_Camera.CameraMode.FPS;
                break;
            case 2:
                RCC_Camera.Instance.cameraMode = RCC_Camera.CameraMode.WHEEL;
                break;

        }
    }
    private void SetBlurAndSound()
    {
        ViewComponent.UpdateSound(!SetManager.Instance.SoundMute);
        ViewComponent.UpdateBulr(SetManager.Instance.Blur);
    }
    /// <summary>
    /// Each scheme helper ends here with the same index SetController received, so the helpers only
    /// name the cases.
    /// </summary>
    private void SetController(int ty)
    {
        InputSystem.inputSystem.SwitchController(ty);
    }
    private void SetTiltController()
    {
        SetController(0);
    }

    private void SetWheelController()
    {
        SetController(2);
    }
    private void SetButtonController()
    {
        SetController(1);
    }

    public override void ShowPanel()
    {
        GameManager.GamePause();
        base.ShowPanel();
        GameMgr.Instance.GameState = GameState.PAUSE;
        GameMgr.Instance.GamePause(false);
        SetController();
        SetBlurAndSound();
        audios= FindObjectsOfType<AudioSource>();
        for (int i = 0; i < audios.Length; i++)
        {
            audios[i].enabled = false;
        }
    }
    public override void HidePanel()
    {
        base.HidePanel();
        SoundManager.Instance.BGMVolume = SetManager.Instance.MusicVolume;
        // Turned back on explicitly because a LoadScene event disables it, and it may not be among
        // the sources found below.
        GameMgr.Instance.playerCarControll.engineSoundOn.enabled = true;
        audios = FindObjectsOfType<AudioSource>();
        for (int i = 0; i < audios.Length; i++)
        {
            audios[i].enabled = true;
            // Re-enabling does not resume playback on its own, so looping sources are restarted
            // from the beginning with Play.
            if (audios[i].loop)
            {
                audios[i].Play();
            }
           
        }
        audios = null;
    }


    public void Load()
    {
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }

}
