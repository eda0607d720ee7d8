/*
 * A scene-placing tool: a mouse and keyboard driven camera rig, plus buttons that choose which
 * prefab a left click drops onto the surface under the cursor. While the right button is held, the
 * camera sits under pivot p, which takes the yaw while the camera keeps the pitch. OnGUI stores
 * the chosen prefab and type, and a left click in Update raycasts and passes the hit to SetPoint.
 * SetPoint dispatches to a per-type method, where the first point of most types becomes the parent
 * of later ones.
 */
using UnityEngine;

public class Test : MonoBehaviour {
	public GameObject TopObj;
	public GameObject FreeObj;
	public GameObject HideObj;
	public GameObject BombBreakObj;
    public GameObject PlayerPosObj;
    public GameObject MedicalObj;
    private string currentName = "请选择设置点类型";
	private GameObject CruuentObj;
	
	private GameObject FreeParent;
	private GameObject HideParent;
	private GameObject TopParent;
	private GameObject BombBreakParent;
	private GameObject PlayerPosParent;

	public bool isDrag = false;
	private float rotationY = 0f;
	public float sensitivityR;
	public float sensitivityP;
	public float moveSpeed;

	/// <summary>
	/// Pivot the camera is attached to while dragging; it carries yaw and WASD movement.
	/// </summary>
	public Transform p;

	private PointType type;
	
	/// <summary>
	/// Per-type counters that number the child points.
	/// </summary>
	private int f;
	private int h;
	private int t;
	private int g;
	private int pp;

	void Start () {
        // Pitch is kept negated so Update can add Mouse Y and write back -rotationY; starting from
        // the current x angle avoids a jump on the first drag.
        rotationY = -transform.localEulerAngles.x;
	}
		
	void Update () {
		if(Input.GetMouseButtonDown(1)){
			isDrag = true;
			// Detaching first and moving p onto the camera means the reparenting below keeps the
			// camera's world position, so p turns around the camera's current spot.
			transform.parent = null;
			p.transform.position = transform.position;
		}
		
		if(Input.GetMouseButtonUp(1)){
			isDrag = false;
		}
		
		if(isDrag){
			if(transform.parent == null){
				transform.parent = p;
			}
			float rotationX = transform.parent.localEulerAngles.y + Input.GetAxis("Mouse X") * sensitivityR;
			transform.parent.localEulerAngles = new Vector3(0, rotationX, 0);
			
			// Pitch accumulates: with x angle 10, Mouse Y 2 and sensitivityR 3, rotationY goes -10
			// to -4 and the x angle becomes 4.
			rotationY += Input.GetAxis("Mouse Y") * sensitivityR;
			transform.localEulerAngles = new Vector3(-rotationY, 0,0);
		}

		// Only the sign of the scroll axis matters; the step is deltaTime times sensitivityP along
		// the camera's own forward.
		if(Input.GetAxis("Mouse ScrollWheel") < 0){
			transform.Translate(-Vector3.forward * Time.deltaTime * sensitivityP);
		}
		
		if(Input.GetAxis("Mouse ScrollWheel") > 0){
			transform.Translate(Vector3.forward * Time.deltaTime * sensitivityP);
		}

		if(Input.GetMouseButtonDown(0)){
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			RaycastHit hit;

			// The hit point is raised 0.25 units so the placed object sits above the surface.
			if(Physics.Raycast(ray, out hit) && Click(Input.mousePosition)){
				SetPoint(hit.point + new Vector3(0, 0.25f, 0));
			}
		}

		// Movement is in p's yawed frame, so W follows the horizontal look direction but ignores
		// pitch.
		if(Input.GetKey(KeyCode.W)){
			transform.parent.Translate(Vector3.forward * Time.deltaTime * moveSpeed);
		}
		
		if(Input.GetKey(KeyCode.S)){
			transform.parent.Translate(-Vector3.forward * Time.deltaTime * moveSpeed);
		}
		
		if(Input.GetKey(KeyCode.A)){
			transform.parent.Translate(-Vector3.right * Time.deltaTime * moveSpeed);
		}
		
		if(Input.GetKey(KeyCode.D)){
			transform.parent.Translate(Vector3.right * Time.deltaTime * moveSpeed);
		}

	}

    void OnGUI() {
        // The buttons fill a strip 600 wide and 60 high along the top, which Click excludes from
        // placement.
        if (GUI.Button(new Rect(0, 0, 100, 60), "设置Free点")) {
            CruuentObj = FreeObj;
            type = PointType.Free;
            currentName = "当前设置Free点";
        }
         if (GUI.Button(new Rect(100, 0, 100, 60), "设置Hide点")) {
            CruuentObj = HideObj;
            type = PointType.Hide;
            currentName = "当前设置Hide点";
        }
         if (GUI.Button(new Rect(200, 0, 100, 60), "设置Top")) {
            CruuentObj = TopObj;
            type = PointType.Top;
            currentName = "当前设置Top点";
        }
         if (GUI.Button(new Rect(300, 0, 100, 60), "设置BombBreak")) {
            CruuentObj = BombBreakObj;
            type = PointType.BombBreak;
            currentName = "当前设置BombBreak点";
        }
         if (GUI.Button(new Rect(400, 0, 100, 60), "设置PlayerPos")) {
            CruuentObj = PlayerPosObj;
            type = PointType.PlayerPos;
            currentName = "当前设置PlayerPos点";
        }
         if (GUI.Button(new Rect(500, 0, 100, 60), "设置Medical")) {
            CruuentObj = MedicalObj;
            type = PointType.Medical;
            currentName = "当前设置Medical点";
        }
        GUI.Label(new Rect(600, 0, 100, 60), currentName);
    }

    void SetPoint(Vector3 pos) {
        // Nothing is placed until a button has chosen a prefab.
        if (CruuentObj==null) {
            return;
        }
        switch (type) {
            case PointType.Free:
                SetFreePoint(pos);
                break;
            case PointType.Hide:
                SetHidePoint(pos);
                break;
            case PointType.Top:
                SetTopPoint(pos);
                break;
            case PointType.BombBreak:
                SetBombBreak(pos);
                break;
            case PointType.PlayerPos:
                SetPlayerPos(pos);
                break;
            case PointType.Medical:
                SetMedical(pos);
                break;
        }
    }

	/// <summary>
	/// Three clicks give FreePoint, then its children GPoint0 and GPoint1.
	/// </summary>
	void SetFreePoint(Vector3 pos){
		GameObject point = Instantiate(CruuentObj);
		if(FreeParent == null){
			point.name = "FreePoint";
			FreeParent = point;
		}
		else{
			point.transform.parent = FreeParent.transform;
			point.name = "GPoint" + f;
			f++;
		}

		// Position is set after parenting as a world position, so the parent does not offset it.
		point.transform.position = pos;
	}

	void SetHidePoint(Vector3 pos) {
        GameObject point = Instantiate(CruuentObj);
        if (HideParent == null) {
            point.name = "HidePoint";
			HideParent = point;
        }
        else {
            point.transform.parent = HideParent.transform;
            point.name = "GHidePoint" + h;
			h++;
        }

        point.transform.position = pos;
	}

	void SetBombBreak(Vector3 pos){
		GameObject point = Instantiate(CruuentObj);
        if (BombBreakParent == null) {
            point.name = "BombBreak";
			BombBreakParent = point;
        }
        else {
            point.transform.parent = BombBreakParent.transform;
            point.name = "BombBreak" + g;
			g++;
        }

        point.transform.position = pos;
	}

	void SetTopPoint(Vector3 pos){
		GameObject point = Instantiate(CruuentObj);
        if (TopParent == null) {
            point.name = "TopPoint";
			TopParent = point;
        }
        else {
            point.transform.parent = TopParent.transform;
            point.name = "Toppoint" + t;
			t++;
        }

        point.transform.position = pos;
	}

	/// <summary>
	/// The root is PlayerPos0, so children are numbered from 1: the second click gives PlayerPos1.
	/// </summary>
	void SetPlayerPos(Vector3 pos){
		GameObject point = Instantiate(CruuentObj);
		if(PlayerPosParent == null){
			point.name = "PlayerPos0";
			PlayerPosParent = point;
		}
		else{
			point.transform.parent = PlayerPosParent.transform;
            point.name = "PlayerPos" + (pp+1);
			pp++;
		}
		
		point.transform.position = pos;
	}
    /// <summary>
    /// Medical points get no parent; each is a separate root named Medical.
    /// </summary>
    void SetMedical(Vector3 pos) {
        GameObject point = Instantiate(CruuentObj);
        point.name = "Medical";
        point.transform.position = pos;
    }

	bool Click(Vector3 mousePosition) {
		// Input.mousePosition counts y from the bottom while GUI rects count from the top, so the
		// button strip is y above Screen.height-60. With height 768, a click at (250, 730) returns
		// false.
		if(mousePosition.x < 600 && mousePosition.y > Screen.height-60){
			return false;
		}
		return true;
	}
}
