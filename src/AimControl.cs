/*
 * Turns an aiming anchor from touch drags and keeps a UI crosshair over a target. During a drag,
 * the touch callbacks set a goal angle. Update eases toward that goal, applies clamped angles to
 * the anchor and projects the target onto the canvas. Aiming starts only in the "shotInfo" state,
 * and lifting the finger sends FIRE only in "aim".
 */
using UnityEngine;
using UnityEngine.UI;
using HutongGames.PlayMaker;

public class AimControl : MonoBehaviour {

	public Transform anchor;
	public Transform target;
	public RectTransform hairs;
	public Animator anim;
	public Camera mainCam;
	public Canvas uiCam;
	public RectTransform canvasRect;

	private Vector2 screenPos;
	private Vector2 uiPos;

	bool gunIsMove = false;

	Vector2 currentRot;
	Vector2 objectPos;
	public float speed;
	public float sensitive;
    private float dpi;
	float widthRatio = 0.1f;
	public Vector2 maxAngle;
	Vector2 startPoint;
	Vector2 deltaPoint;
	Vector2 deltaLerp;
	public bool zeroPosition;


	void Awake(){
        // The engine reports 0 when it does not know the density; 160 is the baseline density.
        this.dpi = Screen.dpi > 0f ? Screen.dpi : 160f;
		canvasRect = uiCam.GetComponent<RectTransform>();
	}
	void OnEnable()
	{
		Debug.Log("OnEnable");
		if(TouchHandler.Instance == null)
		{
			return;
		}
		TouchHandler.Instance.OnTouchBegin.OnAction += OnTouchStart;
		TouchHandler.Instance.OnTouchMove.OnAction += OnTouchMove;
		TouchHandler.Instance.OnTouchEnd.OnAction += OnTouchEnd;
	}
	void OnDisable()
	{
		Debug.Log("OnDisable");
		if(TouchHandler.Instance == null)
		{
			return;
		}
		TouchHandler.Instance.OnTouchBegin.OnAction -= OnTouchStart;
		TouchHandler.Instance.OnTouchMove.OnAction -= OnTouchMove;
		TouchHandler.Instance.OnTouchEnd.OnAction -= OnTouchEnd;
	}

	void Update()
	{
		if(gunIsMove)
		{
			// Eases rather than jumps: at 60 fps each frame closes about 2/60, roughly 3%, of the
			// remaining gap.
			currentRot.x = Mathf.LerpAngle(currentRot.x, objectPos.x, Time.deltaTime * 2);
			currentRot.y = Mathf.LerpAngle(currentRot.y, objectPos.y, Time.deltaTime * 2);

			// Vertical drag drives pitch (negated) and horizontal drag drives yaw; only the
			// applied angles are clamped, so currentRot itself can run past maxAngle.
			anchor.localEulerAngles = new Vector3(Mathf.Clamp(-currentRot.y, -maxAngle.y, maxAngle.y), Mathf.Clamp(currentRot.x, -maxAngle.x, maxAngle.x), 0f);

			screenPos = mainCam.WorldToViewportPoint(target.position);
			// Maps viewport 0..1 to canvas units centred on zero: with a canvas 1080 wide,
			// viewport x 0.75 gives 0.75*1080 - 540 = 270.
			uiPos = new Vector2(screenPos.x * canvasRect.sizeDelta.x - canvasRect.sizeDelta.x * 0.5f, screenPos.y * canvasRect.sizeDelta.y - canvasRect.sizeDelta.y * 0.5f);

			hairs.anchoredPosition = uiPos;
		}
		else if(zeroPosition)
		{
			// After aiming, this eases back to rest and snaps exactly to zero once both angles are
			// within 1° of zero, on either side of the 0..360 wrap that the engine reports.
			anchor.localRotation = Quaternion.Lerp(anchor.localRotation, Quaternion.identity, Time.deltaTime * 10f);
			if(Mathf.Abs(Mathf.DeltaAngle(0f, anchor.localEulerAngles.x)) < 1)
			{
				if(Mathf.Abs(Mathf.DeltaAngle(0f, anchor.localEulerAngles.y)) < 1)
				{
					anchor.localRotation = Quaternion.identity;
					currentRot = Vector2.zero;
					zeroPosition = false;
				}
			}
		}
	}

	public void SetActive(bool state)
	{
		this.gameObject.SetActive(state);
	}

	public void InitPosition()
	{
	}

	void OnTouchStart(Vector2 pos)
	{
		if(SubGameControl.Instance.fsm.ActiveStateName.Equals("shotInfo"))
		{
			Debug.Log("OnTouchStart_aimControl");
			gunIsMove = true;

			startPoint = pos;
			objectPos = currentRot;
			deltaPoint = currentRot;

			SubGameControl.Instance.fsm.SendEvent("AIMSTART");
		}
	}

	void OnTouchMove(Vector2 pos)
	{
		// Measured from the touch start, and widthRatio cancels the 0.1, so an 80 px drag at 160
		// dpi with sensitive 1 and speed 2 gives 1 degree.
		deltaPoint = (pos - startPoint) * sensitive * widthRatio * speed / ( 0.1f * dpi);

		deltaLerp = Vector2.Lerp(deltaLerp, deltaPoint, 0.2f);

		// Each move event adds the smoothed offset again, so a finger held far from its start
		// keeps turning the goal, faster the farther it is.
		objectPos += deltaLerp;
	}

	// when touch end
	void OnTouchEnd(Vector2 pos)
	{
		gunIsMove = false;
		if(SubGameControl.Instance.fsm.ActiveStateName.Equals("aim"))
		{
			SubGameControl.Instance.fsm.SendEvent("FIRE");
		}
	}
}
