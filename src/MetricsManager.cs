/*
 * Keeps the player's progress in one static GameData object and saves it to gameInfo.dat under
 * Application.persistentDataPath. It also answers star, unlock and best-time questions from that
 * data. Start makes the first instance a singleton in control that survives scene loads, merges
 * the saved file into memory, then loads the next scene and starts Google Play Games. Gameplay
 * records best times through SetLevelTime and each victory or death through RecordVictory and
 * RecordDeath, which also count toward setting the ad trap on a UnityAdsButton. Unlock checks all
 * go through GetTotalStars, which brings the stars tally in line with scores and can save as a
 * side effect. Scene names are compared case-insensitively, stored lowercase, and take the form
 * worldN-L or worldN-bonus.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections.Generic;
using System;
using System.IO;
using System.Xml.Serialization;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using UnityEngine.SocialPlatforms;

public class MetricsManager : MonoBehaviour {
    /// <summary>
    /// Built once per instance with saved games enabled and Google+ required; StartGoogle hands it
    /// to PlayGamesPlatform.
    /// </summary>
    private PlayGamesClientConfiguration config = new PlayGamesClientConfiguration.Builder().EnableSavedGames().RequireGooglePlus().Build();

    /// <summary>
    /// Written into saveData by SaveGame before every write.
    /// </summary>
    private const int SAVE_GAME_VERSION = 2;
    /// <summary>
    /// Level number that getLevelFromSceneName returns for a worldN-bonus scene; IsLevelUnlocked
    /// and IsNextLevelUnlocked send it to the bonus rules.
    /// </summary>
    private const int LEVEL_NUM_BONUS = 0;
    /// <summary>
    /// Returned when a name has no parsable level after the dash and is not a bonus scene;
    /// IsNextLevelUnlocked treats it as locked.
    /// </summary>
    private const int LEVEL_NUM_ERROR = -1;
    private const int LEVEL_NUM_MAX = 9;

    // Persistence
    public static MetricsManager control;
    public TextAsset ServiceBinder;
    /// <summary>
    /// PauseMenu sets this to the active scene's name before it returns to LevelSelector.
    /// </summary>
    public string lastLevelPlayed;

    // General information
    public int Worlds = 7;
    public int LevelPerWorld = 10;
    public int ScoresPerLevel = 4;

    /// <summary>
    /// GetLevelTime returns this when no time is stored for a scene and rating, so any recorded
    /// time compares as faster.
    /// </summary>
    public float DefaultTime = 999999.9f;
    /// <summary>
    /// Every third counted victory and every tenth counted death sets the ad trap; scenes in worlds
    /// 1 and 2 are not counted.
    /// </summary>
    private static int VictoriesPerAd = 3;
    private static int DeathsPerAd = 10;

    public int CurrentWorld = -1;
    public int CurrentLevel = -1;

    /// <summary>
    /// Holds one best time per scene and star rating, so a scene can have several entries, one per
    /// rating reached; the highest rating among them is the scene's star count.
    /// </summary>
    [Serializable]
    public class Score {
        public string sSceneName;
        public int iStarRating;
        public float fTime;    // Fastest time I can press "Play" to "Excellent"
    };
    /// <summary>
    /// Cached highest star rating per scene. GetTotalStars sums these, and both SetLevelTime and
    /// GetTotalStars keep them in step with scores.
    /// </summary>
    [Serializable]
    public class Tally {
        public string sSceneName;
        public int iStarRating;
    };
    /// <summary>
    /// Per-scene counters. RecordDeath and RecordVictory add one, while LoadGame merges saved
    /// values by keeping the larger.
    /// </summary>
    [Serializable]
    public class Deaths {
        public string sSceneName;
        public int iDeaths;
    };
    [Serializable]
    public class Victories {
        public string sSceneName;
        public int iVictories;
    };
    /// <summary>
    /// Everything written to and read from gameInfo.dat; LoadGame merges a loaded copy into the
    /// live instance instead of replacing it.
    /// </summary>
    [Serializable]
    public class GameData {
        public int SaveGameVersion = 2;
        public List<Score> scores = new List<Score>();    // Stuff I need for proper saving
        public List<Tally> stars = new List<Tally>();
        public List<Deaths> deaths = new List<Deaths>();
        public List<Victories> victories = new List<Victories>();
        public bool bIsAudioMuted = false;
        public bool bTutorialsEnabled = true;
        public bool bVideosEnabled = true;
        public bool bIsBetaUser = false;
        public float fTotalTimePlayed = 0f;
    };

    /// <summary>
    /// Stays false until LoadGame has run, and SaveGame does nothing until then, so changes made
    /// before the file is read cannot overwrite it with partial data.
    /// </summary>
    static private bool bIsLoaded = false;
    /// <summary>
    /// Static, so every instance and every scene load share one copy of the progress.
    /// </summary>
    static public GameData saveData = new GameData();

    /// <summary>
    /// These ad counters are not part of GameData, so they are never written to the save file and
    /// start from zero in each process.
    /// </summary>
    static private int _AdCountV = 0;
    static private int _AdCountD = 0;
    /// <summary>
    /// Running totals; LoadGame recomputes them from the merged per-scene lists.
    /// </summary>
    public int iTotalDeaths = 0;
    public int iTotalVictories = 0;

    /// <summary>
    /// Taken from control's UnityAdsButton in Start; the increment helpers set its bAdTrapSet flag.
    /// </summary>
    static UnityAdsButton oAds;

    /// <summary>
    /// Looks for the exact scene and rating pair; with no match it returns DefaultTime.
    /// </summary>
    public float GetLevelTime(string sSceneName, int iStarRating) {
        foreach (Score oScore in saveData.scores) {
            if ((oScore.sSceneName.ToLower() == sSceneName.ToLower()) && (oScore.iStarRating == iStarRating))
                return oScore.fTime;
        }
        return DefaultTime;
    }

    public bool GetIsAudioEnabled() {
        return !saveData.bIsAudioMuted;
    }
    /// <summary>
    /// Besides storing the flag, sets AudioListener.volume directly to 1 or 0. Pass bSkipSave to
    /// change the value without writing the file, as LoadGame does.
    /// </summary>
    public void SetAudioEnabled(bool bIsAudioEnabled, bool bSkipSave = false) {
        saveData.bIsAudioMuted = !bIsAudioEnabled;
        AudioListener.volume = bIsAudioEnabled ? 1.0f : 0.0f;
        if (!bSkipSave)
            this.SaveGame();
    }

    public bool GetIsTutorialEnabled() {
        return saveData.bTutorialsEnabled;
    }
    public void SetTutorialEnabled(bool bTutorialsEnabled, bool bSkipSave = false) {
        saveData.bTutorialsEnabled = bTutorialsEnabled;
        if (!bSkipSave)
            this.SaveGame();
    }

    public bool GetIsVideosEnabled() {
        return saveData.bVideosEnabled;
    }
    public void SetVideosEnabled(bool bVideosEnabled, bool bSkipSave = false) {
        saveData.bVideosEnabled = bVideosEnabled;
        if (!bSkipSave)
            this.SaveGame();
    }

    /// <summary>
    /// Sums levels 0 through LevelPerWorld-1. ExpectedSceneName maps level 0 to the bonus scene, so
    /// with LevelPerWorld 10 this is world N's bonus plus levels 1-9.
    /// </summary>
    public int GetWorldStars(int iWorld) {
        int iStars = 0;
        for (int iLevel = 0; iLevel < LevelPerWorld; iLevel++) {
            iStars += GetLevelStars(iWorld, iLevel);
        }
        return iStars;
    }

    public int GetLevelStars(int iWorld, int iLevel) {
        return GetLevelStars(ExpectedSceneName(iWorld, iLevel));
    }

    /// <summary>
    /// Returns the highest rating among this scene's score entries, or 0 when there are none. It
    /// reads scores, not the stars tally.
    /// </summary>
    public int GetLevelStars(string sSceneName) {
        int iStars = 0;
        foreach (Score oScore in saveData.scores) {
            if ((sSceneName.ToLower() == oScore.sSceneName.ToLower()) && (oScore.iStarRating > iStars))
                iStars = oScore.iStarRating;
        }
        return iStars;
    }

    /// <summary>
    /// A stored score at any rating counts the scene as complete.
    /// </summary>
    public bool IsLevelComplete(string sSceneName) {
        foreach (Score oScore in saveData.scores) {
            if ((sSceneName.ToLower() == oScore.sSceneName.ToLower()))
                return true;
        }
        return false;
    }

    /// <summary>
    /// Adds or raises a tally for every scene found in scores, then sums the tallies. Example:
    /// scores for world3-2 at ratings 1 and 3 with a tally of 2 raise the tally to 3, and the file
    /// is saved because the list changed. Unlock checks call this, so they can write the save file.
    /// </summary>
    public int GetTotalStars() {
        int starsTotal = 0;
        bool bIsFound;
        bool bUpdateList = false;

        // First, update Star list with any high scores that might be missed.
        foreach (Score oScore in saveData.scores) {
            bIsFound = false;

            foreach (Tally oStar in saveData.stars) {
                if (oStar.sSceneName.ToLower() == oScore.sSceneName.ToLower()) {
                    bIsFound = true;
                    if (oStar.iStarRating < oScore.iStarRating) {
                        oStar.iStarRating = oScore.iStarRating;
                        bUpdateList = true;
                    }
                }
            }

            if (!bIsFound) {
                Tally newTally = new Tally();

                newTally.sSceneName = oScore.sSceneName.ToLower();
                newTally.iStarRating = oScore.iStarRating;
                saveData.stars.Add(newTally);

                bUpdateList = true;
            }
        }
        // Now count 'em up!
        foreach (Tally oStar in saveData.stars)
            starsTotal += oStar.iStarRating;

        if (bUpdateList)
            this.SaveGame();

        return starsTotal;
    }

    /// <summary>
    /// Levels 1 to LevelPerWorld-1 give worldN-L; 0, negatives and values at or above LevelPerWorld
    /// give the bonus scene. Example: (3, 4) gives "world3-4", while (3, 0) or (3, 10) gives
    /// "world3-bonus".
    /// </summary>
    public string ExpectedSceneName(int iWorld, int iLevel) {
        if (iLevel < LevelPerWorld && iLevel > 0) {
            return "world" + iWorld.ToString() + "-" + (iLevel).ToString();
        }
        else
        {
            return "world" + iWorld.ToString() + "-bonus";
        }
    }
    /// <summary>
    /// Example: "World3-7" becomes "world3-7", the part after the first dash is "7", so the result
    /// is 7. "world3-bonus" fails to parse and returns LEVEL_NUM_BONUS. A name with no dash returns
    /// LEVEL_NUM_ERROR.
    /// </summary>
    public int getLevelFromSceneName(string sSceneName) {
        sSceneName = sSceneName.ToLower();

        try {
            return Int32.Parse(sSceneName.Split(new char[] {'-'})[1]);
        }
        catch {
            if (sSceneName.Contains("-bonus"))
                return LEVEL_NUM_BONUS;
            else
                return LEVEL_NUM_ERROR;
        }
    }

    /// <summary>
    /// Takes the text before the first dash and parses what follows its first 'd'. Example:
    /// "world3-7" gives "world3", then "3", then 3. Any parse or index failure returns -1.
    /// </summary>
    public int getWorldFromSceneName(string sSceneName) {
        try {
            return Int32.Parse(sSceneName.Split(new char[] {'-'})[0].Split(new char[] {'d'})[1]);
        }
        catch {
            return -1;
        }
    }

    /// <summary>
    /// The last numbered level (9 with LevelPerWorld 10) leads to the bonus; the bonus and
    /// unparsable names lead nowhere; any other level checks the next one. Example: world2-4 checks
    /// IsLevelUnlocked("world2-5").
    /// </summary>
    public bool IsNextLevelUnlocked(string sSceneName) {
        int iLevel = getLevelFromSceneName(sSceneName);
        int iWorld = getWorldFromSceneName(sSceneName);

        if (iLevel >= (LevelPerWorld-1))
            return IsBonusUnlocked(iWorld);
        else if (iLevel == LEVEL_NUM_BONUS || iLevel == LEVEL_NUM_ERROR)
            return false;
        else
            return IsLevelUnlocked(ExpectedSceneName(iWorld, iLevel+1));
    }

    /// <summary>
    /// A middle level unlocks once the level before it has at least one star. Example: world3-5
    /// needs a score on world3-4.
    /// </summary>
    public bool IsLevelUnlocked(int iWorld, int iLevel) {
        // First level of every world is free
        if (iLevel == 1)
            return IsWorldUnlocked(iWorld);
        else if (iLevel == LEVEL_NUM_BONUS)
            return IsBonusUnlocked(iWorld);
        else if (GetLevelStars(ExpectedSceneName(iWorld, iLevel-1)) <= 0)
            return false;

        return true;
    }
    public bool IsLevelUnlocked(string sSceneName) {
        int iWorld = getWorldFromSceneName(sSceneName);
        int iLevel = getLevelFromSceneName(sSceneName);

        return IsLevelUnlocked(iWorld, iLevel);
    }

    /// <summary>
    /// Needs a star on the last numbered level and a total of at least 3 × world ×
    /// (LevelPerWorld-1) stars. Example: world 2 needs 3×2×9 = 54 stars.
    /// </summary>
    public bool IsBonusUnlocked(int iWorld) {
        if (GetLevelStars(iWorld, LevelPerWorld - 1) < 1)
            return false;

        return (GetTotalStars() >= TotalStarsToUnlockBonus(iWorld));
    }

    /// <summary>
    /// Besides the star threshold, every world after the first needs level 9 of the previous world
    /// to have a star.
    /// </summary>
    public bool IsWorldUnlocked(int iWorld) {
        if (iWorld > 1 && GetLevelStars(iWorld-1, 9) == 0)
            return false;
        return RemainingStarsToUnlockWorld(iWorld) == 0;
    }

    /// <summary>
    /// Never negative, since meeting or passing the threshold returns 0. Example: world 3 needs 40;
    /// with 33 stars this returns 7.
    /// </summary>
    public int RemainingStarsToUnlockWorld(int iWorld) {
        int iCurStars = this.GetTotalStars();
        int iNeedStars = this.TotalStarsToUnlockWorld(iWorld);

        if (iCurStars > iNeedStars)
            return 0;

        return (iNeedStars - iCurStars);
    }
    /// <summary>
    /// Worlds 1-7 use the fixed table; any other value keeps the starting formula world ×
    /// (LevelPerWorld-1), so world 8 needs 72.
    /// </summary>
    public int TotalStarsToUnlockWorld(int iWorld) {
        int iStars = iWorld * (LevelPerWorld-1);

        switch (iWorld) {
            case 1:
                iStars = 0;
                break;
            case 2:
                iStars = 20;
                break;
            case 3:
                iStars = 40;
                break;
            case 4:
                iStars = 65;
                break;
            case 5:
                iStars = 90;
                break;
            case 6:
                iStars = 120;
                break;
            case 7:
                iStars = 150;
                break;
            default:
                break;
        }

        return iStars;
    }
    public int TotalStarsToUnlockBonus(int iWorld) {
        return 3*iWorld*(LevelPerWorld-1);
    }

    /// <summary>
    /// Every victory raises the total, but only scenes outside worlds 1 and 2 advance the ad
    /// counter. Example: the third counted victory gives 3 % 3 == 0, so the trap is set and the
    /// counter returns to 0. Saves on every call.
    /// </summary>
    private void _DoVictoryIncrement(string sSceneName) {
        iTotalVictories++;
        Debug.Log("iTotalVictories=" + iTotalVictories.ToString());

        if (!IsWorld(sSceneName, 1) && !IsWorld(sSceneName, 2)) {
            _AdCountV++;
            Debug.Log("_AdCountV=" + _AdCountV.ToString());
            if ((_AdCountV % MetricsManager.VictoriesPerAd) == 0) 
            {
                oAds.bAdTrapSet = true;
                Debug.Log("Victory Ad goes here");

                _AdCountV = 0;
            }
        }

        this.SaveGame();
    }

    /// <summary>
    /// Drops any call made within 0.5 s of the last RecordVictory or RecordDeath call, since both
    /// share fLastRecordAt. A dropped call still moves the timestamp forward.
    /// </summary>
    public void RecordVictory(string sSceneName) {
        if (Time.fixedTime < (this.fLastRecordAt + 0.5f)) 
        {
            this.fLastRecordAt = Time.fixedTime;
            return;
        }
        this.fLastRecordAt = Time.fixedTime;

        foreach (Victories oVic in saveData.victories) {
            if (oVic.sSceneName.ToLower() == sSceneName.ToLower()) { 
                oVic.iVictories += 1;

                _DoVictoryIncrement(sSceneName);
                return;
            }
        }

        // New!
        Victories vicNew = new Victories();

        vicNew.sSceneName = sSceneName.ToLower();
        vicNew.iVictories = 1;
        saveData.victories.Add(vicNew);

        _DoVictoryIncrement(sSceneName);
    }

    /// <summary>
    /// The trailing dash keeps world 1 from matching world 10 and up: "world10-3" does not contain
    /// "world1-".
    /// </summary>
    public bool IsWorld(string sSceneName, int iWorld) {
        return sSceneName.ToLower().Contains("world" + iWorld.ToString() + "-");
    }

    /// <summary>
    /// Follows the same pattern as the victory helper, with a threshold of 10 deaths; saves on
    /// every call.
    /// </summary>
    public void _DoDeathIncrement(string sSceneName) {
        iTotalDeaths++;
        Debug.Log("iTotalDeaths=" + iTotalDeaths.ToString());

        if (!IsWorld(sSceneName, 1) && !IsWorld(sSceneName, 2)) {
            _AdCountD++;
            Debug.Log("_AdCountD=" + _AdCountD.ToString());
            if ((_AdCountD % MetricsManager.DeathsPerAd) == 0)
            {
                Debug.Log("Death Ad goes here");
                oAds.bAdTrapSet = true;

                _AdCountD = 0;
            }
        }

        this.SaveGame();
    }

    /// <summary>
    /// Time.fixedTime of the last RecordVictory or RecordDeath call. Start seeds it, so calls in
    /// the first 0.5 s are dropped.
    /// </summary>
    private float fLastRecordAt = 0.0f;
    public void RecordDeath(string sSceneName) {
        if (Time.fixedTime < (this.fLastRecordAt + 0.5f))
        {
            this.fLastRecordAt = Time.fixedTime;
            return;
        }
        this.fLastRecordAt = Time.fixedTime;

        foreach (Deaths oDeath in saveData.deaths) {
            if (oDeath.sSceneName.ToLower() == sSceneName.ToLower()) {
                oDeath.iDeaths += 1;

                _DoDeathIncrement(sSceneName);
                return;
            }
        }

        // New!
        Deaths deathNew = new Deaths();

        deathNew.sSceneName = sSceneName.ToLower();
        deathNew.iDeaths = 1;
        saveData.deaths.Add(deathNew);


        _DoDeathIncrement(sSceneName);
    }

    /// <summary>
    /// Merge helper for LoadGame: it raises an existing count only when the new value is larger and
    /// adds missing scenes, so counts never go down.
    /// </summary>
    private void SetLevelDeaths(string sSceneName, int iDeaths, bool bSkipSave = false) {
        // Nuke existing score
        foreach (Deaths oDeath in saveData.deaths) {
            if (oDeath.sSceneName.ToLower() == sSceneName.ToLower()) {
                if (oDeath.iDeaths < iDeaths) {
                    oDeath.iDeaths = iDeaths;
                    if (!bSkipSave)
                        this.SaveGame();
                }
                return;
            }
        }

        // New!
        Deaths deathNew = new Deaths();

        deathNew.sSceneName = sSceneName.ToLower();
        deathNew.iDeaths = iDeaths;
        saveData.deaths.Add(deathNew);
        if (!bSkipSave)
            this.SaveGame();
    }

    /// <summary>
    /// Uses the same keep-the-larger merge as SetLevelDeaths, applied to victories.
    /// </summary>
    private void SetLevelVictories(string sSceneName, int iVictories, bool bSkipSave = false) {
        // Nuke existing score
        foreach (Victories oVictory in saveData.victories) {
            if (oVictory.sSceneName.ToLower() == sSceneName.ToLower()) {
                if (oVictory.iVictories < iVictories) {
                    oVictory.iVictories = iVictories;
                    if (!bSkipSave)
                        this.SaveGame();
                }                
                return;
            }
        }

        // New!
        Victories vicNew = new Victories();
        vicNew.sSceneName = sSceneName.ToLower();
        vicNew.iVictories = iVictories;
        saveData.victories.Add(vicNew);

        if (!bSkipSave)
            this.SaveGame();
    }

    /// <summary>
    /// Times of 0.01 or less are ignored. For an existing scene and rating, a slower time is
    /// dropped and an equal or faster one replaces it without touching stars. A new pair is added
    /// and the scene's tally raised, so GetTotalStars and GetLevelStars agree.
    /// </summary>
    public void SetLevelTime(string sSceneName, int iStarRating, float fTime, bool bSkipSave = false) {
        // Is Valid?
        if (fTime <= 0.01f) return;

        // Nuke existing score
        foreach (Score oScore in saveData.scores) {
            if ((oScore.sSceneName.ToLower() == sSceneName.ToLower()) && (oScore.iStarRating == iStarRating)) {
                if (oScore.fTime < fTime)
                    return;

                oScore.fTime = fTime;

                if (!bSkipSave)
                    this.SaveGame();    // We're just changing a time - is that EVER important?
                return;
            }
        }

        // New!
        Score scoreNew = new Score();
        scoreNew.sSceneName = sSceneName.ToLower();
        scoreNew.iStarRating = iStarRating;
        scoreNew.fTime = fTime;
        saveData.scores.Add(scoreNew);

        // Update stars too
        bool isFoundStar = false;
        foreach (Tally oStar in saveData.stars) {
            if (oStar.sSceneName.ToLower() == sSceneName.ToLower()) {
                isFoundStar = true;
                if (oStar.iStarRating < iStarRating)
                    oStar.iStarRating = iStarRating;
            }
        }
        if (!isFoundStar) {
            Tally newStar = new Tally();
            newStar.sSceneName = sSceneName.ToLower();
            newStar.iStarRating = iStarRating;
            saveData.stars.Add(newStar);
        }

        if (!bSkipSave)
            this.SaveGame();    // We're adding a new line - gotta save!
    }

    /// <summary>
    /// Serializes saveData to gameInfo.dat in Application.persistentDataPath through
    /// EasySerializer.
    /// </summary>
    public void SaveGame() {
        if (!bIsLoaded)
            return;

        saveData.SaveGameVersion = SAVE_GAME_VERSION;

        EasySerializer.SerializeObjectToFile(saveData, Application.persistentDataPath + "/gameInfo.dat");
    }

    /// <summary>
    /// Merges the file into the current saveData instead of replacing it, so results recorded in
    /// memory before loading are kept.
    /// </summary>
    public void LoadGame() 
    {
        if (File.Exists(Application.persistentDataPath + "/gameInfo.dat"))
        {
            GameData saveDataNew = (GameData) EasySerializer.DeserializeObjectFromFile(Application.persistentDataPath + "/gameInfo.dat");

            bool bSaveMe = false;
            bool isFound = false;

            // For matching scene and rating pairs the lower time wins and marks the data for
            // saving. New pairs go through SetLevelTime, which also updates stars and drops times
            // of 0.01 or less.
            foreach (Score oScore in saveDataNew.scores)
            {
                isFound = false;
                foreach (Score oScoreHash in saveData.scores)
                {
                    if (oScore.sSceneName.ToLower() == oScoreHash.sSceneName.ToLower() && oScore.iStarRating == oScoreHash.iStarRating)
                    {
                        isFound = true;
                        if (oScore.fTime < oScoreHash.fTime) {
                            oScoreHash.fTime = oScore.fTime;
                            bSaveMe = true;
                        }
                    }
                }

                // New Score
                if (!isFound)
                    this.SetLevelTime(oScore.sSceneName.ToLower(), oScore.iStarRating, oScore.fTime, true);
            }

            // If reading deaths, victories or settings throws, the catch logs a message and skips
            // the rest of this block.
            try
            {
                // Load Deaths
                foreach (Deaths oDeath in saveDataNew.deaths)
                {
                    this.SetLevelDeaths (oDeath.sSceneName.ToLower(), oDeath.iDeaths, true);
                }
                iTotalDeaths = 0;
                foreach (Deaths oDeath in saveData.deaths)
                {
                    iTotalDeaths += oDeath.iDeaths;
                }

                // Load Victories
                foreach (Victories oVictory in saveDataNew.victories)
                {
                    this.SetLevelVictories(oVictory.sSceneName.ToLower(), oVictory.iVictories, true);
                }
                iTotalVictories = 0;

                // Settings - cover with try/catch for first release upgrade
                SetAudioEnabled (saveDataNew.bIsAudioMuted ? false : true, true);
                SetTutorialEnabled (saveDataNew.bTutorialsEnabled, true);
                SetVideosEnabled (saveDataNew.bVideosEnabled, true);
            }
            catch
            {
                Debug.Log ("No Death/Victory Data in save.");
            }

            // Placed outside the try so the total is summed even when the try block threw.
            foreach (Victories oVictory in saveData.victories)
            {
                iTotalVictories += oVictory.iVictories;
            }

            // Mark it as loaded so we can go ahead and save it now
            bIsLoaded = true;

            if (bSaveMe)
                this.SaveGame();
        }
        else {
            // With no file yet, marks the data loaded and writes the defaults so the file exists.
            bIsLoaded = true;
            this.SaveGame();
        }
    }

    void StartGoogle() {
        // The configuration must be installed before Activate makes Play Games the active social
        // platform.
        PlayGamesPlatform.InitializeInstance(this.config);
        PlayGamesPlatform.DebugLogEnabled = true;
        PlayGamesPlatform.Activate();
    }

    void Start()
    {
        // The first instance becomes control and survives scene loads; any later instance destroys
        // its own object.
        if (control == null)
        {
            DontDestroyOnLoad(gameObject);
            control = this;
        }
        else if (control != this)
        {
            Destroy(gameObject);
        }

        // Reads the component from control, so a second instance also points at the singleton's
        // component.
        oAds = control.GetComponent<UnityAdsButton>();
        fLastRecordAt = Time.fixedTime;

        LoadGame();

        foreach (Score oScore in saveData.scores) {
            Debug.Log("Time " + oScore.sSceneName + " " + oScore.iStarRating.ToString() + ": " + oScore.fTime);
        }
        foreach (Tally oStar in saveData.stars) {
            Debug.Log("Stars " + oStar.sSceneName + ": " + oStar.iStarRating);
        }
        // GetTotalStars also brings the stars tally in line with scores and may save.
        Debug.Log("Total Stars: " + this.GetTotalStars().ToString());

        // Build indexes below 3 move forward by one; any other index reloads the same scene.
        // Example: index 0 loads 1, index 2 loads 3, and index 5 reloads 5.
        int iLevel = SceneManager.GetActiveScene().buildIndex;
        // From menus, crank to the first level
        if (iLevel < 3)
            iLevel += 1;

        SceneManager.LoadScene(iLevel);

        this.StartGoogle();
    }
}
