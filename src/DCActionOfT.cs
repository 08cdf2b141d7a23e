/*
 * A one-argument DCAction: doAction passes the value on, or does nothing when unset.
 */
using System;

public struct DCAction<T>
{
	public Action<T> OnAction;

	public void doAction(T value)
	{
		if(OnAction != null)
		{
			OnAction(value);
		}
	}
}
