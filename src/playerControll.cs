/*
 * Holds one static integer, carselected, naming which drivable car is chosen.
 */
using UnityEngine;

public class playerControll : MonoBehaviour {
	public static int carselected;
}
