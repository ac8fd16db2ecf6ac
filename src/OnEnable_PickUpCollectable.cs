/*
 * Frees the caged dog when this object is enabled outside a level load. It tells the Player-tagged
 * object to stop recording the animal. If the dog is not already held, it sets
 * GameManager.gotAnimal, hides the cage and the caged dog, spawns DogFollower, notifies the object
 * tagged Ghost Kaia and turns off the collider on the cage's parent.
 */
using UnityEngine;

public class OnEnable_PickUpCollectable : MonoBehaviour 
{
    public GameObject Cage;
    public GameObject CageDog;
    public GameObject DogFollower;
    
	void OnEnable()
    {
        if(Application.isLoadingLevel)
        {
            return;
        }

        if (GameManager.Instance  )
        {
            GameObject.FindWithTag("Player").SendMessage("StopRecordingAnimal", SendMessageOptions.DontRequireReceiver);
            
            if (GameManager.Instance.gotAnimal == false)
            {
                Debug.Log("Kaia saved the dog!");
                GameManager.Instance.gotAnimal = true;


                Cage.active = false;
                CageDog.SetActiveRecursively(false);

                // The follower appears at this object's position, with the caged dog's rotation.
                Instantiate(DogFollower, transform.position, CageDog.transform.rotation);

                GameObject ghostKaia = GameObject.FindWithTag("Ghost Kaia");
                if(ghostKaia != null)
                {
                    ghostKaia.SendMessage("DogHasBeenCollected");
                }

                Cage.transform.parent.collider.enabled = false;
            }
        }
    }
}
