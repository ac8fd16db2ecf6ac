/*
 * Lets a click stop the bonus-level preview, and hides or shows this button as the game pauses and
 * resumes. It listens for the pause and level-end events while enabled, and it handles a level end
 * as a pause. Once a click has stopped the preview, the button stays hidden after unpause.
 */
using UnityEngine;

public class OnClick_StopPreview : MonoBehaviour 
{
    /// <summary>
    /// Set once the preview has been stopped. PauseEventHandler checks it so that unpausing does
    /// not bring the button back.
    /// </summary>
    private bool hasTriggered = false;

    void OnEnable()
    {
        EventPublisher.PauseEvent += PauseEventHandler;
        EventPublisher.LevelEnd += LevelEndEventHandler;
    }

    void OnDestroy()
    {
        Debug.LogWarning("Unsubscribing");
        EventPublisher.PauseEvent -= PauseEventHandler;
        EventPublisher.LevelEnd -= LevelEndEventHandler;
    }

    void OnDisable()
    {
        Debug.LogWarning("Unsubscribing");
        EventPublisher.PauseEvent -= PauseEventHandler;
        EventPublisher.LevelEnd -= LevelEndEventHandler;
    }


    void OnClick()
    {
        GameObject bonusLevelTrigger = GameObject.Find("BonusLevelTrigger");
        BonusLevelTrigger trigger = bonusLevelTrigger.GetComponent<BonusLevelTrigger>();

        if (trigger)
        {
            trigger.StopPreview();
            hasTriggered = true;
            collider.enabled = false;
        }

    }

    void LevelEndEventHandler(object sender, LevelEndEventArgs e)
    {
        // A level end reuses the paused branch, so the button ends hidden with its collider off.
        PauseEventHandler(true);
        return;
    }

    private void PauseEventHandler(bool isPaused)
    {
        Debug.Log("Checking paused state");

        if(GameManager.Instance.levelType == LevelType.Bonus && gameObject.active)
        {
            //if paused, disable
            if (isPaused == true)
            {
                // Deactivating runs OnDisable, which unsubscribes. Reactivating this object alone
                // runs OnEnable, which subscribes again, so it still hears the unpause while its
                // children stay hidden.
                gameObject.SetActiveRecursively(false);
                gameObject.active = true;
                collider.enabled = false;
            }
            //if unpaused, and the preview was not stopped, renable
            else if (hasTriggered == false)
            {
                gameObject.SetActiveRecursively(true);
                collider.enabled = true;
            }
        }
    }

}
