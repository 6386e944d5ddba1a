/*
 * Holds fifteen GameObject fields, each given a collider-bearing child by the host.
 */
using UnityEngine;

public class PlayerController : MonoBehaviour {
	public GameObject AA, AA1, AA2, AA3, AA4, AA5, AA6, AA7, AA8, AA9, AA10, AA11, AA12, AA13, AA14;
}
