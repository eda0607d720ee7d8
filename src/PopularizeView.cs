/*
 * A promotion popup that picks a random entry each time it is shown and displays its icon, image
 * and name. btnGame3 sends the chosen index, and every click plays a click sound.
 */
using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// 推广界面
/// </summary>
public class PopularizeView : ViewMono
{
    public Image TGIcon;
    public Image TGXc;
    public int index;
    public Sprite[] icons;
    public Sprite[] xcs;
    public string[] tgNane;

    protected override void Awake()
    {
        base.Awake();
        gameObject.AddComponent<PopularizeViewPresenter>();
    }
    protected override bool HandButton(GameObject btn)
    {
        switch (btn.name)
        {
            case "btnClose":
                HidePanel();
                break;
            case "btnGame3":
                OnSendMessage(ViewEvent.Game3, index);
                break;
        }
        // Plays for any button, including names no case matches.
        SoundManager.Instance.PlayAudio("click");
        return true;
    }

    public override void ShowPanel()
    {
        base.ShowPanel();
        // Random.Range with ints excludes the maximum, giving 0 to icons.Length - 1. xcs and
        // tgNane need at least that many entries.
        index = Random.Range(0, icons.Length);
        TGIcon.sprite = icons[index];
        TGXc.sprite = xcs[index];
        TextDict["txtTgName"].text = tgNane[index];
    }

}
