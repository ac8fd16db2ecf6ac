/*
 * Counts a level's par time down on a label while separately totalling the player's own time.
 * LevelStart loads the par time, and the first PlayerMove starts the clock. Pausing stops it, and
 * unpausing restarts it only once a move has happened. Reaching the end stores the floored player
 * time and starts GameManager's FinishLevel.
 */
using UnityEngine;

public class TimeCounter : Counter {
	float rawTime;
	
	float oldTime;
	
	bool countdownStart = false;
	bool started = false;
	bool extendedTime = false;
	
	float playerTime = 0;
	bool playerHasMoved = false;
		
	protected override void OnEnable () {
		EventPublisher.LevelStart += LevelStartHandler;
		EventPublisher.PlayerMove += PlayerMoveHandler;
		EventPublisher.PlayerReachedEnd += PlayerReachedEndHandler;
		EventPublisher.PauseEvent += PauseEventHandler;
		base.OnEnable();
	}
	
	void OnDisable () {
		EventPublisher.LevelStart -= LevelStartHandler;
		EventPublisher.PlayerMove -= PlayerMoveHandler;
		EventPublisher.PlayerReachedEnd -= PlayerReachedEndHandler;
		EventPublisher.PauseEvent -= PauseEventHandler;
	}
	
	void PauseEventHandler (bool isPaused) {
		if (isPaused) {
			countdownStart = false;
		}
		else {
				if (playerHasMoved) {
					countdownStart = true;
				}
		}
	}
	
	void PlayerMoveHandler () {
		playerHasMoved = true;
		countdownStart = true;
		// Unsubscribes after the first move, so later moves change nothing; OnDisable removing it
		// again does no harm.
		EventPublisher.PlayerMove -= PlayerMoveHandler;
	}
	
	void LevelStartHandler (object sender, LevelStartEventArgs e) {
		rawTime = e.parTime;
		oldTime = rawTime;
		DisplayText(Util.CalculateTime(rawTime));
		if (uiLabel) {
			uiLabel.enabled = true;
		}
	}
	
	void PlayerReachedEndHandler () {
		countdownStart = false;
		//only time from apearance of complete timer until the player reaches the end counts
		GameManager.Instance.playerTime = Mathf.FloorToInt(playerTime);
		GameManager.Instance.StartCoroutine("FinishLevel");
	}

	void Update () {
		if (countdownStart && !extendedTime) {
			rawTime -= Time.deltaTime;
			playerTime += Time.deltaTime;
			
			// The label redraws only after more than a second has passed since the last shown
			// value, e.g. par 60 first redraws once rawTime drops below 59.
			if (oldTime-rawTime > 1) {
				
				if(countdownStart && rawTime < 0) {
					uiLabel.enabled = false;
					// Past zero the label is hidden and only playerTime keeps growing, in the
					// branch below.
					extendedTime = true;
				}
				else {
					uiLabel.color = rawTime > 20 ? Color.white : Color.red;
					DisplayText(Util.CalculateTime(rawTime));
					oldTime = rawTime;
				}
			}
		}
		if (countdownStart && extendedTime) {
			playerTime += Time.deltaTime;
		}
	}
}
