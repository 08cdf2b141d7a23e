using UnityEngine;

/// <summary>
/// Turns the pointer into touch events: Begin on press, Move each frame while held, End on release.
/// </summary>
public class TouchHandler : MonoBehaviour {

	public static TouchHandler Instance;

	public DCAction<Vector2> OnTouchBegin;
	public DCAction<Vector2> OnTouchMove;
	public DCAction<Vector2> OnTouchEnd;

	void Awake()
	{
		Instance = this;
	}

	void Update()
	{
		Vector2 pos = Input.mousePosition;
		if(Input.GetMouseButtonDown(0))
		{
			OnTouchBegin.doAction(pos);
		}
		else if(Input.GetMouseButton(0))
		{
			OnTouchMove.doAction(pos);
		}
		if(Input.GetMouseButtonUp(0))
		{
			OnTouchEnd.doAction(pos);
		}
	}
}
