/*
 * Lets a box be pushed by any other move controller that walks into it. It listens to every
 * SimpleMoveEvent. When another mover's destination lands within half a unit of the box on the
 * ground plane, it asks its own controller whether the same displacement is allowed and, if so,
 * schedules PushMove after Delay. BoxFall sinks the box and deactivates it. The undo snapshot
 * restores the active flag and cancels any pending push.
 */
using System;
using System.Collections;
using UnityEngine;

[RequireComponent(typeof(KaiaSimpleMoveController))]
[RequireComponent(typeof(Rigidbody))]
public class PushableObject : MonoBehaviour , IUndoable 
{
	public KaiaSimpleMoveController SimpleMoveController;
	public AudioClip boxPush;
	public float Delay;
	
	public MeshRenderer myRenderer;

  void OnEnable()
  {
    KaiaSimpleMoveController.SimpleMoveEvent += HandleKaiaSimpleMoveControllerSimpleMoveEvent;
    UndoManager.RegisterUndoObject(this);
  }

  void OnDisable()
  {
    KaiaSimpleMoveController.SimpleMoveEvent -= HandleKaiaSimpleMoveControllerSimpleMoveEvent;
    UndoManager.UnregisterUndoObject(this);
  }

  void HandleKaiaSimpleMoveControllerSimpleMoveEvent (object sender, KaiaSimpleMoveEventArgs e)
  {
    // The box ignores its own moves and any event that arrives while it is already moving.
    if(sender == SimpleMoveController as System.Object)
      return;
    
    if(SimpleMoveController.isMoving)
      return;
    
    Vector3 displacement = e.End - transform.position;
    displacement.y = 0f;

    // A squared distance under 0.25 means less than 0.5 units apart, measured flat because y was
    // zeroed.
    if(Vector3.SqrMagnitude(displacement) < 0.25f)
    {
      bool rejectMove = false, isFalling = false;
      SimpleMoveController.CanMove(
          new KaiaSimpleMoveRequest(e.End - e.Start, MovementMode.Walk, string.Empty),
          ref rejectMove, ref isFalling);
      
      if(!rejectMove)
      {
        // pushArgs holds only the latest accepted event. Each accepted event queues its own
        // PushMove, and each one reads pushArgs when it runs.
        pushArgs = e;
        Invoke("PushMove", Delay);
      }
    }
  }

  KaiaSimpleMoveEventArgs pushArgs;
  void PushMove()
  {
    SimpleMoveController.PushMove(
        new KaiaSimpleMoveRequest(pushArgs.End - pushArgs.Start, MovementMode.Walk, string.Empty));
  }

  public IEnumerator BoxFall() {
    yield return new WaitForSeconds(0.5f);
    // The box drops about 5 units per second of frame time until y reaches -5, then it is
    // deactivated.
    while(transform.position.y > -5) {
      transform.position = new Vector3(transform.position.x, transform.position.y-( Time.deltaTime * 5), transform.position.z);
      yield return new WaitForSeconds(0.01f);
    }
    if(transform.position.y <= -5) {
      gameObject.active = false;
      gameObject.SetActiveRecursively(false);
    } 
  }

  public System.Action OnSaveUndoSnapshot()
  {
    var wasActive = gameObject.active;
    return () => 
    {
      if(!wasActive)
        gameObject.SetActiveRecursively(false);
      else
        gameObject.SetActiveRecursively(true);

      // Cancelling stops a push scheduled before the undo from firing after it.
      CancelInvoke("PushMove");
    };
  }
}
