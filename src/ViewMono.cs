using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Base of every view: turns button clicks into events for its presenter.
/// </summary>
public class ViewMono : MonoBehaviour
{
    protected Dictionary<string, Image> ImgDict = new Dictionary<string, Image>();
    protected Dictionary<string, Text> TextDict = new Dictionary<string, Text>();
    protected Dictionary<string, Button> ButtonDict = new Dictionary<string, Button>();

    /// <summary>
    /// The presenter's handler.
    /// </summary>
    public event Action<ViewEvent, object> MessageEvent;

    /// <summary>
    /// Collects all child images, texts and buttons, inactive ones too, by object name.
    /// </summary>
    protected virtual void Awake()
    {
        foreach (Image img in GetComponentsInChildren<Image>(true))
        {
            ImgDict[img.name] = img;
        }
        foreach (Text txt in GetComponentsInChildren<Text>(true))
        {
            TextDict[txt.name] = txt;
        }
        foreach (Button btn in GetComponentsInChildren<Button>(true))
        {
            ButtonDict[btn.name] = btn;
            btn.onClick.AddListener(() => HandButton(btn.gameObject));
        }
    }

    protected virtual bool HandButton(GameObject btn)
    {
        return false;
    }

    public virtual void ShowPanel()
    {
        gameObject.SetActive(true);
    }

    public virtual void HidePanel()
    {
        gameObject.SetActive(false);
    }

    public void OnSendMessage(ViewEvent ve, object o = null)
    {
        if (MessageEvent != null)
        {
            MessageEvent(ve, o);
        }
    }
}
