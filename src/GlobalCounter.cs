/*
 * A Counter that shows globalVar. It subscribes to GlobalVarChange while enabled and refreshes at
 * once; subclasses override the virtual CheckValue methods to change how the value updates.
 */
using UnityEngine;

public class GlobalCounter : Counter
{
    protected int globalVar;
    protected override void OnEnable()
    {
		EventPublisher.GlobalVarChange += CheckValue;
        base.OnEnable();
        CheckValue();
    }

    protected virtual void CheckValue(GlobalVarType globalVarType)
    {
		DisplayText(globalVar);
    }
	protected virtual void CheckValue()
	{
		DisplayText(globalVar);
	}
	
	protected virtual void OnDisable()
	{
		EventPublisher.GlobalVarChange -= CheckValue;
	}
    protected virtual void OnDestroy()
    {
		// Also unsubscribes on destroy, so a destroyed counter is not left on the event.
		EventPublisher.GlobalVarChange -= CheckValue;
    }
}
