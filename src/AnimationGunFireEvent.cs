/*
 * Relays an animation event's GunFire call to the linked shotgun outfit.
 */
using UnityEngine;

public class AnimationGunFireEvent : MonoBehaviour {

	public ShotgunCharOutfit outfit;

	public void GunFire()
	{
		outfit.GunFire();
	}
}
