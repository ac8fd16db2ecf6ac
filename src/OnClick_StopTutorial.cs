/*
 * Drives the pause-menu button that turns tutorial tips on and off, and hides or shows the button
 * around pauses and the level end. OnEnable looks for the tutorial object by name and deactivates
 * the button if there is none. Otherwise, on first use the button waits hidden for the
 * tutorial-start event, and after that it only re-enables its collider. OnClick flips the static
 * Tutorial.TutorialActive flag, swaps the label's localization key, and hides or shows the
 * tutorial panel, image and path. On pause, tips that are on are switched off through OnClick, and
 * TutActiveBeforePause records this so that unpausing switches them back on.
 */
using UnityEngine;

public class OnClick_StopTutorial : MonoBehaviour 
{
    private bool hasInitialized = false;
    /// <summary>
    /// Holds whether tips were on when the last pause began. The unpause branch reads it to decide
    /// whether to turn them back on.
    /// </summary>
    private bool TutActiveBeforePause = true;
    private bool hasTriggered = false;
    private GameObject tutorialObject;
    private UILabel label;
    private UISprite background;
    private UILocalize localization;
    private Tutorial tutorial;

    void Awake()
    {
        // Expects child objects named Label and Background. The localization component sits on the
        // label.
        label = this.transform.Find("Label").GetComponent<UILabel>();
        background = this.transform.Find("Background").GetComponent<UISprite>();
        localization = label.gameObject.GetComponent<UILocalize>();
    }

    void OnEnable()
    {
        tutorialObject = GameObject.Find("Tutorial");

        //the tutorial path has the Tutorial component, so we need to find that instead
        if (!tutorialObject)
        {
            tutorialObject = GameObject.Find("TutorialItem");
        }

        if(tutorialObject != null)
        {
            // After the tutorial has started once, re-enabling only restores the collider.
            if (hasInitialized == true)
            {
                collider.enabled = true;
            }
            else
            {
                // On the first enable, label and background are hidden and clicks are off until
                // the tutorial-start event arrives.
                label.gameObject.active = false;
                background.gameObject.active = false;
                collider.enabled = false;
                EventPublisher.TutorialStartEvent += TutorialStartEventHandler;
            }

            EventPublisher.PauseEvent += PauseEventHandler;
            EventPublisher.LevelEnd += LevelEndEventHandler;
        }
        else
        {
            gameObject.SetActiveRecursively(false);
        }
    }

    /// <summary>
    /// Runs once. It shows the button, turns clicks on and removes itself from the event, so later
    /// starts are ignored.
    /// </summary>
    void TutorialStartEventHandler()
    {
        hasInitialized = true;
        gameObject.SetActiveRecursively(true);
        collider.enabled = true;

        EventPublisher.TutorialStartEvent -= TutorialStartEventHandler;
    }

    void OnDestroy()
    {
        Debug.LogWarning("Unsubscribing");
        EventPublisher.PauseEvent -= PauseEventHandler;
        EventPublisher.LevelEnd -= LevelEndEventHandler;
        EventPublisher.TutorialStartEvent -= TutorialStartEventHandler;
    }

    void OnDisable()
    {
        EventPublisher.PauseEvent -= PauseEventHandler;
        EventPublisher.LevelEnd -= LevelEndEventHandler;
        EventPublisher.TutorialStartEvent -= TutorialStartEventHandler;
    }


    public void OnClick()
    {
        // Falls back to a tag lookup when OnEnable found nothing by name.
        if (!tutorialObject)
        {
            tutorialObject = GameObject.FindGameObjectWithTag("Tutorial");
        }

        if (!tutorial && tutorialObject)
        {
            tutorial = tutorialObject.GetComponent<Tutorial>();
        }

        Debug.Log("OnClick_StopTutorial::OnClick");
        // Tips are on: turn them off everywhere and set the label key for the option to turn them
        // back on.
        if (Tutorial.TutorialActive)
        {
            Tutorial.TutorialActive = false;
            localization.key = "PauseMenu_TipsOn";

            if (tutorial)
            {
                tutorial.GetComponent<UIPanel>().enabled = false;
                if (tutorial.GetComponent<Tutorial>())
                {
                      tutorial.GetComponent<Tutorial>().DeactivateImage();
                }
            }

            GameObject tutorialPath = GameObject.Find("TutorialPath");

            if (tutorialPath)
            {
                tutorialPath.GetComponent<TutorialPath>().Deactivate();
                // The path object may also carry a Tutorial component, and its image is hidden as
                // well.
                if (tutorialPath.GetComponent<Tutorial>())
                {
                    tutorialPath.GetComponent<Tutorial>().DeactivateImage();
                }
            }
        }
        else
        {
            Tutorial.TutorialActive = true;
            localization.key = "PauseMenu_TipsOff";

            if (tutorial)
            {
                tutorial.GetComponent<UIPanel>().enabled = true;
                if (tutorial.GetComponent<Tutorial>())
                {
                     tutorial.GetComponent<Tutorial>().ActivateImage();
                }
            }

            GameObject tutorialPath = GameObject.Find("TutorialPath");

            if (tutorialPath)
            {
                tutorialPath.GetComponent<TutorialPath>().ActivateVisibility();
                if (tutorialPath.GetComponent<Tutorial>())
                {
                    tutorialPath.GetComponent<Tutorial>().ActivateImage();
                }
            }
        }

        //completely unclear why GoogleAnalyticsNGUI has to do this, but OnLocalize is only called if at least
        //one widget's OnLocalize method has been called.  but those include "Tips On" and "Tips Off"
        //we get an error if we do not localize as the word "SelectLanguage" shows up on the textbox
        if (Localization.instance)
        {
            // Applies the new key at once, then rescales the label to fit the new text.
            localization.OnLocalize(Localization.instance);
            label.GetComponent<UILocalizeScale>().Localize();
        }
    }

    void LevelEndEventHandler(object sender, LevelEndEventArgs e)
    {
        // At level end the button is hidden and no longer reacts to pauses.
        gameObject.SetActiveRecursively(false);
        EventPublisher.LevelEnd -= LevelEndEventHandler;
        EventPublisher.PauseEvent -= PauseEventHandler;
        return;
    }

    void Update()
    {
    }

    private void PauseEventHandler(bool isPaused)
    {
        Debug.Log("Checking paused state");;

        if (gameObject != null)
        {
            //if paused, disable
            if (isPaused == true)
            {
                // Deactivating runs OnDisable, which unsubscribes. Reactivating this object alone
                // reruns OnEnable, which subscribes again and, once initialized, re-enables the
                // collider. That is why the next lines turn the collider off again.
                gameObject.SetActiveRecursively(false);
                gameObject.active = true;
                collider.enabled = false;
                // Example: tips on, then pause, so OnClick turns tips off and the flag becomes
                // true. On unpause, OnClick turns tips on again and the flag is cleared.
                if (Tutorial.TutorialActive)
                {
                    OnClick();
                    TutActiveBeforePause = true;
                }
                else
                {
                    TutActiveBeforePause = false;
                }
            }
            //if unpaused, renable
            else
            {
                // Restores tips only if the pause turned them off. The flag is then cleared, so a
                // second unpause does not toggle them again.
                if (TutActiveBeforePause)
                {
                    OnClick();
                    TutActiveBeforePause = false;
                }
                gameObject.SetActiveRecursively(true);
                collider.enabled = true;
            }
        }
    }
}
