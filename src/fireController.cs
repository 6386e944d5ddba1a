using UnityEngine;

public class fireController : MonoBehaviour {
	// Set by GameDialogs.carFire; the next Update fires one bullet and clears it.
	public static bool isBulletFired;
	public GameObject bullet;

	void Update () {
		if (isBulletFired) {
			isBulletFired = false;
			Instantiate(bullet, transform.position, transform.rotation);
		}
	}
}
