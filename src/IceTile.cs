using UnityEngine;

/// <summary>
/// Provides sliding physics and SFX to simple move controllers.
/// </summary>
public class IceTile : MonoBehaviour 
{
	public AudioClip boxSlide;
	public AudioClip playerSlide;

	void OnEnable()
	{
		KaiaSimpleMoveController.SimpleMoveEvent += HandleKaiaSimpleMoveControllerSimpleMoveEvent;
		KaiaSimpleMoveController.PostMoveEvent += HandleKaiaPlayerMoveControllerPostMoveEvent;
	}

	void OnDisable()
	{
		KaiaSimpleMoveController.PostMoveEvent -= HandleKaiaPlayerMoveControllerPostMoveEvent;
		KaiaSimpleMoveController.SimpleMoveEvent -= HandleKaiaSimpleMoveControllerSimpleMoveEvent;
	}

	void HandleKaiaSimpleMoveControllerSimpleMoveEvent (object sender, KaiaSimpleMoveEventArgs e)
	{		
		if(Vector3.Distance(e.End, transform.position) < 0.25f) 
		{
			KaiaSimpleMoveController controller = sender as KaiaSimpleMoveController;
			if(AudioManager.sfx) {
				// Play sound effect if moving object is pushable box.
				if (controller.gameObject.name == "Pushable Box" && controller.audio.clip != boxSlide)
				{
					controller.audio.clip = boxSlide;
					controller.audio.Play();
				} 
				else if (controller.gameObject.name == "Kaia Player" && !controller.GetComponentInChildren<AudioSource>().isPlaying)
				{
					controller.GetComponentInChildren<AudioSource>().clip = playerSlide;
					controller.GetComponentInChildren<AudioSource>().Play();
				}
			}
		}
	}

	void HandleKaiaPlayerMoveControllerPostMoveEvent (object sender, KaiaPostSimpleMoveEventArgs e)
	{
		// Abort sliding if the move was forced .. like from a move crystal or something.
		if(e.MoveMode == MovementMode.Custom)
			return;
		
		if(Vector3.Distance(e.End, transform.position) < 0.25f) 
		{			
			KaiaSimpleMoveController controller = sender as KaiaSimpleMoveController;
			Vector3 displacement = e.End - e.Start;
			if (controller.tag == "Player") 
			{	
				// We need to inflate our displacement vector because we ultimately want to treat similarily
				// to tile distance (i.e 1, -1,0)
				if(displacement != Vector3.zero)
				{
					// We need to determine whether this segment of finish
					bool rejectMove = false, isFalling = false;
					Debug.DrawRay(controller.transform.position, displacement, Color.white, 5f);
					
					KaiaSimpleMoveRequest request = new KaiaSimpleMoveRequest(displacement* 2f, MovementMode.Ice, string.Empty);
					controller.CanMove(request, ref rejectMove, ref isFalling);
					
					if(rejectMove) {
						controller.PushMove(new KaiaSimpleMoveRequest(displacement, MovementMode.Custom, "Slide2Stop"));
					} else {
						controller.PushMove(new KaiaSimpleMoveRequest(displacement, MovementMode.Ice, string.Empty));
					}
					
					controller.gameObject.SendMessage("ShiftTilesWithDirection", SendMessageOptions.DontRequireReceiver);
				}
			} 
			else 
			{
				if(displacement != Vector3.zero)
				{
					// We need to determine whether this segment of finish
					bool rejectMove = false, isFalling = false;
					
					KaiaSimpleMoveRequest request = new KaiaSimpleMoveRequest(displacement, MovementMode.Ice, string.Empty);
					Debug.DrawLine(transform.position, transform.position + displacement, Color.green, 50f);

					controller.CanMove(request, ref rejectMove, ref isFalling);
					controller.PushMove(new KaiaSimpleMoveRequest(displacement, MovementMode.Ice, string.Empty));
				}
			}
		}
	}
}
