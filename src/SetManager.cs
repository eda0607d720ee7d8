/*
 * Reads and writes the player's settings straight through PlayerPrefs from a lazily made
 * singleton, so the object caches nothing and every get sees the last set.
 */
using UnityEngine;

/// <summary>
/// The player's settings, kept in PlayerPrefs.
/// </summary>
public class SetManager
{
    private static SetManager instance;

    public static SetManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new SetManager();
            }
            return instance;
        }
    }

    /// <summary>
    /// Booleans are stored as 1 or 0; a missing key reads 0, so sound starts unmuted and blur off.
    /// </summary>
    public bool SoundMute { get { return PlayerPrefs.GetInt("SoundMute") == 1; } set { PlayerPrefs.SetInt("SoundMute", value ? 1 : 0); } }
    public bool Blur { get { return PlayerPrefs.GetInt("Blur") == 1; } set { PlayerPrefs.SetInt("Blur", value ? 1 : 0); } }
    /// <summary>
    /// 0 third person, 1 first person, 2 wheel.
    /// </summary>
    public int CameraType { get { return PlayerPrefs.GetInt("CameraType"); } set { PlayerPrefs.SetInt("CameraType", value); } }
    /// <summary>
    /// 0 gravity, 1 arrows, 2 wheel.
    /// </summary>
    public int ControlType { get { return PlayerPrefs.GetInt("ControlType"); } set { PlayerPrefs.SetInt("ControlType", value); } }
    /// <summary>
    /// Volumes default to 1, full volume, when never set, while camera and control types default to
    /// 0.
    /// </summary>
    public float MusicVolume { get { return PlayerPrefs.GetFloat("MusicVolume", 1); } set { PlayerPrefs.SetFloat("MusicVolume", value); } }
    public float SoundVolume { get { return PlayerPrefs.GetFloat("SoundVolume", 1); } set { PlayerPrefs.SetFloat("SoundVolume", value); } }
}
