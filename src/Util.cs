/*
 * Formats a time by truncating it, then writing the quotient by 60, a colon and a two-digit
 * remainder; 125.7 truncates to 125 and gives 2:05, and 3600 gives 60:00.
 */
using UnityEngine;

public class Util : MonoBehaviour
{
    public static string CalculateTime(float time) {
        int iPlayTime = 0;
        int minutes = 0;
        string strPlayTime = "0:00";
        iPlayTime = (int)time;
        if(iPlayTime >= 60) {
            minutes = iPlayTime/60;
            iPlayTime %= 60;
        }
        if(iPlayTime < 10) strPlayTime = minutes + ":0" + iPlayTime;
        else strPlayTime = minutes + ":" + iPlayTime;
        return strPlayTime;
    }
}
