/*
 * Turns the Rigidbody's interpolation off and back on a physics step later, both at start and on
 * each FixShake call; it does nothing if there is no Rigidbody.
 */
using UnityEngine;
using System.Collections;

[AddComponentMenu("BoneCracker Games/Realistic Car Controller/Camera/Hood Camera")]
public class RCC_HoodCamera : MonoBehaviour {

	void Start() {
		StartCoroutine(FixShakeDelayed());
	}

    public void FixShake() {
		StartCoroutine(FixShakeDelayed());
	}

	IEnumerator FixShakeDelayed() {

		if (!GetComponent<Rigidbody>())
			yield break;

		// Waiting for a fixed update before each change keeps interpolation off across a physics
		// step.
		yield return new WaitForFixedUpdate();
        GetComponent<Rigidbody>().interpolation = RigidbodyInterpolation.None;

        yield return new WaitForFixedUpdate();
        GetComponent<Rigidbody>().interpolation = RigidbodyInterpolation.Interpolate;

	}


}
