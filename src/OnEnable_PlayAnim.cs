/*
 * Plays AnimClip when this object is enabled. If UseStateInterface is set, it plays only when a
 * state owner calls OnStateEnable. The Animation comes from AnimComponent or is looked up on
 * AnimGameObject, the clip is added if missing, and a negative Speed plays it backward from the
 * end. A CheckAbove component, when present, can block playback.
 */
using UnityEngine;

public class OnEnable_PlayAnim : MonoBehaviour, IStateObject 
{
    public bool UseStateInterface;

    public bool PlayOnLevelPair;
    public GameObject AnimGameObject;
    public Animation AnimComponent;
    public AnimationClip AnimClip;
    public bool IgnoreDuringInit = true;
    public float Speed = 1.0f;
    public CheckAbove checkAboveScript;
    private bool isBlocked;

    void OnLevelWasLoaded()
    {
        // Once a level has loaded, playback is no longer skipped during loading, and the
        // CheckAbove reference is fetched again from this object.
        IgnoreDuringInit = false;
        checkAboveScript = gameObject.GetComponent<CheckAbove>();
    }

    void OnEnable()
    {
        if(UseStateInterface)
        {
            return;
        }

        OnStateEnable();
    }

    public void OnStateEnable()
    {
        if (checkAboveScript != null)
        {
            // isBlocked keeps its previous value when no CheckAbove is set.
            isBlocked = checkAboveScript.isBlocked();
        }


        if(IgnoreDuringInit && Application.isLoadingLevel)
            return;

        if (isBlocked == true)
        {
            return;
        }

        if(null != AnimGameObject && null == AnimComponent)
        {
            // Prefers an Animation on AnimGameObject itself, and otherwise takes the first one in
            // its children.
            if(null != AnimGameObject.animation)
            {
                AnimComponent = AnimGameObject.animation;
            }
            else
            {
                AnimComponent = AnimGameObject.GetComponentInChildren<Animation>();
            }
        }

        if(null == AnimComponent)
        {
            Debug.Log("OnEnable_PlayAnim: gameObject " + AnimGameObject.name + " has no AnimComponent", this );
            return;
        }

        // Clips are played by name, so a clip not yet on the component is first added under its
        // own name.
        if(null == AnimComponent.GetClip(AnimClip.name))
        {
            AnimComponent.AddClip(AnimClip, AnimClip.name);
        }

        AnimComponent.Play(AnimClip.name);
        AnimationState state = AnimComponent[AnimClip.name];

        //  Animation speed -1 means play the anim backwards.
        //  But you've gotta move the anim to the end or it won't play.
        state.speed = Speed;
        if( Speed < 0.0f )
        {
            state.normalizedTime = 1.0f;
        }
    }

    public void OnStateDisable()
    {
    }
}
