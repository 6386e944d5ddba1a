/*
 * Declares an empty MonoBehaviour that only the level 12 cutscene objects carry.
 */
using UnityEngine;

public class charterscript2 : MonoBehaviour {
}
