/*
 * Holds the player character's outfit, with the last one awakened as Instance. On enable it runs
 * the overridable UpdateOutfit and picks glove tab 1 with the equipped glove's material, or tab 0
 * without one. When a camera point exists, it spawns the camera control and publishes its camera
 * as gameData.mainCam.
 */
using UnityEngine;
using UnityEngine.UI;

public class CharOutfit : MonoBehaviour {

	public static CharOutfit Instance;
	public Animator anim;
	public Renderer gloveRenderer;
	public DCTab gloveTab;

	public Transform fpsCamPoint;

	public virtual void UpdateOutfit()
	{
	}

	void Awake()
	{
		Instance = this;
	}

	void OnEnable ()
	{
		if(DataClass.Instance == null || !StartFlag.isStart)
		{
			return;
		}
		UpdateOutfit();

		string equippedGlove = DataClass.Instance.userData.GetEquippedItemOf(DCItemType.Glove);
		if( !string.IsNullOrEmpty(equippedGlove) )
		{
			gloveTab.TabSelect(1);
			gloveRenderer.sharedMaterial = ItemStatic.dict[equippedGlove].playableMat;
		}
		else
		{
			gloveTab.TabSelect(0);
		}

		if(fpsCamPoint != null)
		{
			AttachCamControl();
		}
	}

	public void AttachCamControl()
	{
		Transform camControl = fpsCamPoint.FillObject(AppData.Instance.camControlPrefab, false);
		Camera cam = camControl.GetComponentInChildren<Camera>();
		if(cam != null)
		{
			DataClass.Instance.gameData.mainCam = cam;
		}
	}
}
