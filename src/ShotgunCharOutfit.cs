/*
 * Places the equipped shotgun's model at the gun point and then runs the base outfit update;
 * GunFire plays the shot sound.
 */
using UnityEngine;

public class ShotgunCharOutfit : CharOutfit
{

	public Transform gunBodyPoint;

	// Called by the animation event through AnimationGunFireEvent.
	public void GunFire()
	{
		DCUtility.soundPopAtOrigin("shotgunFire", false);
	}

	public override void UpdateOutfit()
	{
		string equippedSG = DataClass.Instance.userData.GetEquippedItemOf(DCItemType.Shotgun);
		// With no shotgun equipped, the gun point keeps whatever it already holds.
		if(!string.IsNullOrEmpty(equippedSG))
		{
			gunBodyPoint.FillObject( ItemStatic.dict[ equippedSG ].playablePrefab, false );
		}

		base.UpdateOutfit();
	}
}
