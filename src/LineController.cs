/*
 * Destroys its game object 0.2 seconds after it starts.
 */
using UnityEngine;
using System.Collections;

public class LineController : MonoBehaviour {

	// Use this for initialization
	void Start () {
		StartCoroutine(disable());
	}

	IEnumerator disable() {
		yield return new WaitForSeconds(0.2f);
		Destroy(gameObject);
	}
}
