/*
 * Plays the Idle animation when OnWalkupComplete is called.
 */
using UnityEngine;

public class IntroKaia : MonoBehaviour
{

    private void OnWalkupComplete()
    {
        animation.Play("Idle");
    }

}
