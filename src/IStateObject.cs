/*
 * An object switched on and off by a level state instead of by OnEnable/OnDisable.
 */
public interface IStateObject
{
	void OnStateEnable();
	void OnStateDisable();
}
