/*
 * Undoes the dog rescue when enabled outside a level load. If GameManager records the animal as
 * held, it clears that flag, shows the cage, plays ClipName on AnimComponent and restores the
 * caged dog. It also destroys the object tagged Dog and re-enables the collider on the cage's
 * parent when one exists.
 */
using UnityEngine;

public class OnEnable_UndoPickUpCollectable : MonoBehaviour 
{
    public GameObject Cage;
    public GameObject CageDog;
    public Animation AnimComponent;
    public string ClipName;
    
	void OnEnable()
    {
        if(Application.isLoadingLevel)
        {
            return;
        }

        if(GameManager.Instance && GameManager.Instance.gotAnimal == true)
        {
            Debug.Log("Kaia did not save the dog!");
            GameManager.Instance.gotAnimal = false;

            Cage.active = true;
            AnimComponent.Play(ClipName);

            CageDog.SetActiveRecursively(true);

            Destroy(GameObject.FindGameObjectWithTag("Dog"));

            if(Cage.transform.parent.collider != null)
            {
                Cage.transform.parent.collider.enabled = true;
            }
        }
    }
}
