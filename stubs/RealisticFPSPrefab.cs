// Stand-in for the Realistic FPS Prefab's weapon scripts, not that package: only the members GameManager uses.
using System.Collections;
using UnityEngine;

public class PlayerWeapons : MonoBehaviour
{
	public int firstWeapon;
	public int currentWeapon;

	public IEnumerator SelectWeapon(int weapon, bool sendToScene, bool dropped)
	{
		currentWeapon = weapon;
		yield break;
	}
}

public class WeaponBehavior : MonoBehaviour
{
	public bool haveWeapon;
}
