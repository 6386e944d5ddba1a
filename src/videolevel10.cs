/*
 * Plays a timed scripted exchange once the object starts: fake1 fires three pistol shots, and
 * fake2 reacts to the first two and dies on the third. One coroutine drives it. Each shot enables
 * child 13 of fake1, spawns an effect2 copy at bulletPos's position and rotation, and crossfades
 * pistolshoot. Half a second later it hides child 13, shows fake2's child 14 and crossfades
 * react1. Shots begin at 0.5, 2.0 and 3.5 seconds.
 */
using UnityEngine;
using System.Collections;
public class videolevel10 : MonoBehaviour {
	public GameObject fake1;
	public GameObject fake2;
	public GameObject chunks2;
	public GameObject effect2;
	public GameObject bulletPos;
	// Use this for initialization
	void Start () {
		// The string must match the video10 method name exactly, because the compiler does not
		// check it.
		StartCoroutine("video10");
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	IEnumerator video10 () {
		yield return new WaitForSeconds(.5f);
		fake1.transform.GetChild(13).gameObject.SetActive(true);
		// Each Instantiate overwrites chunks2, so the field only holds the most recently spawned
		// effect.
		chunks2 = Instantiate(effect2,bulletPos.transform.position,bulletPos.transform.rotation);
				fake1.GetComponent<Animation>().CrossFade("pistolshoot");
				yield return new WaitForSeconds(.5f);
				fake2.transform.GetChild(14).gameObject.SetActive(true);
				fake1.transform.GetChild(13).gameObject.SetActive(false);
				fake2.GetComponent<Animation>().CrossFade("react1");
						
		yield return new WaitForSeconds(1.0f);
		fake2.transform.GetChild(14).gameObject.SetActive(false);
		fake1.transform.GetChild(13).gameObject.SetActive(true);
		chunks2 = Instantiate(effect2,bulletPos.transform.position,bulletPos.transform.rotation);
				fake1.GetComponent<Animation>().CrossFade("pistolshoot");
				yield return new WaitForSeconds(.5f);
				fake2.transform.GetChild(14).gameObject.SetActive(true);
				fake1.transform.GetChild(13).gameObject.SetActive(false);
				fake2.GetComponent<Animation>().CrossFade("react1");
						
		yield return new WaitForSeconds(1.0f);
		fake2.transform.GetChild(14).gameObject.SetActive(false);
		fake1.transform.GetChild(13).gameObject.SetActive(true);
					chunks2 = Instantiate(effect2,bulletPos.transform.position,bulletPos.transform.rotation);
				fake1.GetComponent<Animation>().CrossFade("pistolshoot");
				yield return new WaitForSeconds(.5f);
				// The third hit turns off child 14, turns on child 15 and plays death1 instead of
				// react1.
				fake2.transform.GetChild(14).gameObject.SetActive(false);
				fake2.transform.GetChild(15).gameObject.SetActive(true);
				fake1.transform.GetChild(13).gameObject.SetActive(false);
				fake2.GetComponent<Animation>().CrossFade("death1");
	}
}
