// Stand-in for the Realistic Car Controller asset: only the members that the game calls.
using UnityEngine;

/// <summary>The player's or a computer's car; Start makes the looping engine sound on the car.</summary>
public class RCC_CarControllerV3 : MonoBehaviour
{
    public AudioClip engineClip;
    public AudioSource engineSoundOn;

    void Start()
    {
        engineSoundOn = RCC_CreateAudioSource.NewAudioSource(gameObject, "Engine Sound On AudioSource", 5, 100, 1, engineClip, true, true, false);
    }
}

/// <summary>Marks a car driven by the computer.</summary>
public class RCC_AICarController : MonoBehaviour
{
}

public class RCC_Camera : MonoBehaviour
{
    public enum CameraMode { TPS, FPS, WHEEL }

    public static RCC_Camera Instance;
    public CameraMode cameraMode;

    void Awake()
    {
        Instance = this;
    }
}
