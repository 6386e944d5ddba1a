/*
 * Plays a scripted two-shooter burst once at start. A coroutine repeatedly spawns copies of two
 * effect prefabs at two marker transforms and crossfades the pistolshoot clip on the Animation
 * components of fake1 and fake2, with half-second pauses between volleys. One child each of fake1
 * and fake2 is shown during the burst and hidden at the end. At that point two children of fake3
 * are turned on and both shooters crossfade back to idle1.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class lvl15video : MonoBehaviour
{

    /// <summary>
    /// fake1 and fake2 need an Animation component with pistolshoot and idle1 clips, and enough
    /// children for indices 5 and 13; fake3 needs at least seven children, or GetChild fails.
    /// </summary>
    public GameObject fake1;
    public GameObject fake2;
    public GameObject fake3;

    /// <summary>
    /// Each Instantiate below overwrites these fields, so they only ever hold the latest spawned
    /// copy.
    /// </summary>
    public GameObject chunks2;
    public GameObject effect2;
    public GameObject bulletPos;

    public GameObject chunks22;
    public GameObject effect22;
    public GameObject bulletPos2;

    // Use this for initialization
    void Start()
    {

        StartCoroutine("Video15");

    }

    // Update is called once per frame
    void Update()
    {

    }

    IEnumerator Video15()
    {
        // WaitForSeconds yields at least one frame, so the first volley fires after Start returns
        // rather than inside it.
        yield return new WaitForSeconds(0.01f);


        chunks2 = Instantiate(effect2, bulletPos.transform.position, bulletPos.transform.rotation);
        fake1.transform.GetChild(5).gameObject.SetActive(true);
        fake1.GetComponent<Animation>().CrossFade("pistolshoot");

        chunks22 = Instantiate(effect22, bulletPos2.transform.position, bulletPos2.transform.rotation);
        fake2.transform.GetChild(13).gameObject.SetActive(true);
        fake2.GetComponent<Animation>().CrossFade("pistolshoot");

        // There are six 0.5 s waits in all, so the final reset happens about 3.01 s after the
        // coroutine starts.
        yield return new WaitForSeconds(0.50f);

        // Calls with no yield between them run in the same frame, so this volley spawns two copies
        // of each prefab at the same spot at once.
        chunks2 = Instantiate(effect2, bulletPos.transform.position, bulletPos.transform.rotation);
        fake1.GetComponent<Animation>().CrossFade("pistolshoot");

        chunks22 = Instantiate(effect22, bulletPos2.transform.position, bulletPos2.transform.rotation);
        fake1.GetComponent<Animation>().CrossFade("pistolshoot");

        chunks2 = Instantiate(effect2, bulletPos.transform.position, bulletPos.transform.rotation);
        fake1.GetComponent<Animation>().CrossFade("pistolshoot");

        chunks22 = Instantiate(effect22, bulletPos2.transform.position, bulletPos2.transform.rotation);
        fake2.GetComponent<Animation>().CrossFade("pistolshoot");

        yield return new WaitForSeconds(0.50f);

        chunks2 = Instantiate(effect2, bulletPos.transform.position, bulletPos.transform.rotation);
        fake1.GetComponent<Animation>().CrossFade("pistolshoot");

        chunks22 = Instantiate(effect22, bulletPos2.transform.position, bulletPos2.transform.rotation);
        fake1.GetComponent<Animation>().CrossFade("pistolshoot");

        chunks2 = Instantiate(effect2, bulletPos.transform.position, bulletPos.transform.rotation);
        fake1.GetComponent<Animation>().CrossFade("pistolshoot");

        chunks22 = Instantiate(effect22, bulletPos2.transform.position, bulletPos2.transform.rotation);
        fake2.GetComponent<Animation>().CrossFade("pistolshoot");

        yield return new WaitForSeconds(0.50f);

        chunks2 = Instantiate(effect2, bulletPos.transform.position, bulletPos.transform.rotation);
        fake1.GetComponent<Animation>().CrossFade("pistolshoot");

        chunks22 = Instantiate(effect22, bulletPos2.transform.position, bulletPos2.transform.rotation);
        fake1.GetComponent<Animation>().CrossFade("pistolshoot");

        yield return new WaitForSeconds(0.50f);

        chunks2 = Instantiate(effect2, bulletPos.transform.position, bulletPos.transform.rotation);
        fake1.GetComponent<Animation>().CrossFade("pistolshoot");

        chunks22 = Instantiate(effect22, bulletPos2.transform.position, bulletPos2.transform.rotation);
        fake1.GetComponent<Animation>().CrossFade("pistolshoot");

        chunks2 = Instantiate(effect2, bulletPos.transform.position, bulletPos.transform.rotation);
        fake1.GetComponent<Animation>().CrossFade("pistolshoot");

        chunks22 = Instantiate(effect22, bulletPos2.transform.position, bulletPos2.transform.rotation);
        fake2.GetComponent<Animation>().CrossFade("pistolshoot");

        yield return new WaitForSeconds(0.50f);

        chunks2 = Instantiate(effect2, bulletPos.transform.position, bulletPos.transform.rotation);
        fake1.GetComponent<Animation>().CrossFade("pistolshoot");

        chunks22 = Instantiate(effect22, bulletPos2.transform.position, bulletPos2.transform.rotation);
        fake1.GetComponent<Animation>().CrossFade("pistolshoot");

        yield return new WaitForSeconds(0.50f);

        // Nothing restarts the coroutine, so this final state stays until other code changes it.
        fake3.transform.GetChild(6).gameObject.SetActive(true);
        fake3.transform.GetChild(1).gameObject.SetActive(true);
        fake1.transform.GetChild(5).gameObject.SetActive(false);
        fake2.transform.GetChild(13).gameObject.SetActive(false);
        fake2.GetComponent<Animation>().CrossFade("idle1");
        fake1.GetComponent<Animation>().CrossFade("idle1");

    }
}
