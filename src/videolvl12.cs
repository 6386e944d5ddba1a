/*
 * After an 8.4 second wait, enables child 14 of fake1 and crossfades fake1 into death1. It then
 * disables fake1's CharterScript and fake2's charterscript2 components.
 */
using UnityEngine;
using System.Collections;

public class videolvl12 : MonoBehaviour {
	public GameObject fake1;
	public GameObject fake2;
	// Use this for initialization
	void Start () {
		StartCoroutine("Video12");
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	IEnumerator Video12 () {
		yield return new WaitForSeconds(8.4f);
			fake1.transform.GetChild(14).gameObject.SetActive(true);
		fake1.GetComponent<Animation>().CrossFade("death1");
		fake1.GetComponent<CharterScript>().enabled=false;
		fake2.GetComponent<charterscript2>().enabled=false;
	}
}
