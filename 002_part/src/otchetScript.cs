/*
 * Shows a one-second-per-step 3, 2, 1, Go! countdown on this object's TextMesh whenever it is
 * enabled, then resumes the level and hides itself.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class otchetScript : MonoBehaviour
{

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	void OnEnable()
	{
		// Runs on every enable, so reactivating the object replays the countdown from 3.
		StartCoroutine("countDown");
	}

	IEnumerator countDown()
	{
		transform.GetComponent<TextMesh>().text = "3";
		yield return new WaitForSeconds(1);
		transform.GetComponent<TextMesh>().text = "2";
		yield return new WaitForSeconds(1);
		transform.GetComponent<TextMesh>().text = "1";
		yield return new WaitForSeconds(1);
		transform.GetComponent<TextMesh>().text = "Go!";
		yield return new WaitForSeconds(1);
		// Reached about four seconds after enabling.
		gameManager.Instance.continueTheLevel2();
		gameObject.SetActive(false);
	}
}
