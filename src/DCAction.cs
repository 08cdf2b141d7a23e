using System;

/// <summary>
/// A callback slot; a struct, so an unset field needs no setup and doAction does nothing.
/// </summary>
public struct DCAction
{
	public Action OnAction;

	public void doAction()
	{
		if(OnAction != null)
		{
			OnAction();
		}
	}
}
