/*
 * Holds one static integer, soundoff, shared by all scripts.
 */
using UnityEngine;

public class GameUI : MonoBehaviour {
	public static int soundoff;
}
