/*
 * Holds the player's saved data and the per-session game state as a singleton, and supplies the
 * start, per-shot, condition and end steps for each kind of match. Awake keeps the first instance,
 * and OnEnable loads userData from file; DataInit runs after that to build the static lists and to
 * refresh the network time offset. The Game*Start methods reset score state, the *Condition
 * methods return small integer codes to the caller, and the Game*End methods apply records,
 * unlocks, rewards, achievements and leaderboard reports before saving. A day-change check
 * compares the stored attendance date with the local clock shifted by timeDiffToPDT.
 */
using UnityEngine;

using System.Collections;

using System.Collections.Generic;

using System;



public class DataClass : MonoBehaviour {



    /// <summary>
    /// Points to the first DataClass that ran Awake; later copies destroy themselves.
    /// </summary>
    public static DataClass Instance;



	public UserData userData;

	public GameData gameData;



	/// <summary>
	/// Set to true by the qualify, bonus and final end methods, and also settable through
	/// SetIsGameEnd.
	/// </summary>
	public bool isGameEnd;



	/// <summary>
	/// Invoked once for each mission that CheckMissionClear newly marks as cleared.
	/// </summary>
	public DCAction OnMissionDataChange;



    /// <summary>
    /// Subtracted from DateTime.Now in CheckAndUpdatePDTDatePass to get the shifted clock used for
    /// day changes.
    /// </summary>
    public TimeSpan timeDiffToPDT;



    void Awake() {

			

		// A duplicate returns before it assigns Instance, so the first instance and its data stay
		// in place.
		if (Instance != null) {

			Destroy(gameObject);

			return;

		}

		Instance = this;



		// Stops the device screen from dimming or sleeping while the app runs.
		Screen.sleepTimeout = SleepTimeout.NeverSleep;

	}



    void OnEnable() {

        // The "userData" key is the same one SaveUserData writes back.
        userData = DCFileManager.readFileBodyT<UserData>("userData");

        // This first offset comes from the device clock alone; UpdateDiffToPDTTimeExecute replaces
        // it once network time arrives.
        timeDiffToPDT = DateTime.Now - TimeZoneInfo.ConvertTimeToUtc(DateTime.Now.AddHours(-7));

    }



    public void SaveUserData() {

        // The version field is set to 0 on every save, right before the cache file is written.
        userData.version = 0;

        DCFileManager.writeCacheFile("userData");

    }



	/// <summary>
	/// Needs userData to be loaded already; the time refresh it starts is asynchronous, so the
	/// day-change check runs later from that callback.
	/// </summary>
	public void DataInit() {



		userData.DataInit();

		// The current-target array is replaced with two empty slots at every init.
		gameData.currentTargetObj = new GameObject[2];

		UpdateDiffToPDTTime();

		ItemStatic.MakeList();

        SeasonStatic.MakeList();
		

		// If a room name is still stored, that room's battle entry is removed from the database.
		if (!string.IsNullOrEmpty(userData.roomName)) {

            FirebaseDBManager.Instance.RemoveBattlePart(userData.roomName);

		}



	}



    public void UpdateDiffToPDTTime(){

        // GetWWWTime calls back with a success flag and the current UTC time.
        NTPTime.Instance.GetWWWTime(UpdateDiffToPDTTimeExecute);

    }



    void UpdateDiffToPDTTimeExecute(bool isSuccess, DateTime nowUtc) {

        // On failure the previous offset is kept, but the day-change check still runs.
        if (isSuccess) {

            DateTime nowPacificTime = TimeZoneInfo.ConvertTimeToUtc(nowUtc.AddHours(-7));

            timeDiffToPDT = DateTime.Now - nowPacificTime;

        }

        CheckPDTDayPass();

    }



	public bool CheckDayPass(){

        // On success the stored date is updated in the same call, so the caller gets true and the
        // advanced date together.
        if (userData.CheckLastAttendanceDate()) {

			userData.UpdateLastAttendanceDate();

            return true;

		}

        return false;

	}



    public void CheckPDTDayPass() {

        // If network time is not ready yet, a coroutine waits for it before the check runs.
        if (!NTPTime.Instance.isReady) {

            StartCoroutine(CoCheckLastAttendanceDatePDT());

        } else {

            CheckAndUpdatePDTDatePass();

        }

    }



    void CheckAndUpdatePDTDatePass(){

        // The stored date is an OLE Automation double, which is why FromOADate and ToOADate are
        // used.
        DateTime lastAttendTime = DateTime.FromOADate(userData.lastAttendanceDatePDT);
        DateTime lastAttendTimeRefreshDate = DateTime.Now - Instance.timeDiffToPDT;
        // Truncating to midnight makes all comparisons midnight to midnight.
        DateTime lastAttendTimeRefreshDateMidnight = new DateTime(lastAttendTimeRefreshDate.Year, lastAttendTimeRefreshDate.Month, lastAttendTimeRefreshDate.Day);

        TimeSpan span = lastAttendTimeRefreshDateMidnight - lastAttendTime;
        

        // span.Days is whole days. Example: stored midnight of the 3rd and a shifted midnight of
        // the 4th give 1, so this counts as a new day; the same day gives 0. A negative value,
        // where the stored date is later than now, also counts as a new day.
        if (span.Days >= 1 || span.Days < 0) {//new date

                ResetOnPDTNewDate();
                // Storing midnight means any later check on the same shifted day gives a span of
                // 0.
                userData.lastAttendanceDatePDT = lastAttendTimeRefreshDateMidnight.ToOADate();
        }
    }



    IEnumerator CoCheckLastAttendanceDatePDT() {

        // A stored value of 0 means no date was ever recorded; the reset runs, but the stored date
        // stays 0.
        if (userData.lastAttendanceDatePDT == 0) {
            ResetOnPDTNewDate();
            yield break;
        }

        // Waits up to about 5 seconds of frame time, then checks with whatever offset is current.
        float time = 0;
        float timeOut = 5;
        while (!NTPTime.Instance.isReady) {
            time += Time.deltaTime;
            if (time > timeOut) {
                break;
            }
            yield return null;
        }
        
        CheckAndUpdatePDTDatePass();
    }



	public void CheckReview(){

		// IsReview 0 and 1 allow the prompt and 2 stops it. Declining raises 0 to 1, which still
		// allows one more prompt, and then 1 to 2; accepting sets 2 directly.
		if (SettingData.Instance.IsReview == 0 || SettingData.Instance.IsReview == 1) {

            // At least three counted plays are needed, and declining resets the count so three
            // more plays come before the next prompt.
            if (ADSController.playCount >= 3) {



                OpenReviewPop();
            }

        }

	}



	void OpenReviewPop(){

		GameObject dlgPrefab = PrefabProvider.Instance.InstancePrefab ("dlg", null, "UIAnchorOver");

		Dialogue dlg = dlgPrefab.GetComponent<Dialogue> ();

		// The callback's index 0 is the review button and 1 is the decline button, following the
		// order of the labels.
		dlg.Init ("", null, Localization.Get("review01") + "\n" + Localization.Get("reviewLike"), Localization.Get("review"), Localization.Get("noThank"), (num) => {

			if (num == 0) {

				SettingData.Instance.IsReview = 2;

                // Opens the app's store page in an external browser or store app.
                Application.OpenURL("https://play.google.com/store/apps/details?id=kr.co.lanvomex.shootingchamp");

			} else if (num == 1) {

				SettingData.Instance.IsReview++;
                ADSController.playCount = 0;

            }

            return;
		}, false, "pop_yes", "pop_no");

	}



	void ResetOnPDTNewDate(){

		

	}



    public void SelectGameMode(int num) {

		// The int is cast directly to DCGameMode and also stored as the recent mode; the game type
		// is always set to single.
		gameData.selectedGameMode = (DCGameMode)num;

		userData.recentGameMode = gameData.selectedGameMode;

        gameData.gameType = GameData.GameType.singleGame;

    }



    /// <summary>
    /// A random battle pays a fixed reward. Other versus games pay twice the entry cost at
    /// MatchRewardIndex, which is the same entry that CheckGameConfirmAndRestoreCost refunds; for
    /// example an amount of 50 pays 100 of the same type. Non-versus games pay 0 free.
    /// </summary>
    public DCCost GetCurrentMatchReward(){

        if (gameData.gameType == GameData.GameType.vsGame) {

            if (gameData.isRandomBattleMode) {

                return AppData.Instance.randomBattleMatchReward;

            }
            return new DCCost(AppData.Instance.matchRewardCost[gameData.MatchRewardIndex].type, AppData.Instance.matchRewardCost[gameData.MatchRewardIndex].amount * 2);
        } else {
            return new DCCost(DCCostType.free, 0);
        }      

    }



    public int GetStageType(){

        // Uses the last digit of the stage index: 3 or 8 give 1, 9 gives 2, and any other digit
        // gives 0. For example, stage 18 gives 1 and stage 29 gives 2.
        int stageDigit = (userData.GetRecentStageNum() % 10);

        if (stageDigit == 3 || stageDigit == 8) {

            return 1;

        } else if (stageDigit == 9) {

            return 2;

        } else {

            return 0;

        }

    }



	public void MakeRandomBattleData(){

        gameData.gameType = GameData.GameType.vsGame;
        gameData.selectedGameMode = (DCGameMode)((UnityEngine.Random.Range(0, 100) < 50) ? 0 : 1);
        List<SeasonData> seasonLists = userData.GetSeasonData(gameData.selectedGameMode);
        // When no season is locked, the full count is kept; if season 0 itself is locked,
        // Mathf.Max still allows season 0.
        int seasonMax = seasonLists.Count;
        for (int i = 0; i < seasonLists.Count; i++) {
            if (seasonLists[i].isPlayable == false) {
                // seasonMax counts the playable seasons before the first locked one; Random.Range
                // with int bounds excludes the upper bound.
                seasonMax = Mathf.Max(1, i);
                break;
            }
        }

        // Any season before the first locked one can be drawn.
        gameData.selectedSeason = UnityEngine.Random.Range(0, seasonMax);
		userData.recentGameMode = gameData.selectedGameMode;
        gameData.vsPlayerData = new CharacterData(true, true);
	}



	public void GameQualifyStart(){

		// Resets the per-game score state and counts one more try on the current stage;
		// GameBonusEnd reads tryNum to size its reward.
		gameData.lastPlayerScore = 0;

        gameData.ResetBoostLevel();

		gameData.SetupScoreList();

		gameData.currentShotCount = 0;

		gameData.lastGameBreakRecord = false;

        gameData.gameState = GameData.GameState.Ready;

        gameData.currentStageData.tryNum++;

	}



	public void GameBonusStart(){

		gameData.lastPlayerScore = 0;

		gameData.ResetBoostLevel();

		gameData.SetupScoreList();

		gameData.currentShotCount = 0;

		gameData.lastGameBreakRecord = false;

		// BonusShotCondition ends the bonus game once these three hearts reach 0.
		gameData.bonusGameHeart = 3;

		gameData.gameState = GameData.GameState.Ready;

        gameData.currentStageData.tryNum++;

	}



	public void GameFinalStart(){

		gameData.lastPlayerScore = 0;

		gameData.ResetBoostLevel();

		gameData.SetupScoreList();

		gameData.currentShotCount = 0;

		gameData.lastGameBreakRecord = false;

        // Cleared here so that GameFinalEnd sets it again only for a newly earned gold.
        gameData.newGoldAcquire = false;

        gameData.bonusGameHeart = 3;
        gameData.gameState = GameData.GameState.Ready;

        gameData.currentStageData.tryNum++;

	}



	public void GameVSStart(){

        // Versus starts do not increase tryNum, and they switch shoot-off off; VSRankCondition
        // switches it back on when scores tie.
        Instance.gameData.isVSPlay = false;

		gameData.lastPlayerScore = 0;

		gameData.ResetBoostLevel();

		gameData.SetupScoreList();

		gameData.currentShotCount = 0;

		gameData.lastGameBreakRecord = false;

		gameData.IsShootOffMode = false;

        gameData.newGoldAcquire = false;

		gameData.gameState = GameData.GameState.Ready;

	}



    public void ResetNoHitCount() {
        gameData.noHitCount = 0;
    }



	public void ClayIsTimeOut(){

        // At most two timeouts count until ResetNoHitCount runs; each one records a score of 0
        // and, against a non-bot opponent, sends a 0 battle score. A third timeout changes
        // nothing.
        if (gameData.noHitCount < 2) {

            gameData.noHitCount++;



            gameData.scoreboardList [0].SetScore (0);

            if (Instance.gameData.gameType == GameData.GameType.vsGame){

            	if (!Instance.gameData.vsPlayerData.isBot){

                    FirebaseDBManager.Instance.UpdateBattleScore (0, null);

                }

            }

        }

	}



	public void ShotResult(){

		// The count goes up before missions are checked, so currentShotCount - 1 in
		// CheckMissionClear is the index of the shot just taken.
		gameData.currentShotCount++;

		gameData.OnScoreDataChange.doAction ();

		CheckMissionClear ();

	}



	public void FinalShotResult(){

		gameData.OnScoreDataFinalChange.doAction (0);

	}



	public void VSShotResult(){

		gameData.OnScoreDataFinalChange.doAction (0);

	}



	public void BonusShotResult(){

		gameData.currentShotCount++;

		gameData.OnScoreDataChange.doAction ();

	}



	void CheckMissionClear () {

		StageData stageData = gameData.currentStageData;



		for (int i = 0; i < stageData.missionList.Count; i++) {

            // missionClearFlag runs parallel to missionList; setting the flag below makes each
            // mission clear only once.
            if (stageData.missionClearFlag[i] == false) {

                bool missionResult = false;

                MissionData mission = stageData.missionList[i];

                switch (stageData.missionList[i].missionType) {

                    case MissionData.MissionType.Bullseye:
                    case MissionData.MissionType.PerfectHit:
                        if (gameData.GetPerfectShotCount() >= mission.missionValue)
                            missionResult = true;

                        break;



                    case MissionData.MissionType.SpecScore:

                        if (gameData.GetSpecScoreCount(mission.missionValue) >= mission.missionValue2) {

                            missionResult = true;

                            ScoreboardAirgun scoreboardAirgun = FindObjectOfType<ScoreboardAirgun>();

                            if (scoreboardAirgun != null) {

                                scoreboardAirgun.SetMarkMissionSpec(gameData.currentShotCount - 1);

                            }

                        }

                        break;



                    case MissionData.MissionType.TargetScore:

                        // Only checked once a full qualifying round is done, 6 shots for air gun
                        // or 12 for shotgun, the same thresholds as QualifyShotCondition; the
                        // total must then match exactly.
                        if (((gameData.selectedGameMode == DCGameMode.AirGun) && (gameData.currentShotCount >= 6)) ||

                            ((gameData.selectedGameMode == DCGameMode.ShotGun) && (gameData.currentShotCount >= 12))

                        ) {

                            if (gameData.GetTotalScore() == mission.missionValue)

                                missionResult = true;

                        }

                        break;



                    case MissionData.MissionType.ContinueShot:

                        if (gameData.GetContinuedSpecScoreCount(1) >= mission.missionValue)

                            missionResult = true;

                        break;



                    case MissionData.MissionType.PerfectDouble:

                        if (gameData.GetPerfectDoubleCount() >= mission.missionValue)

                            missionResult = true;

                        break;

                }



                if (missionResult) {



                    if (ToasterMessage.Instance != null) {

                        // The toast shows the mission number counting from 1.
                        ToasterMessage.Instance.SetImageMessage(SpriteProvider.Instance.GetSprite("star-big"), string.Format("{0} <color=red>({1})</color>", Localization.Get("missionClear"), (i + 1)), "clap");

                    }



                    stageData.missionClearFlag[i] = true;

                    OnMissionDataChange.doAction();

                    // The final-stage unlock check runs again after every mission clear.
                    TryUnlockFinalStageInPhase();

                }

            }

		}

	}



    public void GameQualifyEnd(){

        isGameEnd = true;

		gameData.gameState = GameData.GameState.Result;



		// The target comes from the season table at the current stage index.
		int targetScore = gameData.currentSeasonStatic.GetTargetScore (userData.GetRecentStageNum());

		float totalScore = gameData.GetTotalScore ();

        int stageNum = userData.GetRecentStageNum() % 10;



		// Only a new best score is stored and reported to the leaderboard.
		if (totalScore > gameData.currentStageData.maxScore) {

			gameData.currentStageData.maxScore = totalScore;

			gameData.lastGameBreakRecord = true;
            ReportLeaderboardScore();
        }		



		if (totalScore >= targetScore ) {



            userData.Coin += gameData.currentSeasonStatic.clearReward.amount;



			// The next stage is unlocked only when the last digit is below 8. Example: stage 17
			// unlocks 18, but stage 18 does not unlock 19; that stage is left to
			// TryUnlockFinalStageInPhase.
			if (stageNum < 8) {

                // A new playable entry is appended when the list ends at this stage; otherwise the
                // existing next entry is marked playable.
                if (gameData.currentSeasonData.stageList.Count <= userData.GetRecentStageNum() + 1) {

                    gameData.currentSeasonData.stageList.Add(new StageData(userData.recentGameMode, userData.GetRecentStageNum() + 1, true));

                    
                } else {

                    gameData.currentSeasonData.stageList[userData.GetRecentStageNum () + 1].isPlayable = true;

                }

			}



        }

        

		ResetBoost();



		// The mode achievement is requested on every qualify end, whatever the score.
		switch (gameData.selectedGameMode) {

			case DCGameMode.AirGun:

				GameServiceManager.Instance.UnlockAchievement ("YOUR_ACHIEVEMENT_ID_MASTER_OF_AIR_GUN", null);

				break;

			case DCGameMode.ShotGun:

				GameServiceManager.Instance.UnlockAchievement ("YOUR_ACHIEVEMENT_ID_MASTER_OF_SHOT_GUN", null);

				break;

		}



        TryUnlockFinalStageInPhase();



		SaveUserData ();

	}



    void ReportLeaderboardScore(){
        List<SeasonData> seasonDatas = userData.GetSeasonData(gameData.selectedGameMode);
        float score = SeasonData.GetTotalScore(seasonDatas);
        if (gameData.selectedGameMode == DCGameMode.AirGun) {
            // Air gun totals are multiplied by 10 before the long cast to keep one decimal place,
            // so 1045.3 becomes 10453; shotgun totals are truncated.
            GameServiceManager.Instance.ReportScore((long)(score * 10), "YOUR_LEADERBOARD_ID_AIR_GUN_SCORE", null);
        } else {
            GameServiceManager.Instance.ReportScore((long)score, "YOUR_LEADERBOARD_ID_SHOT_GUN_SCORE", null);
        }
    }



	public void GameBonusEnd(){

        isGameEnd = true;

		gameData.gameState = GameData.GameState.Result;



        int stageNum = userData.GetRecentStageNum() % 10;

		// The bonus score is read from scoreboard 0, not from gameData.GetTotalScore.
		float totalScore = gameData.scoreboardList[0].GetTotalScore();



        if (totalScore > gameData.currentStageData.maxScore) {

			gameData.currentStageData.maxScore = totalScore;

			gameData.lastGameBreakRecord = true;

		}



			// Unlike qualify, a bonus end unlocks the next stage (for digits below 8) without
			// checking the score against a target.
			if (stageNum < 8) {

				if (gameData.currentSeasonData.stageList.Count <= userData.GetRecentStageNum() + 1) {

                    gameData.currentSeasonData.stageList.Add(new StageData(userData.recentGameMode, userData.GetRecentStageNum() + 1, true));

				} else {

					gameData.currentSeasonData.stageList[userData.GetRecentStageNum () + 1].isPlayable = true;

				}

			}



		// Coins are the reward factor for this try count times the score, truncated to an int; a
		// factor of 2 with a score of 7.5 gives 15.
		userData.Coin += (int)(AppData.Instance.GetRewardForBonusStage(gameData.currentStageData.tryNum) * totalScore);
    

		ResetBoost();

        TryUnlockFinalStageInPhase();

        SaveUserData();

    }



	public void GameFinalEnd(){

        isGameEnd = true;

		gameData.gameState = GameData.GameState.Result;

        int stageNum = userData.GetRecentStageNum() % 10;

		if (gameData.GetTotalScore() > gameData.currentStageData.maxScore) {

			gameData.currentStageData.maxScore = gameData.GetTotalScore();

			gameData.lastGameBreakRecord = true;

            ReportLeaderboardScore();

        }





		int playerRank = gameData.GetPlayerFinalRank();

        // Maps rank r to 4 - r, limited to -1 through 3: 1 gives 3 (the gold value), 2 gives 2, 3
        // gives 1, 4 gives 0, and anything above 4 gives -1.
        playerRank = Mathf.Clamp(4 - playerRank, -1, 3);



        // The stored finalRank only ever rises, so newGoldAcquire is set only the first time 3 is
        // reached on this stage.
        if (gameData.currentStageData.finalRank < playerRank) {

			gameData.currentStageData.finalRank = playerRank;



            if (playerRank == 3) {

				gameData.newGoldAcquire = true;

			}

        }

        // Only values 1 to 3 earn unlocks, rewards and medal score.
        if (playerRank > 0) {

			// Below stage index 99 the next stage unlocks; otherwise the next season unlocks if
			// SeasonStatic.list has one.
			if (userData.GetRecentStageNum() < 99) {

                if (gameData.currentSeasonData.stageList.Count <= userData.GetRecentStageNum() + 1) {

                    gameData.currentSeasonData.stageList.Add(new StageData(userData.recentGameMode, userData.GetRecentStageNum() + 1, true));

				} else {

					gameData.currentSeasonData.stageList[userData.GetRecentStageNum () + 1].isPlayable = true;

				}

			}else {

				if(userData.GetRecentSeasonNum() < SeasonStatic.list.Count -1) {

					if(userData.GetRecentSeasonNum() >= (userData.GetSeasonData().Count -1)) {

                        userData.GetSeasonData().Add(new SeasonData(gameData.selectedGameMode, userData.GetRecentSeasonNum() + 1, true));

					}else{

						userData.GetSeasonData()[userData.GetRecentSeasonNum()+1].isPlayable = true;

					}

				}

			}



            // A first gold pays firstGoldReward instead of the rank reward; otherwise values 1 to
            // 3 index finalRankReward entries 0 to 2.
            if (gameData.newGoldAcquire) {

                userData.AddCost(gameData.currentSeasonStatic.firstGoldReward);

            } else {

                userData.AddCost(gameData.currentSeasonStatic.finalRankReward[playerRank-1]);

            }



			userData.SetMedalScore(userData.recentGameMode, userData.GetMedalScore(userData.recentGameMode) + AppData.Instance.medalScore[playerRank-1]);



			GameServiceManager.Instance.ReportScore(userData.GetMedalScore(gameData.selectedGameMode), gameData.selectedGameMode == DCGameMode.AirGun ? "YOUR_LEADERBOARD_ID_AIR_GUN_MEDAL" : "YOUR_LEADERBOARD_ID_SHOT_GUN_MEDAL", null);



			switch (gameData.selectedGameMode) {

				case DCGameMode.AirGun:

					if (gameData.newGoldAcquire) {

						GameServiceManager.Instance.UnlockAchievement ("YOUR_ACHIEVEMENT_ID_REALLY_GOOD_AIR_GUN", null);

					}

                    // Season 0 needs at least 10 gold medals; the competence achievement needs at
                    // least 10 seasons and at least 100 golds across all of them.
                    if (gameData.currentSeasonData.seasonNum == 0 && gameData.currentSeasonData.GetMedalCount(3) >= 10) {

                        GameServiceManager.Instance.UnlockAchievement("YOUR_ACHIEVEMENT_ID_ALLROUND_PLAYER_OF_AIR_GUN", null);

                    }

                    if (userData.airgunSeason.Count >= 10) {

                        int goldMedalCount = 0;

                        for (int i = 0; i < userData.airgunSeason.Count; i++) {

                            goldMedalCount += userData.airgunSeason[i].GetMedalCount(3);

                        }

                        if (goldMedalCount >= 100) {

                            GameServiceManager.Instance.UnlockAchievement("YOUR_ACHIEVEMENT_ID_COMPETENCE_OF_AIR_GUN", null);

                        }

                    }

					break;

				case DCGameMode.ShotGun:

					if (gameData.newGoldAcquire) {

						GameServiceManager.Instance.UnlockAchievement ("YOUR_ACHIEVEMENT_ID_REALLY_GOOD_SHOT_GUN", null);

					}

                    if (gameData.currentSeasonData.seasonNum == 0 && gameData.currentSeasonData.GetMedalCount(3) >= 10) {
                        GameServiceManager.Instance.UnlockAchievement("YOUR_ACHIEVEMENT_ID_ALLROUND_PLAYER_OF_SHOT_GUN", null);
                    }

                    if (userData.shotgunSeason.Count >= 10) {

                        int goldMedalCount = 0;

                        for (int i = 0; i < userData.shotgunSeason.Count; i++) {

                            goldMedalCount += userData.shotgunSeason[i].GetMedalCount(3);

                        }

                        if (goldMedalCount >= 100) {

                            GameServiceManager.Instance.UnlockAchievement("YOUR_ACHIEVEMENT_ID_COMPETENCE_OF_SHOT_GUN", null);

                        }

                    }

					break;

			}



        }



		ResetBoost();

		SaveUserData ();

	}



	#region GameVS

	public void GameVSEnd(){

        gameData.isVSReady = false;

		gameData.gameState = GameData.GameState.Result;



		// Only a strictly higher score for scoreboard 0 earns the reward; ties and losses pay
		// nothing.
		if (gameData.scoreboardList[0].GetTotalScore () > gameData.scoreboardList [1].GetTotalScore ()) {

			DCCost matchReward = GetCurrentMatchReward ();

			userData.AddCost (matchReward);



            if (!gameData.isRandomBattleMode) {

                if (gameData.selectedGameMode == DCGameMode.AirGun) {

                    userData.airgunVSTotalReward += matchReward.amount;

                    GameServiceManager.Instance.ReportScore(userData.airgunVSTotalReward, "YOUR_LEADERBOARD_ID_AIR_GUN_VS_REWARD", null);

                } else if (gameData.selectedGameMode == DCGameMode.ShotGun) {

                    userData.shotgunVSTotalReward += matchReward.amount;

                    GameServiceManager.Instance.ReportScore(userData.shotgunVSTotalReward, "YOUR_LEADERBOARD_ID_SHOT_GUN_VS_REWARD", null);

                }

            }

		}



		ResetBoost();



		// One of the two achievements is requested on every versus end, whether the match was won
		// or lost.
		if (gameData.isRandomBattleMode) {

			GameServiceManager.Instance.UnlockAchievement ("YOUR_ACHIEVEMENT_ID_CONNOISSEUR", null);

		} else {

			GameServiceManager.Instance.UnlockAchievement ("YOUR_ACHIEVEMENT_ID_ADVENTURE_TO_THE_WORLD", null);

		}



		SaveUserData ();

	}

	#endregion



    public void GameIntermission(){

		gameData.ResetShotCount ();



		// After shot counts reset, indices 0 through 5 are notified; the versus version notifies 0
		// and 1.
		for (int i = 0; i < 6; i++) {

			gameData.OnScoreDataFinalChange.doAction (i);

		}



		gameData.currentShotCount++;

	}



	public void GameVSIntermission(){

		gameData.ResetShotCount ();



		for (int i = 0; i < 2; i++) {

			gameData.OnScoreDataFinalChange.doAction (i);

		}

		gameData.currentShotCount++;

	}



	public void SetNextStage(){

        userData.SetRecentStageNum(userData.recentGameMode, userData.GetRecentStageNum() + 1);

        // Throws ArgumentOutOfRangeException unless an end method has already added the next stage
        // entry.
        gameData.currentStageData = gameData.currentSeasonData.stageList[userData.GetRecentStageNum ()];

	}



	public void ResetBoost(){

		gameData.ResetBoostLevel ();

	}



    public void TryUnlockFinalStageInPhase() {

        List<StageData> stageDatas = gameData.currentSeasonData.stageList;

        // Stages are grouped by tens; index 9 of each group is its final stage. Example: stage 23
        // gives group 2, final stage 29, and checks stage 28 against finalStarLimit[2].
        int totalStar = StageData.GetTotalStarInMatch(stageDatas, userData.GetRecentStageNum() / 10);

        int stageNum = (userData.GetRecentStageNum() / 10) * 10 + 10 - 1;

        int finalStarIndex = (userData.GetRecentStageNum() / 10);



        // The Count check makes sure index stageNum - 1 exists before its max score is read.
        bool stage8Clear = (stageDatas.Count >= stageNum && stageDatas[stageNum - 1].maxScore >= gameData.currentSeasonStatic.GetTargetScore(stageNum - 1));

        if (totalStar >= gameData.currentSeasonStatic.finalStarLimit[finalStarIndex] && stage8Clear) {

            if (stageDatas.Count <= stageNum) {

                stageDatas.Add(new StageData(userData.recentGameMode, stageNum, true));

            } else {

                stageDatas[stageNum].isPlayable = true;

            }

        }
    }



    public int WinLoseCondition() {

        // Type 0 wins when the target is reached, and type 1 wins with any score above 0; type 2
        // always returns 0.
        switch (Instance.GetStageType()) {

            case 0:

                float totalScore = gameData.GetTotalScore();

                if (totalScore >= gameData.currentSeasonStatic.GetTargetScore(userData.GetRecentStageNum())) {

                    return 1;

                }

                break;

            case 1:

                if (gameData.GetTotalScore() > 0) {

                    return 1;

                }

                break;

        }

        return 0;

    }



    public int QualifyShotCondition() {



		switch (userData.recentGameMode) {

			case DCGameMode.AirGun:

				if (gameData.currentShotCount >= 6) {

					return 1;

				}

				break;

			case DCGameMode.ShotGun:

				if (gameData.currentShotCount >= 12) {

					return 1;

				}

				break;

		}

        return 0;

    }



	public int BonusShotCondition() {

        if (gameData.bonusGameHeart == 0) {

			return 1;

		}

        return 0;

    }



    public int FinalShotCondition(){

		int shotMax = gameData.selectedGameMode == DCGameMode.AirGun ? 2 : 4;



        // The value is checked against a multiple of 2 (air gun) or 4 (shotgun); a shotCount of 0
        // also returns 1.
        if (gameData.scoreboardList[0].shotCount % shotMax == 0) {

            return 1;

        }

        return 0;

	}



	public int VSShotCondition(){

		// Six shots per regular versus round and two per shoot-off round, the same limits as
		// IsAllPlayerShotEnd.
		int shotMax = gameData.IsShootOffMode ? 2 : 6;



        if (gameData.scoreboardList[0].shotCount % shotMax == 0) {

            return 1;

        }

        return 0;

	}



    public int FinalRankCondition() {

        // Counts the scoreboards not yet eliminated, including the one about to be eliminated
        // below; a shotCount of -1 marks an eliminated board.
        int activeCount = 0;

        for (int i = 0; i < gameData.scoreboardList.Count; i++) {

            if (gameData.scoreboardList[i].shotCount >= 0) {

                ++activeCount;

            }

        }



        int lastRank = 0;

        float min = gameData.scoreboardList[0].GetTotalScore();

        for (int i = 1; i < gameData.scoreboardList.Count; i++) {

            if (gameData.scoreboardList[i].shotCount >= 0) {

                float score = gameData.scoreboardList[i].GetTotalScore();

                if (score < min) {

                    lastRank = i;

                    min = score;

                } else if (score == min) {

                    // On equal scores, the board with the later last shot is treated as lowest.
                    if (gameData.scoreboardList[i].lastShotTime > gameData.scoreboardList[lastRank].lastShotTime) {

                        lastRank = i;

                        min = score;

                    }

                }

            }

        }

        gameData.scoreboardList[lastRank].shotCount = -1;



        // With 4 boards active: if the player is eliminated the result is 2, and if another board
        // is eliminated the result is 0. With 2 active and another board eliminated, the result is
        // 1.
        if (lastRank == 0) {

            if (activeCount <= 3) {

                return 1;

            }

            return 2;

        } else {

            if (activeCount <= 2) {

                return 1;

            }

            return 0;



        }



        

    }



	public int VSRankCondition() {

        float player1Score = gameData.scoreboardList [0].GetTotalScore ();

        float player2Score = gameData.scoreboardList [1].GetTotalScore ();

        if (player1Score == player2Score) {

			// On the first tie, both scores are stacked once and shoot-off starts; later ties just
			// return 0.
			if (!gameData.IsShootOffMode) {

				gameData.scoreboardList [0].StackCurrentScore ();

				gameData.scoreboardList [1].StackCurrentScore ();

				gameData.IsShootOffMode = true;

			}

			return 0;

        } else if (player1Score > player2Score){

			return 1;

		} else {

			return 2;

		}

    }



	public bool IsAllPlayerShotEnd(){

		// Versus uses 6 shots, or 2 in shoot-off; other games use 4, or 2 for air gun, matching
		// FinalShotCondition.
		int shotMax = 4;



		if (gameData.gameType == GameData.GameType.vsGame) {

			if (gameData.IsShootOffMode) {

				shotMax = 2;

			} else {

				shotMax = 6;

			}

		} else {

			if (gameData.selectedGameMode == DCGameMode.AirGun) {

				shotMax = 2;

			}

		}



		for (int i = 0; i < gameData.scoreboardList.Count; i++) {

			// Eliminated boards with shotCount -1 are skipped, so only active boards must reach
			// the cap.
			if (gameData.scoreboardList[i].shotCount >= 0 && gameData.scoreboardList[i].shotCount < shotMax) {

				return false;

			}

		}



		return true;

	}



	public int GetGameModeNum(){



		switch (gameData.selectedGameMode) {

			case DCGameMode.AirGun :

				return 0;

			case DCGameMode.ShotGun :

				return 1;

			// Any mode other than the two listed maps to 0.
			default :

				return 0;

		}

	}



	public void SetIsGameEnd(bool val){

		isGameEnd = val;

	}



	public bool IsRandomBattle () {

		if (gameData.isRandomBattleMode) {

			return true;

		} else {

			return false;

		}

	}



	public void RandomBattleEnd () {

		gameData.isRandomBattleMode = false;

	}



    public void CheckGameConfirmAndRestoreCost() {

        // When the game was not confirmed, each bought boost level is refunded: level 2 returns
        // boostCost[0] and boostCost[1], and level 1 returns only boostCost[0]. Non-random versus
        // games also get their entry cost back.
        if (gameData.gamePlayIsConfirmed == false) {

            for (int i = 1; i <= 2; i++) {

                if (gameData.GetBoostLevel("zoom") >= i) {

                    // BoostStatic.dict must hold "zoom" and "slow", or the indexer throws
                    // KeyNotFoundException.
                    userData.AddCost(BoostStatic.dict["zoom"].boostCost[i-1]);

                }

            }



            for (int i = 1; i <= 2; i++) {

                if (gameData.GetBoostLevel("slow") >= i) {

                    userData.AddCost(BoostStatic.dict["slow"].boostCost[i - 1]);

                }

            }



            if (gameData.gameType == GameData.GameType.vsGame) {

                if(gameData.isRandomBattleMode == false)

                    userData.AddCost(AppData.Instance.matchRewardCost[gameData.MatchRewardIndex]);

            }



            SaveUserData();

        }

    }



}
