using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Slides UI elements; lives on its own object, made on first use.
/// </summary>
public class UIAnimation : MonoBehaviour
{
    private static UIAnimation instance;
    private Dictionary<RectTransform, int> owner = new Dictionary<RectTransform, int>();
    private int count;

    public static UIAnimation Instance
    {
        get
        {
            if (!instance)
            {
                instance = new GameObject("UIAnimation").AddComponent<UIAnimation>();
            }
            return instance;
        }
    }

    public void TransfromPosition(RectTransform rt, Vector3 from, Vector3 to, float time, float delay = 0, bool hide = false)
    {
        StartCoroutine(Move(rt, from, to, time, delay, hide));
    }

    /// <summary>
    /// After the delay rt is activated and moved from to to; it ends exactly at to and, with hide, is
    /// deactivated. A later move of the same rt takes over from this one, and a move waiting for its
    /// delay is dropped when rt is hidden meanwhile.
    /// </summary>
    private IEnumerator Move(RectTransform rt, Vector3 from, Vector3 to, float time, float delay, bool hide)
    {
        bool shown = false;
        for (float t = 0; t < delay; t += Time.deltaTime)
        {
            yield return null;
            if (rt.gameObject.activeSelf)
            {
                shown = true;
            }
            else if (shown)
            {
                yield break;
            }
        }
        int id = ++count;
        owner[rt] = id;
        rt.gameObject.SetActive(true);
        for (float t = 0; t < time; t += Time.deltaTime)
        {
            rt.localPosition = Vector3.Lerp(from, to, t / time);
            yield return null;
            if (owner[rt] != id)
            {
                yield break;
            }
        }
        rt.localPosition = to;
        if (hide)
        {
            rt.gameObject.SetActive(false);
        }
    }
}
