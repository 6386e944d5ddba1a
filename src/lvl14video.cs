/*
 * Plays a timed scripted sequence once at start. A coroutine waits one second before each of three
 * steps; each step spawns a copy of an effect prefab at a marker's position and rotation. The
 * second and third steps also send a message to the camera. The first marker's first child is
 * shown at the first step and hidden 0.2 s after the third.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class lvl14video : MonoBehaviour
{

    public GameObject chunks1;
    public GameObject effect1;
    public GameObject bulletPos1;

    public GameObject chunks2;
    public GameObject effect2;
    public GameObject bulletPos2;

    public GameObject chunks3;
    public GameObject effect3;
    public GameObject bulletPos3;

    public GameObject maincamera;

    // Use this for initialization
    void Start()
    {

        // The coroutine is started by name, so renaming Video14 without updating this string
        // leaves nothing running.
        StartCoroutine("Video14");

    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Total run time is about 3.2 s: three 1 s waits, then 0.2 s before the child is hidden.
    /// </summary>
    IEnumerator Video14()
    {

        yield return new WaitForSeconds(1.00f);

        bulletPos1.transform.GetChild(0).gameObject.SetActive(true);
        chunks1 = Instantiate(effect1, bulletPos1.transform.position, bulletPos1.transform.rotation);

        yield return new WaitForSeconds(1.00f);

        // SendMessageUpwards calls a method with this name on components of maincamera and its
        // parents.
        maincamera.SendMessageUpwards("SetTar3");
        chunks2 = Instantiate(effect2, bulletPos2.transform.position, bulletPos2.transform.rotation);

        yield return new WaitForSeconds(1.00f);

        maincamera.SendMessageUpwards("SetTar4");
        chunks3 = Instantiate(effect3, bulletPos3.transform.position, bulletPos3.transform.rotation);

        yield return new WaitForSeconds(0.20f);
        bulletPos1.transform.GetChild(0).gameObject.SetActive(false);
    }
}
