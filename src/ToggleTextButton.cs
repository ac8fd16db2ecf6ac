/*
 * Flips a label between two localization keys, starting each enable from whether the tutorial is
 * active. keyArray[0] is shown when on and keyArray[1] when off. Without a UILocalize or a
 * Localization instance the state still flips but the text does not change.
 */
using UnityEngine;

public class ToggleTextButton : MonoBehaviour
{
    public bool toggleOn = false;

    public string[] keyArray;
    public UILocalize localization;

    private void OnEnable()
    {
        toggleOn = Tutorial.TutorialActive;
        Localize();
    }
    void OnClick()
    {
        toggleOn = !toggleOn;
        Localize();
    }

    void Update()
    {

    }

    void Localize()
    {
        if (localization && Localization.instance)
        {
            if (toggleOn)
            {
                localization.key = keyArray[0];
            }
            else
            {
                localization.key = keyArray[1];
            }

            localization.OnLocalize(Localization.instance);
        }
    }
}
