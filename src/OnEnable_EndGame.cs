/*
 * The object starts inactive. When it is later enabled, it reports that the player reached the
 * end.
 */
using UnityEngine;

public class OnEnable_EndGame : MonoBehaviour 
{
    void Awake()
    {
        gameObject.active = false;
    }

    void OnEnable()
    {
        EventPublisher.OnPlayerReachedEnd();
    }
}
