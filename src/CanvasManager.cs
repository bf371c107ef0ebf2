/*
 * Drives the on-screen UI and handles its button events through the GameManager, SaveController
 * and SoundManager singletons. Awake finds the labels and indicators by scene name. Update then
 * animates them each frame by game state: the start-screen logo bobs, and during Gameplay it
 * raises the points popup, shows the score and points the wind indicator. In every state it
 * refreshes the level and high-score labels and shakes the watch. The public button methods play
 * the click sound, switch canvases, change GameManager's state and reset or revive the round.
 */
using UnityEngine;
using UnityEngine.UI;
using I2.Loc;

public class CanvasManager : MonoBehaviour {

	/// <summary>
	/// Shared instance: Awake keeps the first CanvasManager and destroys the GameObject of any
	/// later copy.
	/// </summary>
	public static CanvasManager instance = null;
	private float shakeDecay;
	[HideInInspector] public float shakeIntensity;
	private Vector3 originPosition;
	private Quaternion originRotation;

	public GameObject pointsCanvas;
	public GameObject startScreenCanvas;
	public GameObject gameplayCanvas;
	public GameObject reviveCanvas;
	public GameObject locationsCanvas;
	public GameObject gameOverCanvas;
	public GameObject gameOverPanel;
	public GameObject frontUI;
	public GameObject tutorialCanvas;
	public GameObject shopCanvas;



	public GameObject videoAdButton;
	public GameObject freeGiftButton;
	public GameObject locationsButton;
	public GameObject newLocationAvailable;

	public bool gameOverHitted;

	public Sprite windArrow;
	public Sprite windIdle;

	public Font arialFont;

	public Sprite orangeButtonImage;
	public Sprite whiteButtonImage;

	public GameObject tutorialFrame;
	public GameObject tutorialHand;
	public GameObject tutorialButton;

	private GameObject scoreText;
	private GameObject topScoreText;
	public GameObject gameOverScoreText;
	private GameObject highScoreText;
	private GameObject currencyText;
	public GameObject windGameObject;
	private GameObject windIndicator;
	private GameObject windText;
	private GameObject watch;
	private GameObject logo;
	private GameObject totalCoins;
	public GameObject soundButtonStartScreen;
	public GameObject soundButton;
	public GameObject tutorialButton2;
	private float amplitude = 4f;
	private float frequency = 0.33f;

	public Sprite soundEnabledSprite;
	public Sprite soundDisabledSprite;
	public Sprite startScreenSoundEnabledSprite;
	public Sprite startScreenSoundDisabledSprite;

	void Awake () {
		if (instance == null) { instance = this; }
		else if (instance != this) { Destroy (gameObject); }		
        // GameObject.Find returns only active objects, so each named object must be active when
        // Awake runs or its field stays null.
        logo = GameObject.Find("SpeedGolfSprite");
        
        scoreText = GameObject.Find ("ScoreText");
		topScoreText = GameObject.Find ("TopScoreText");
		gameOverScoreText = GameObject.Find ("GameOverScoreText");
		highScoreText = GameObject.Find("HighScoreText");
		windGameObject = GameObject.FindWithTag("Wind");
		windIndicator = GameObject.Find("WindIndicator");
		windText = GameObject.Find("WindText");
		watch = GameObject.Find("Watch");
		currencyText = GameObject.Find("CurrencyGameOver");

	}

	void Update () {
        if (GameManager.instance.gameState == GameState.StartScreen)
        {
            // Each frame adds the change in a sine between the previous and current time. The
            // total offset therefore follows 4 * sin(2π * 0.33 * t), a bob of 4 units up and down
            // every ~3 seconds, independent of frame rate.
            logo.GetComponent<RectTransform>().anchoredPosition += new Vector2(0f, amplitude * (Mathf.Sin(2 * Mathf.PI * frequency * Time.time) - Mathf.Sin(2 * Mathf.PI * frequency * (Time.time - Time.deltaTime))));

        }
        else if (GameManager.instance.gameState == GameState.Gameplay) {

			//points canvas inicia movimento de elevaçao da pontuação ao passar uma hole
			if (instance.pointsCanvas.activeInHierarchy == true) {
				// The points popup rises one world unit per second, scaled by frame time.
				Vector3 dif = new Vector3 (0f, Time.deltaTime, 0f);
               
                instance.pointsCanvas.transform.position += dif;
			}

			// The cast truncates toward zero: wind 0.05 gives 0 and -0.27 gives -2. Any wind
			// strictly between -0.1 and 0.1 counts as none below.
			int wind = (int)(GameManager.instance.wind * 10);

			scoreText.SetActive (true);
			scoreText.GetComponent <Text>().text = "" +  GameManager.instance.score;

			if(wind < 0f) {
				windIndicator.GetComponent<RectTransform>().anchoredPosition = new Vector3(-61f,0f,1f);
				windIndicator.GetComponent<Image>().sprite = windArrow;
				windIndicator.transform.localScale = new Vector3(0.5f, 0.5f, 1f);
			} 
			else if (wind > 0f) {
				windIndicator.GetComponent<RectTransform>().anchoredPosition = new Vector3(-108f,0f,1f);
				windIndicator.GetComponent<Image>().sprite = windArrow;
				windIndicator.transform.localScale = new Vector3(-0.5f, 0.5f, 1f);
			
			} 
			else if (GameManager.instance.score > 0) {
				windGameObject.SetActive(false);
			}			
		}

        // The level label uses the localized "Level" term followed by the score and is rewritten
        // every frame in every state.
        gameOverScoreText.GetComponent<Text>().text = LocalizationManager.GetTermTranslation("Level") + " " + GameManager.instance.score;

        // The level label is placed higher (y 225) while the video-ad or free-gift button is
        // visible, and at y 160 otherwise.
        if ((videoAdButton.activeInHierarchy || freeGiftButton.activeInHierarchy))
        {

            gameOverScoreText.GetComponent<RectTransform>().anchoredPosition = new Vector2(0f, 225f);

        }
        else
        {

            gameOverScoreText.GetComponent<RectTransform>().anchoredPosition = new Vector2(0f, 160f);

        }
        highScoreText.GetComponent<Text>().text = "" + SaveController.instance.highscore;

        if (!GameManager.instance.isGameOver) {
			// Each shaken frame puts the watch at a random offset from the saved origin, clamped
			// to x in [-3, 3] and y in [-31, -29]. Shake sets intensity 5 and decay 10, so one
			// frame is shaken before intensity drops to -5.
			if(shakeIntensity > 0) {
					watch.GetComponent<RectTransform>().anchoredPosition = new Vector3(
					Mathf.Clamp(originPosition.x + Random.insideUnitSphere.x * shakeIntensity, -3, 3),
					Mathf.Clamp(originPosition.y + Random.insideUnitSphere.y * shakeIntensity, -31, -29));
					shakeIntensity -= shakeDecay;
			}
		}
	}
	

	/// <summary>
	/// Records the watch's current anchored position as the centre that Update shakes around.
	/// </summary>
	public void Shake () {
		originPosition = watch.GetComponent<RectTransform>().anchoredPosition;
		originRotation = watch.transform.rotation;
		shakeIntensity = 5f;
		shakeDecay = 10f;
	}

	public void TmpButton () {
		SoundManager.instance.PlaySingle (SoundManager.instance.buttonClickSound);
        
        // Moon mode can only be toggled before the ball has been hit.
        if (!BallController.instance.ballHitted)
        {
            if (GameManager.instance.moonMode)
            {
                GameManager.instance.moonMode = false;

            }
            else
            {
                GameManager.instance.moonMode = true;

            }
        }

    }
	
	/// <summary>
	/// Swaps the revive canvas for the game-over canvas and moves GameManager into the GameOver
	/// state.
	/// </summary>
	public void GameOverButton () {

		instance.reviveCanvas.SetActive (false);
		instance.gameOverCanvas.SetActive (true);
		GameManager.instance.SetGameState (GameState.GameOver);

	}

	public void ReviveButton (){
		
		SoundManager.instance.PlaySingle (SoundManager.instance.buttonClickSound);
		GameManager.instance.Revive ();
	}

	public void LocationsButton () {
		
		SoundManager.instance.PlaySingle (SoundManager.instance.buttonClickSound);
        instance.gameOverCanvas.SetActive(false);
        instance.locationsCanvas.SetActive(true);
        GameManager.instance.SetGameState(GameState.Locations);
        // The coin total is written into the object named "Currency", which must be active at this
        // point for Find to see it.
        GameObject.Find("Currency").GetComponent<Text>().text = "" + SaveController.instance.totalCoins;
    }

    /// <summary>
    /// A shop reached from Locations returns to Locations. Any other back press goes to GameOver
    /// and sets the game-over canvas's gravity scale.
    /// </summary>
    public void BackButton () {

        if (GameManager.instance.gameState == GameState.Shop && GameManager.instance.prevGameState == GameState.Locations)
        {
            GameManager.instance.SetGameState(GameState.Locations);
        }
        else
        {
            GameManager.instance.SetGameState(GameState.GameOver);
            instance.gameOverCanvas.GetComponent<Rigidbody2D>().gravityScale = 1200;
	        	
        }
        SoundManager.instance.PlaySingle(SoundManager.instance.buttonClickSound);
    }

    /// <summary>
    /// Starts a new round: score and counter go to zero and the camera and its target go back to
    /// the CameraManager start position. All objects tagged "Course" are destroyed before GameSetup
    /// runs.
    /// </summary>
    public void ResetButton () {
		
		SoundManager.instance.PlaySingle (SoundManager.instance.buttonClickSound);

		GameManager.instance.SetGameState(GameState.Gameplay);

		GameManager.instance.score = 0; 
        GameManager.instance.counter = 0;
        CameraManager.instance.nextCourse = new Vector3(0f, 0f, -10f);
    	Camera.main.transform.position = new Vector3(0f, 0f, -10f);

		GameManager.instance.isGameOver = false;	

		foreach (GameObject obj in GameObject.FindGameObjectsWithTag("Course")) {
			Destroy(obj);
		}
		// GetRange over the whole list makes a new list, so changes to availableCourses do not
		// touch courses.
		GameManager.instance.availableCourses = GameManager.instance.courses.GetRange(0, GameManager.instance.courses.Count);
		GameManager.instance.GameSetup();
		
	}

	/// <summary>
	/// Spawns the poof effect where the ball was and removes the ball before ending the game.
	/// </summary>
	public void SmallResetButton () {
		if (BallController.instance.gameObject != null) {
			Instantiate(GameManager.instance.poof, BallController.instance.gameObject.transform.position, BallController.instance.gameObject.transform.rotation);
			Destroy (BallController.instance.gameObject);
		}
		GameManager.instance.GameOver ();

	}


	/// <summary>
	/// Muting sets all three audio sources to zero volume, and unmuting restores 0.4 for effects
	/// and 0.1 for music. The choice is saved. The click plays after the volume change, so it is
	/// silent when muting.
	/// </summary>
	public void EnableSoundButton () {

		if (SaveController.instance.soundEnabled)
        {
            soundButtonStartScreen.GetComponent<Image>().sprite = startScreenSoundDisabledSprite;
            soundButton.GetComponent<Image>().sprite = soundDisabledSprite;
            SoundManager.instance.efxSource1.volume = 0f;
			SoundManager.instance.efxSource2.volume = 0f;
			SoundManager.instance.musicSource.volume = 0f;
			SaveController.instance.soundEnabled = false;

		} else
        {
            soundButtonStartScreen.GetComponent<Image>().sprite = startScreenSoundEnabledSprite;
            soundButton.GetComponent<Image>().sprite = soundEnabledSprite;
            SoundManager.instance.efxSource1.volume = 0.4f;
			SoundManager.instance.efxSource2.volume = 0.4f;
			SoundManager.instance.musicSource.volume = 0.1f;
			SaveController.instance.soundEnabled = true;
		}
		SoundManager.instance.PlaySingle (SoundManager.instance.buttonClickSound);		
		SaveController.instance.SaveData ();
	}

	public void BonusButton () {

		SoundManager.instance.PlaySingle (SoundManager.instance.buttonClickSound);
		// Asks the ad controller to show a rewarded video, passing true.
		AdController.instance.showIncentivizedVideo (true);
	}

	public void TestHeyzap () {
	}

	public void FreeGiftButton () {
		SoundManager.instance.PlaySingle (SoundManager.instance.buttonClickSound);
		// The free-gift button is found by name and hidden, so it must be active when clicked.
		GameObject.Find("FreeGiftButton").SetActive(false);
		GameManager.instance.SetGameState(GameState.FreeGift);
	}

	public void ShopButton () {
		GameManager.instance.SetGameState(GameState.Shop);
	}

	public void ShareButton () {
		ShareController.instance.TakeScreenshot ();
		SoundManager.instance.PlaySingle (SoundManager.instance.buttonClickSound);
	}

	/// <summary>
	/// Zeroing shakeIntensity stops any watch shake. The star emitter and the ball are removed
	/// before Revive and the return to Gameplay, and the three tutorial objects are hidden.
	/// </summary>
	public void ExitTutorial () {
		instance.shakeIntensity = 0f;
		Destroy (GameObject.FindWithTag("StarEmitter"));
		SoundManager.instance.PlaySingle (SoundManager.instance.buttonClickSound);
		if (BallController.instance.gameObject != null) { Destroy (BallController.instance.gameObject);}
		GameManager.instance.Revive ();
		GameManager.instance.SetGameState (GameState.Gameplay);
		tutorialCanvas.SetActive (false); 
		tutorialFrame.SetActive (false);
		tutorialHand.SetActive (false);
	}

	/// <summary>
	/// Enters the Tutorial state with a cleared tutorial timer, removes the current ball and
	/// revives the round.
	/// </summary>
	public void ShowTutorial () {
		SoundManager.instance.PlaySingle (SoundManager.instance.buttonClickSound);
		GameManager.instance.SetGameState (GameState.Tutorial);
		Destroy (GameManager.instance.ball);
		GameManager.instance.tutorialTimer = 0f;
		GameManager.instance.Revive ();

	}
	public void RefreshCurrency () {
	}
}
