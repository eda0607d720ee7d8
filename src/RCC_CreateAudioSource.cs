/*
 * Builds a configured AudioSource on a new child object of a given GameObject and can attach a
 * high-pass filter to an existing source. NewAudioSource sets the distance, volume, clip, loop and
 * 2D/3D settings, optionally plays the clip, and optionally schedules the object's destruction. It
 * then groups the new object under a shared "All Audio Sources" child, creating that child if it
 * doesn't exist yet.
 */
using UnityEngine;

public class RCC_CreateAudioSource : MonoBehaviour {

    /// <summary>
    /// Initialize a new AudioSource.
    /// </summary>
    /// <param name="go"></param>
    /// <param name="audioName"></param>
    /// <param name="minDistance"></param>
    /// <param name="maxDistance"></param>
    /// <param name="volume"></param>
    /// <param name="audioClip"></param>
    /// <param name="loop"></param>
    /// <param name="playNow"></param>
    public static AudioSource NewAudioSource(GameObject go, string audioName, float minDistance, float maxDistance, float volume, AudioClip audioClip, bool loop, bool playNow, bool destroyAfterFinished) {

        // Creating audio gameobject.
        GameObject audioObject = new GameObject(audioName);
        // The new object starts at the owner's position and rotation, so the later reparenting
        // leaves it at the owner's origin.
        audioObject.transform.position = go.transform.position;
        audioObject.transform.rotation = go.transform.rotation;
        audioObject.transform.parent = go.transform;
        audioObject.AddComponent<AudioSource>();
        audioObject.GetComponent<AudioSource>().priority = 1;
        audioObject.GetComponent<AudioSource>().minDistance = minDistance;
        audioObject.GetComponent<AudioSource>().maxDistance = maxDistance;
        // Requested volume is scaled by the global sound volume, e.g. 0.5 with SoundVolume 0.8
        // gives 0.4.
        audioObject.GetComponent<AudioSource>().volume = volume *SetManager.Instance.SoundVolume;
        audioObject.GetComponent<AudioSource>().clip = audioClip;
        audioObject.GetComponent<AudioSource>().loop = loop;
        // Both distances at zero makes the sound 2D; any other pair makes it fully 3D.
        if (minDistance == 0 && maxDistance == 0)
            audioObject.GetComponent<AudioSource>().spatialBlend = 0;
        else
            audioObject.GetComponent<AudioSource>().spatialBlend = 1;

        // Playing clip if true.
        if (playNow)
        {
            // Play() starts the clip now, because the component is already awake when playOnAwake
            // is set.
            audioObject.GetComponent<AudioSource>().playOnAwake = true;
            audioObject.GetComponent<AudioSource>().Play();
        }
        else
            audioObject.GetComponent<AudioSource>().playOnAwake = false;

        // Destroying after clip has finished.
        if (destroyAfterFinished)
        {
            // With a clip the object lives for the clip's length in seconds; without one it is
            // destroyed right away.
            if (audioClip)
                Destroy(audioObject, audioClip.length);
            else
                Destroy(audioObject);
        }

        // Parent.
        if (go.transform.FindChild("All Audio Sources"))
            audioObject.transform.SetParent(go.transform.FindChild("All Audio Sources"));
        else
        {
            // Only the first call for an owner creates the group object; later calls find it by
            // name.
            GameObject allAudioOBJ = new GameObject("All Audio Sources");
            allAudioOBJ.transform.SetParent(go.transform, false);
            audioObject.transform.SetParent(allAudioOBJ.transform, false);
        }

        return audioObject.GetComponent<AudioSource>();

    }

	public static void NewHighPassFilter(AudioSource source, float freq, int level){

		if (source == null)
			return;

		// Each call adds another filter to the source's object, and the integer level becomes the
		// resonance Q.
		AudioHighPassFilter hPF = source.gameObject.AddComponent<AudioHighPassFilter> ();
		hPF.cutoffFrequency = freq;
		hPF.highpassResonanceQ= level;

	}

}
