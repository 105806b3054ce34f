/*
 * Runs the in-level UI: pause, resume, retry, next level, game over and completion panels, fades,
 * a loading bar, the rate prompt and rotating icons for other games. Start hides every per-level
 * control set, clears global audio pause, hides the fade image and calls ObjectiveWait, which
 * slows time and shows the level's objective text. ObjectiveWait_Off restores time and turns on
 * the control set at SelectedLevel minus one. PausePanel, Resume and Home switch that same set and
 * share the global Time.timeScale and AudioListener.pause. NextLevel, Retry and Home change
 * SelectedLevel or the scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Pause : MonoBehaviour
{
	/// <summary>
	/// Panels toggled by GameOver, GameComplete, PausePanel and ObjectiveWait; each must be
	/// assigned before its method runs.
	/// </summary>
	public GameObject gameOver;
	public GameObject gameComplete;
	public GameObject pausePanel;
    public GameObject objectiveWait;
	SoundController soundController;

	//Load scene
	public Transform loadingBar;
	public Transform TextIndicator;
	public Transform TextLoading;
	/// <summary>
	/// Loading progress in percent, drawn by Update; it starts from its Inspector value and grows
	/// by speed per second of scaled time.
	/// </summary>
	[SerializeField]
	float currentAmount;
	[SerializeField]
	float speed;
	AsyncOperation async;
	public GameObject Loading_img;
    public Text storyText;
    LevelManager levelManager;
    /// <summary>
    /// One control set per level, indexed by SelectedLevel minus one, up to index 16; Start hides
    /// them all, and ObjectiveWait_Off, PausePanel, Resume and Home switch the current one.
    /// </summary>
    public GameObject[] controlsEnable;
    public GameObject rateUsPanel;
    public Text GivenCheckPointTxt, CompletedCheckPointTxt;
    public GameObject particleOnComplete;
    public GameObject fadeImgObj;
    public Image fadeImg;
    /// <summary>
    /// Holds SelectedLevel minus one, set again by PausePanel, Resume and Home before each use.
    /// </summary>
    int levelno;
    public GameObject pikUpBtnEnable;
    /// <summary>
    /// Found in Start; pikBtnAnim calls into it, so the scene needs one PlayerTriggerHandler.
    /// </summary>
    PlayerTriggerHandler pth;

    public void NotDisableController_()
    {
    }

    public void DisableController_()
	{
    }

    [SerializeField] GameObject[] NewGameButtons;
    /// <summary>
    /// Index of the icon ChangeNewGameIcons is showing; it wraps to 0 at the array length.
    /// </summary>
    int NewGameIconIndex =0;

    void Start()
    {
       // Invoke counts scaled time, and ObjectiveWait sets the scale to 0.01 later in this method,
       // so the first swap waits 500 real seconds unless ObjectiveWait_Off restores the scale
       // first.
       Invoke("ChangeNewGameIcons", 5);

        pth = FindObjectOfType<PlayerTriggerHandler>();
        // Every set starts hidden; only ObjectiveWait_Off turns one on after the objective panel
        // closes.
        for(int i =0;i<controlsEnable.Length;i++)
        {
            controlsEnable[i].SetActive(false);
        }

        // AudioListener.pause is global, so a pause left by PausePanel would otherwise carry into
        // this level.
        AudioListener.pause = false;

        VirtualInput.RemoveAxis("Horizontal");
        VirtualInput.RemoveAxis("Vertical");

        VirtualInput.RemoveAxis("Analog X");
        VirtualInput.RemoveAxis("Analog Y");

        VirtualInput.RemoveButton("Jump");
        VirtualInput.RemoveButton("Fly");

        // Alpha 0 with the object off means the first FadeIn rises from fully transparent.
        fadeImg.canvasRenderer.SetAlpha(0.0f);
        fadeImgObj.SetActive(false);

        levelManager = FindObjectOfType<LevelManager>();

        ObjectiveWait();

        // The sound controller may be absent, so every use below checks it for null.
        soundController = FindObjectOfType<SoundController>();

        if (soundController != null)
        {
            soundController.StopMusicPlay();
            soundController.InGamePlay();
        }
    }

    public void PikUpBtnEnable()
    {
        pikUpBtnEnable.SetActive(true);
    }

    public void PikUpBtnEnable_Off()
    {
        pikUpBtnEnable.SetActive(false);
    }
    public void pikBtnAnim()
    {
        pth.PlayPikUpAnimation();
    }

    public void FadeIn()
    {
        fadeImgObj.SetActive(true);
        // The third argument true makes the fade ignore Time.timeScale, so it runs at full speed
        // even while time is slowed to 0.01.
        fadeImg.CrossFadeAlpha(1, 0.3f, true);
    }
    public void FadeOut()
    {
        // Fades to clear over one second but leaves the object active; fadeImgDisable turns it
        // off.
        fadeImg.CrossFadeAlpha(0, 1, true);
    }

    public void fadeImgDisable()
    {
        fadeImgObj.SetActive(false);
    }
    void Update()
    {
            // Example: speed 25 at 60 frames per second adds about 0.42 per frame and reaches 100
            // after four seconds of scaled time; at timeScale 0.01 the bar barely moves.
            if (currentAmount < 100)
            {
                currentAmount += speed * Time.deltaTime;
                // The cast truncates, so 99.9 shows as 99%.
                TextIndicator.GetComponent<Text>().text = ((int)currentAmount).ToString() + "%";
                TextLoading.gameObject.SetActive(true);
            }
            else
            {
                TextLoading.gameObject.SetActive(true);
                TextIndicator.GetComponent<Text>().text = ("Done");
            }
            // Dividing by 100 maps percent onto the Image's 0 to 1 fill range.
            loadingBar.GetComponent<Image>().fillAmount = currentAmount / 100;
    }

    IEnumerator LoadingDelay()
    {
        Loading_img.SetActive(true);
        // WaitForSeconds counts scaled time, so this delay stretches whenever Time.timeScale is
        // below 1.
        yield return new WaitForSeconds(0.2f);
        async = Application.LoadLevelAsync("Env");
        
        StopAllCoroutines();
    }

    public void EnableCam()
    {
    }

    public void DisableCam()
    {
    }
    public void RateUsPanel()
    {
        rateUsPanel.SetActive(true);
    }

    public void RateUsPanel_Off()
    {
        rateUsPanel.SetActive(false);
        // Closing the rate prompt leads straight to the completion panel.
        GameComplete();
    }

    #region obj wait
    public void ObjectiveWait()
    {
        // Time runs at 1 percent, not 0, while the objective shows; ObjectiveWait_Off sets it back
        // to 1.
        Time.timeScale = 0.01f;
        // The index is SelectedLevel minus one, so level 1 gets the first text; levels 16 and 17
        // share a line, and any other value keeps storyText's existing text.
        if ((LevelController.SelectedLevel -1) == 0)
        {
            storyText.text = "Good Morning!Go To The Doctor For Check up! ";
        }
        else if ((LevelController.SelectedLevel -1) == 1)
        {
            storyText.text = "Take The Old Man In Doctor Room";
        }
        else if ((LevelController.SelectedLevel -1) == 2)
        {
            storyText.text = "Go To The Doctor Room And Check The Old Man";
        }

        else if ((LevelController.SelectedLevel -1) == 3)
        {
            storyText.text = "Move Toward Doctor Room For Check Up";
        }

        else if ((LevelController.SelectedLevel -1) == 4)
        {
            storyText.text = "Go To The Receiption Counter And Go Toward The Doctor Room For Routine Check Up!";
        }
        else if ((LevelController.SelectedLevel -1) == 5)
        {
            storyText.text = "Take The Ambulance Toward Fire Point For Given First Aid!";
        }
        else if ((LevelController.SelectedLevel -1) == 6)
        {
            storyText.text = " Take The Abulance Toward Hospital!";
        }
        else if ((LevelController.SelectedLevel -1) == 7)
        {
            storyText.text = "Take the Patient On Strature Toward The Emergency Room";
        }
        else if ((LevelController.SelectedLevel -1) == 8)
        {
            storyText.text = "Move Toword Emergency Room And Check Up The Patient";
        }
        else if ((LevelController.SelectedLevel -1) == 9)
        {
            storyText.text = "Take The Patient Toward Operation Theator And examine Him";
        }
        else if ((LevelController.SelectedLevel -1) == 10)
        {
            storyText.text = "Take The Kids To Thier Frinds Home ";
        }
        else if ((LevelController.SelectedLevel -1) == 11)
        {
            storyText.text = "Food Is Ran Out Once Again Go To SuperMarket To Bring The Food";
        }
        else if ((LevelController.SelectedLevel -1) == 12)
        {
            storyText.text = "Find The Food Box Again";
        }
        else if ((LevelController.SelectedLevel -1) == 13)
        {
            storyText.text = "Go Back To the Car";
        }
        else if ((LevelController.SelectedLevel -1) == 14)
        {
            storyText.text = "Go Back To The Home";
        }
        else if ((LevelController.SelectedLevel -1) == 15)
        {
            storyText.text = "Now The Time Is To Sleep";
        }
        else if ((LevelController.SelectedLevel -1) == 16)
        {
            storyText.text = "Now The Time Is To Sleep";
        }
        // The panel shows even when no branch matched.
        objectiveWait.SetActive(true);
    }

    IEnumerator StoryTheme()
    {
        storyText.text = "Clear All Check Points In The Given Time To Get A Reward";
        yield return new WaitForSeconds(0.1f);
    }

    public void ObjectiveWait_Off()
    {
        if(soundController != null)
        {
            soundController.ButtonClickPlay();
        }

        // Undoes the 0.01 scale set by ObjectiveWait.
        Time.timeScale = 1;
        objectiveWait.SetActive(false);
        DisableCam();
        
        // Each branch turns on controlsEnable at SelectedLevel minus one, e.g. SelectedLevel 5
        // enables controlsEnable[4]; values outside 1 to 17 enable nothing.
        if ((LevelController.SelectedLevel -1) == 0)
        {
            controlsEnable[0].SetActive(true);
        }
        else if ((LevelController.SelectedLevel -1) == 1)
        {
            controlsEnable[1].SetActive(true);
        }
        else if ((LevelController.SelectedLevel -1) == 2)
        {
            controlsEnable[2].SetActive(true);
        }

        else if ((LevelController.SelectedLevel -1) == 3)
        {
            controlsEnable[3].SetActive(true);
        }

        else if ((LevelController.SelectedLevel -1) == 4)
        {
            controlsEnable[4].SetActive(true);
        }
        else if ((LevelController.SelectedLevel -1) == 5)
        {
            controlsEnable[5].SetActive(true);
        }
        else if ((LevelController.SelectedLevel -1) == 6)
        {
            controlsEnable[6].SetActive(true);
        }
        else if ((LevelController.SelectedLevel -1) == 7)
        {
            controlsEnable[7].SetActive(true);
        }
        else if ((LevelController.SelectedLevel -1) == 8)
        {
            controlsEnable[8].SetActive(true);
        }
        else if ((LevelController.SelectedLevel -1) == 9)
        {
            controlsEnable[9].SetActive(true);
        }
        else if ((LevelController.SelectedLevel -1) == 10)
        {
            controlsEnable[10].SetActive(true);
        }
        else if ((LevelController.SelectedLevel -1) == 11)
        {
            controlsEnable[11].SetActive(true);
        }
        else if ((LevelController.SelectedLevel -1) == 12)
        {
            controlsEnable[12].SetActive(true);
        }
        else if ((LevelController.SelectedLevel-1) == 13)
        {
            controlsEnable[13].SetActive(true);
        }
        else if ((LevelController.SelectedLevel -1) == 14)
        {
            controlsEnable[14].SetActive(true);
        }
        else if ((LevelController.SelectedLevel -1) == 15)
        {
            controlsEnable[15].SetActive(true);
        }
        else if ((LevelController.SelectedLevel -1) == 16)
        {
            controlsEnable[16].SetActive(true);
        }
    }

    #endregion

    #region Panals

    public void PausePanel()
	{
        if (soundController != null)
        {
            soundController.ButtonClickPlay();
        }
        levelno = LevelController.SelectedLevel - 1;
        // Hides the current level's controls while the pause panel is up; Resume shows the same
        // set again.
        controlsEnable[levelno].SetActive(false);

        // Pauses all audio and slows time to 1 percent; Resume reverses both.
        AudioListener.pause = true;
        Time.timeScale = 0.01f;
		pausePanel.SetActive(true);
		DisableController_();
		// Requires AdsManager.Instance to exist whenever the game is paused.
		AdsManager.Instance.ShowInterstitail();
	}

	public void Resume()
	{
        if (soundController != null)
        {
            soundController.ButtonClickPlay();
        }
        NotDisableController_();
        levelno = LevelController.SelectedLevel - 1;
        controlsEnable[levelno].SetActive(true);

        Time.timeScale = 1;
		pausePanel.SetActive(false);
		AudioListener.pause = false;
	}

	public void GameOver()
	{
		if (soundController  != null)
		{
			soundController.GameOverSound ();
		}
		// Only shows the panel; time and audio keep running.
		gameOver.SetActive(true);

	}

	public void GameComplete()
	{
		gameComplete.SetActive(true);
        // Simulate fast-forwards the particle system by one second and leaves it paused at that
        // point.
        particleOnComplete.GetComponent<ParticleSystem>().Simulate(1.0f);
    }

	public void Home()
	{
        if (soundController != null)
        {
            soundController.ButtonClickPlay();
        }
        // Audio pause and time scale are global, so both are reset before leaving for another
        // scene.
        AudioListener.pause = false;
        levelno = LevelController.SelectedLevel - 1;
        controlsEnable[levelno].SetActive(false);
        StartCoroutine (LoadingDelay ());
        Time.timeScale = 1;
        AdsManager.Instance.showUnityApplovinAdmob();
        Application.LoadLevel("MainMenu");
    }

    public void Retry ()
	{
        if (soundController != null)
        {
            soundController.ButtonClickPlay();
        }

        Time.timeScale = 1;
        AudioListener.pause = false;
        // SelectedLevel is unchanged, so the same level starts again.
        SceneManager.LoadSceneAsync("Env");
	}

	public void Retry_OnComplet()
	{
        if (soundController != null)
        {
            soundController.ButtonClickPlay();
        }
        Time.timeScale = 1;

		AudioListener.pause = false;
		// GetInt returns 0 when PrevLevel was never written.
		LevelController.SelectedLevel = PlayerPrefs.GetInt("PrevLevel");
		Application.LoadLevel ("Env");
	}

	public void NextLevel()
	{

        if (soundController != null)
        {
            soundController.ButtonClickPlay();
        }
        // From level 6 up the level always advances; at 1 to 5 it advances only while below
        // TotalLevelsUnlock, e.g. level 3 with 3 unlocked stays 3 and the same level reloads.
        if (LevelController.SelectedLevel >5)
		{
			LevelController.SelectedLevel += 1;

		}
		else if (LevelController.SelectedLevel < PlayerPrefs.GetInt ("TotalLevelsUnlock"))
		{
			LevelController.SelectedLevel += 1;


		}
		// Any result above 17, the last level, wraps back to level 1.
		if (LevelController.SelectedLevel > 17)
		{
			LevelController.SelectedLevel = 1;
		}
		// Saves the new level, then reloads the current scene so LevelManager activates the
		// matching entry.
		PlayerPrefs.SetInt ("LevelNo", LevelController.SelectedLevel);
		Debug.Log ("this value" + LevelController.SelectedLevel);
		Application.LoadLevel (Application.loadedLevelName);
	}
    #endregion

    #region Rate US

    public void GoTorateUS_OnComplete()
    {
        // Records the rate prompt as answered before the store opens.
        PlayerPrefs.SetInt("RateUs_", 1);
        rateUsPanel.SetActive(false);
        // Android opens the store app through its market scheme and WebGL opens the store web
        // page; other platforms only hide the panel and save the flag.
        if (Application.platform == RuntimePlatform.Android)
        {
            Application.OpenURL("market://details?id=" + Application.identifier);
        }
        else if (Application.platform == RuntimePlatform.WebGLPlayer)
        {
            Application.OpenURL("http://play.google.com/store/apps/details?id=" + Application.identifier);
        }
    }
    #endregion
    #region NewGameAdsIcons
    void ChangeNewGameIcons()
    {
        // Needs at least one button. With three, the first call hides index 0 and shows 1, and
        // later calls show 2, then 0, then 1 again.
        NewGameButtons[NewGameIconIndex].SetActive(false);

        NewGameIconIndex++;
        if(NewGameIconIndex >= NewGameButtons.Length)
        {
            NewGameIconIndex = 0;
        }
        NewGameButtons[NewGameIconIndex].SetActive(true);

        // Reschedules itself in scaled time, so at timeScale 0.01 the three-second gap becomes 300
        // real seconds.
        Invoke("ChangeNewGameIcons", 3f);
    }

    #endregion

    #region NewGameAdsIcons

    public void Game_1_Link()
    {
        // Each of these three opens a fixed store page for another game.
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.norrelia.city.garbage.truck.simulator");
    }

    public void Game_2_Link()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.norrelia.american.muscle.chained.car.offroad");
    }

    public void Game_3_Link()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.norrelia.impossible.monster.truck.tracks.racing.stunts");
    }
    #endregion
}
