/*
 * Checks at startup that the level hierarchy under this object is complete. It expects children
 * Map1 to Map4, each with children named Pos0, Pos1 and so on. For each Pos that lacks one of the
 * expected marker children, it logs an error naming that Pos.
 */
using UnityEngine;

public class CheckPoint : MonoBehaviour {
    public bool Top = true;

    Transform[] Map;
    Transform[] Pos;

    void Start() {
        Map = new Transform[4];
        for (int i = 0; i < 4; i++) {
            Map[i] = transform.FindChild("Map" + (i + 1));
            Pos = new Transform[Map[i].childCount];
            for (int j = 0; j < Map[i].childCount; j++) {
                Pos[j] = Map[i].FindChild("Pos" + j);

                // The TopPoint check runs only when Top is set; the Medical, FreePoint and
                // HidePoint checks run for every Pos.
                if (Top && Pos[j].FindChild("TopPoint") == null) {
                    Debug.LogError("Pos" + j + "Top error");
                }
                if (Pos[j].FindChild("Medical") == null) {
                    Debug.LogError("Pos" + j + "Medical error");
                }
                if (Pos[j].FindChild("FreePoint") == null) {
                    Debug.LogError("Pos" + j + "Free error");
                }
                if (Pos[j].FindChild("HidePoint") == null) {
                    Debug.LogError("Pos" + j + "Hide error");
                }
                else {
                    Debug.LogError("No Problem");
                }
            }
        }
    }

    void Update(){
    }
}
