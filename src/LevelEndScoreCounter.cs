/*
 * Works out the level-end bonus score on enable and counts the label up to it, then stops the
 * looping drum roll and plays its ending.
 */
using UnityEngine;

public class LevelEndScoreCounter : Counter
{
	int score;
	int tempScore;
	int timeScore;
    int pathScore;
    int animalScore;
    int timeMultiplier = DR.bonusMultiplier[0];
    int pathMultiplier = DR.bonusMultiplier[1];
    int animalMultiplier = DR.bonusMultiplier[2];
	
	void OnEnable()
    {
        base.OnEnable();

		// Seconds under par times the multiplier, never negative; par 60 and time 45 with a
		// multiplier of 10 give 150.
		timeScore = Mathf.Max((int)(GameManager.Instance.parTime - GameManager.Instance.playerTime) * timeMultiplier, 0);

		// Paths saved below par times the multiplier, also never negative.
		pathScore = Mathf.Max((GameManager.Instance.parPaths - GameManager.Instance.playerPaths) * pathMultiplier, 0);

        if (GameManager.Instance.StarArray[2])
        {
            animalScore = animalMultiplier;
        }

		score = pathScore + timeScore + animalScore;
    }

    void Update()
    {
        if(tempScore < score)
        {
            // Adds score times the frame time each frame, rounded up so that a small score still
            // counts, so the count reaches the total in about one second, and stops on it.
            tempScore = Mathf.Min(tempScore + Mathf.CeilToInt(score * Time.deltaTime), score);
            DisplayText(tempScore);
        }
		else
		{
			enabled = false;
			GameObject.Find("SFX - Loop drum roll").audio.Stop();
			GameObject.Find("SFX - End drum roll").GetComponent<PlaySFX>().PlayAudio();
		}


    }
}
