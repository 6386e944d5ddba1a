/*
 * Bundles an integer damage amount with the GameObject that owns it.
 */
using UnityEngine;

public struct DamagePackage
{
	public GameObject	Owner;
	public int			Damage;
}
