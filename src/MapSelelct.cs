using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A map card of the map list; its own button raises Click with the map id.
/// </summary>
public class MapSelelct : MonoBehaviour
{
    public Text txtName;
    public Text txtMode;
    public Text txtStar;
    public Text txtLockStar;
    public GameObject imgLock;
    public Button btnSelect;
    public event Action<int> Click;
    private int id;

    void Awake()
    {
        btnSelect.onClick.AddListener(() => Click(id));
    }

    public void Init(int id, string mapName, string mode, int star, int lockedStarNum, bool locked)
    {
        this.id = id;
        txtName.text = mapName;
        txtMode.text = mode;
        txtStar.text = star.ToString();
        txtLockStar.text = lockedStarNum.ToString();
        imgLock.SetActive(locked);
    }
}
