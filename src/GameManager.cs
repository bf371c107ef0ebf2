using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using I2.Loc;
using UnityEngine.Analytics;
using UnityEngine.SocialPlatforms;


public delegate void OnStateChangeHandler();
public enum GameState{StartScreen, Gameplay, Tutorial, GameOver, Locations, Shop, FreeGift, CoinsGranted, Revive}; // add new game states, like loading if needed.

public class GameManager : MonoBehaviour
{
	const string analyticsEvent = "gameOver";
	const string pointsParameter = "points";
	const string coinsParameter = "coins";

	Vector3 leftJoint;
	Vector3 rightJoint;
	
	public static GameManager instance = null;                  //Static instance of GameManager which allows it to be accessed by any other script.
	public event OnStateChangeHandler OnStateChange;
	public GameState gameState { get; private set; }
	public GameState prevGameState;
	[HideInInspector] public bool doingSetup = true; //used for referencing what stage the game is in.
	
	[HideInInspector] public bool isGameOver; //used to show or hide the game over panel and the game over canvas
	
	[HideInInspector] public GameObject currentCourse; //will hold a References to the current course
	[HideInInspector] public Vector3 currentPosition; //will hold the calculated spawn position according to the parsed course (and lenght). this will always be on the x axis
	[HideInInspector] public GameObject previousCourse;//will hold a References to the previous course
	[HideInInspector] public int score;//the current score. score will increase with one every setup, since a new course is a new consecutive.
	[HideInInspector] public int counter;//counts each setup. Wich is used by CameraManager to follow the course.
	[HideInInspector] public float timer; //Is used to calculate the score
	[HideInInspector] public float timerMax; //The starting value of the timer for each course
	[HideInInspector] public float wind; //The random wind value given to each course
	[HideInInspector] public float modifiedForce = 1;

	public bool slingshot = true;
	public bool moonMode = true;
	public bool randFlagMode = true;

	public GameObject announcement1; //Announce that you are now entering zone of type x, you are punished with yz
	public GameObject announcement2; //Announce that you are now entering a safer zone of type x
	public GameObject announcement3;
	public GameObject announcement4; //"Time is Up!"
	public GameObject restartButton;
	
	public List<GameObject> courses; //A list of assigned courses.
	public List<GameObject> availableCourses;
	public GameObject firstCourse; //THe first course
	public GameObject ball; //Refrens to the ball Gameobject
	public GameObject poof; //Refrens to the poof Gameobject (The explotion that will be played when the ball stoped inside a non-green section)
	public GameObject windParticle;
	public GameObject slider;
	public GameObject tutorialButton2;

	public Slider sliderComponent;
	
	public bool randomCourse;
	public bool windMode;

	public GameObject freeGiftScreen;
	public GameObject flashScreen;
	public GameObject claimButton;

	public bool videoAdAvailable;
	public bool freeGiftAvailable;

	public GameObject coinsGranted;
	public GameObject coinsGrantedCurrency;
	public GameObject coinsGrantedCoinIcon;

	public GameObject coinShopTier1;
	public GameObject coinShopTier2;
	public GameObject coinShopTier3;
	public GameObject coinShopTier4;
	/**
	These are the physics materials used for the ball
	**/
	
	public PhysicsMaterial2D zeroPhysicsMaterial;
	public PhysicsMaterial2D defaultBallMaterial;
	public PhysicsMaterial2D egyptBallMaterial;
	public PhysicsMaterial2D urbanBallMaterial;
	public PhysicsMaterial2D mexicoBallMaterial;
	public PhysicsMaterial2D antarcticaBallMaterial;
	public PhysicsMaterial2D marsBallMaterial;
	public PhysicsMaterial2D jellyBallMaterial;
	public int totalCoins;
	private GameObject courseText; //The text gameObject that holds the information for the course type of the current course
	private Text courseTextText;
	private Text scoreText;
	
	private int windParticleCounter;

	public bool startSound;
	private Animator announcementAnimator;

	private float countDown;

	private int random;

	public float tutorialTimer;

	public bool claimed;

	public int gatheredCoins;

	public bool resetUsed;

	public int myVar;

	/// Awake is called when the script instance is being loaded.
	void Awake ()
	{
		//Check if instance already exists
		if (instance == null) {
			//if not, set instance to this
			instance = this;
		} else if (instance != this) {
			// Later copies destroy themselves so only one GameManager stays. The calls below still
			// run on that copy in this same Awake.
			Destroy (gameObject);	
		}

		
		DontDestroyOnLoad (gameObject);
		OnStateChange += HandleOnStateChange;
		Debug.Log("Current game state when Awakes: " + gameState);
		Application.targetFrameRate = 60;
		string localLang = Application.systemLanguage.ToString();
		Debug.Log("System Language: " + localLang);
		// Uses the device language when the localization data has it. Otherwise the current
		// language is set to an empty string.
		if(LocalizationManager.HasLanguage(localLang))
		{
			LocalizationManager.CurrentLanguage = localLang;
		}
		else
		{
			LocalizationManager.CurrentLanguage = string.Empty;
		}
		sliderComponent = slider.GetComponent<Slider>();
		// Makes a copy, so removing used courses never changes the courses list itself.
		availableCourses = courses.GetRange(0,courses.Count);
		announcement1.SetActive(false);
		announcement2.SetActive(false);
		announcement3.SetActive(false);
		announcement4.SetActive(false);
		
	}
	public void SetGameState(GameState gameState) {

		this.gameState = gameState;
		if (OnStateChange != null) {

			OnStateChange();
		}
	}
	public void HandleOnStateChange() {

		Debug.Log ("Handling state change to: " + gameState);	

		if (gameState == GameState.StartScreen) {
			CanvasManager.instance.startScreenCanvas.SetActive(true);
			CanvasManager.instance.tutorialCanvas.SetActive(false);
			CanvasManager.instance.tutorialFrame.SetActive(false);
			CanvasManager.instance.tutorialHand.SetActive(false);
			CanvasManager.instance.tutorialButton.SetActive(false);

			CanvasManager.instance.gameplayCanvas.SetActive(false);
			CanvasManager.instance.gameOverCanvas.SetActive (false);
			CanvasManager.instance.frontUI.SetActive(false);
			CanvasManager.instance.locationsCanvas.SetActive(false);
			CanvasManager.instance.shopCanvas.SetActive(false);
			freeGiftScreen.SetActive(false);
			coinsGranted.SetActive(false);

			// Hides the Coin layer on the start screen by clearing its bit in the culling mask.
			// Gameplay sets this bit again along with the Ball, Poof, Trajectory, StarEmitter and
			// Announcement bits, and the tutorial clears all of them.
			CameraManager.instance.GetComponent<Camera>().cullingMask &= ~(1 << LayerMask.NameToLayer("Coin"));
		}

		else if (gameState == GameState.Gameplay) {
			CanvasManager.instance.startScreenCanvas.SetActive(false);
			CanvasManager.instance.tutorialCanvas.SetActive(false);
			CanvasManager.instance.tutorialFrame.SetActive(false);
			CanvasManager.instance.tutorialHand.SetActive(false);
			CanvasManager.instance.tutorialButton.SetActive(false);

			CanvasManager.instance.gameplayCanvas.SetActive(true);
			CanvasManager.instance.gameOverPanel.SetActive(false);
			CanvasManager.instance.frontUI.SetActive(false);
			CanvasManager.instance.gameOverCanvas.SetActive (false);
			CanvasManager.instance.locationsCanvas.SetActive(false);
			CanvasManager.instance.shopCanvas.SetActive(false);
			freeGiftScreen.SetActive(false);
			coinsGranted.SetActive(false);

			CameraManager.instance.GetComponent<Camera>().cullingMask |= 1 << LayerMask.NameToLayer("Ball");
			CameraManager.instance.GetComponent<Camera>().cullingMask |= 1 << LayerMask.NameToLayer("Poof");
			CameraManager.instance.GetComponent<Camera>().cullingMask |= 1 << LayerMask.NameToLayer("Trajectory");
			CameraManager.instance.GetComponent<Camera>().cullingMask |= 1 << LayerMask.NameToLayer("StarEmitter");
			CameraManager.instance.GetComponent<Camera>().cullingMask |= 1 << LayerMask.NameToLayer("Announcement");
			CameraManager.instance.GetComponent<Camera>().cullingMask |= 1 << LayerMask.NameToLayer("Coin");

			// Every entry into Gameplay counts as a played game and is saved at once. The ad rules
			// in GameOver read this total.
			SaveController.instance.totalGames++;
			SaveController.instance.SaveData();
		}
		else if (gameState == GameState.Tutorial) {
			CanvasManager.instance.startScreenCanvas.SetActive(false);
			CanvasManager.instance.tutorialCanvas.SetActive(true);
			CanvasManager.instance.tutorialFrame.SetActive(true);
			CanvasManager.instance.tutorialHand.SetActive(true);
			CanvasManager.instance.tutorialButton.SetActive(true);

			CanvasManager.instance.gameplayCanvas.SetActive(false);
			CanvasManager.instance.gameOverPanel.SetActive(false);
			CanvasManager.instance.frontUI.SetActive(false);
			CanvasManager.instance.gameOverCanvas.SetActive (false);
			CanvasManager.instance.locationsCanvas.SetActive(false);
			CanvasManager.instance.shopCanvas.SetActive(false);
			freeGiftScreen.SetActive(false);
			coinsGranted.SetActive(false);

			CameraManager.instance.GetComponent<Camera>().cullingMask &= ~(1 << LayerMask.NameToLayer("Ball"));
			CameraManager.instance.GetComponent<Camera>().cullingMask &= ~(1 << LayerMask.NameToLayer("Poof"));
			CameraManager.instance.GetComponent<Camera>().cullingMask &= ~(1 << LayerMask.NameToLayer("Trajectory"));
			CameraManager.instance.GetComponent<Camera>().cullingMask &= ~(1 << LayerMask.NameToLayer("StarEmitter"));
			CameraManager.instance.GetComponent<Camera>().cullingMask &= ~(1 << LayerMask.NameToLayer("Announcement"));
			CameraManager.instance.GetComponent<Camera>().cullingMask &= ~(1 << LayerMask.NameToLayer("Coin"));

			//do not make this count as a game
			if(SaveController.instance.totalGames > 0)
			{
				SaveController.instance.totalGames--;
				SaveController.instance.SaveData();
			}

			SoundManager.instance.StopMusic();
			AdController.instance.hideBanner();

		}
		else if (gameState == GameState.GameOver) {
			SoundManager.instance.StopMusic();

			CanvasManager.instance.startScreenCanvas.SetActive(false);
			CanvasManager.instance.tutorialCanvas.SetActive(false);
			CanvasManager.instance.tutorialFrame.SetActive(false);
			CanvasManager.instance.tutorialHand.SetActive(false);
			CanvasManager.instance.tutorialButton.SetActive(false);

			CanvasManager.instance.gameplayCanvas.SetActive(false);
			CanvasManager.instance.gameOverPanel.SetActive(true);
			CanvasManager.instance.frontUI.SetActive(true);
			CanvasManager.instance.gameOverCanvas.SetActive(true);
			CanvasManager.instance.locationsCanvas.SetActive(false);
			CanvasManager.instance.shopCanvas.SetActive(false);
			freeGiftScreen.SetActive(false);
			coinsGranted.SetActive(false);

			GameObject.Find("Currency").GetComponent<Text>().text = "" + SaveController.instance.totalCoins;
			if(claimed)
			{
				claimed = false;
			}

			RefreshGameOverScreen();
			GameServicesController.instance.handleGameData();
			
			// prevGameState is only recorded for the GameOver and Locations screens.
			prevGameState = gameState;

			gatheredCoins = 0;
		}
		else if (gameState == GameState.Locations) {
			CanvasManager.instance.startScreenCanvas.SetActive(false);
			CanvasManager.instance.tutorialCanvas.SetActive(false);
			CanvasManager.instance.tutorialFrame.SetActive(false);
			CanvasManager.instance.tutorialHand.SetActive(false);
			CanvasManager.instance.tutorialButton.SetActive(false);

			CanvasManager.instance.gameplayCanvas.SetActive(false);
			CanvasManager.instance.gameOverPanel.SetActive(true);
			CanvasManager.instance.frontUI.SetActive(true);
			CanvasManager.instance.gameOverCanvas.SetActive (false);
			CanvasManager.instance.locationsCanvas.SetActive(true);
			CanvasManager.instance.shopCanvas.SetActive(false);
			freeGiftScreen.SetActive(false);
			coinsGranted.SetActive(false);

			GameObject.Find("Currency").GetComponent<Text>().text = "" + SaveController.instance.totalCoins;

			
			prevGameState = gameState;
		}
		else if (gameState == GameState.Shop) {
			CanvasManager.instance.startScreenCanvas.SetActive(false);
			CanvasManager.instance.tutorialCanvas.SetActive(false);
			CanvasManager.instance.tutorialFrame.SetActive(false);
			CanvasManager.instance.tutorialHand.SetActive(false);
			CanvasManager.instance.tutorialButton.SetActive(false);

			CanvasManager.instance.gameplayCanvas.SetActive(false);
			CanvasManager.instance.gameOverPanel.SetActive(true);
			CanvasManager.instance.frontUI.SetActive(true);
			CanvasManager.instance.gameOverCanvas.SetActive (false);
			CanvasManager.instance.locationsCanvas.SetActive(false);
			CanvasManager.instance.shopCanvas.SetActive(true);
			freeGiftScreen.SetActive(false);
			coinsGranted.SetActive(false);

			// Each coin shop helper updates its displayed price whenever the shop opens.
			var shopCoinsHelpers = FindObjectsOfType( typeof( ShopCoinsHelper ) ) as ShopCoinsHelper[];
			foreach( ShopCoinsHelper asset in shopCoinsHelpers )
			{
				asset.RefreshPrice();
			}
			GameObject.Find("Currency").GetComponent<Text>().text = "" + SaveController.instance.totalCoins;
		}
		
		else if (gameState == GameState.FreeGift) {

			//it's used for the ad, and the location unlock
			freeGiftScreen.transform.position = new Vector3( 18*counter, CameraManager.instance.transform.position.y, 0f);

			CanvasManager.instance.startScreenCanvas.SetActive(false);
			CanvasManager.instance.tutorialCanvas.SetActive(false);
			CanvasManager.instance.tutorialFrame.SetActive(false);
			CanvasManager.instance.tutorialHand.SetActive(false);
			CanvasManager.instance.tutorialButton.SetActive(false);

			CanvasManager.instance.gameplayCanvas.SetActive(false);
			CanvasManager.instance.gameOverPanel.SetActive(false);
			CanvasManager.instance.frontUI.SetActive(false);
			CanvasManager.instance.gameOverCanvas.SetActive (false);
			CanvasManager.instance.locationsCanvas.SetActive(false);
			CanvasManager.instance.shopCanvas.SetActive(false);
			freeGiftScreen.SetActive(true);
			coinsGranted.SetActive(false);
		}
		else if (gameState == GameState.CoinsGranted) {
			CanvasManager.instance.startScreenCanvas.SetActive(false);
			CanvasManager.instance.tutorialCanvas.SetActive(false);
			CanvasManager.instance.tutorialFrame.SetActive(false);
			CanvasManager.instance.tutorialHand.SetActive(false);
			CanvasManager.instance.tutorialButton.SetActive(false);

			CanvasManager.instance.gameplayCanvas.SetActive(false);
			CanvasManager.instance.gameOverPanel.SetActive(true);
			CanvasManager.instance.frontUI.SetActive(false);
			CanvasManager.instance.gameOverCanvas.SetActive(false);
			CanvasManager.instance.locationsCanvas.SetActive(false);
			CanvasManager.instance.shopCanvas.SetActive(false);
			freeGiftScreen.SetActive(false);
			coinsGranted.SetActive(true);
			
		}

	}

	/// <summary>
	/// Lays out the game over screen. The score text sits at y 225 when a video or gift button is
	/// showing and at y 160 otherwise. It also shakes the locations button and shows the "new
	/// location" marker when the saved coins cover the cost of at least one locked location.
	/// </summary>
	public void RefreshGameOverScreen(){
		if(CanvasManager.instance.videoAdButton.activeInHierarchy || CanvasManager.instance.freeGiftButton.activeInHierarchy){
			CanvasManager.instance.gameOverScoreText.GetComponent<RectTransform>().anchoredPosition = new Vector2( 0f, 225f);
		}else{
			CanvasManager.instance.gameOverScoreText.GetComponent<RectTransform>().anchoredPosition = new Vector2( 0f, 160f);
		}

		CanvasManager.instance.locationsCanvas.GetComponent<RectTransform>().anchoredPosition = new Vector2( 0f, -1000f);
		// Activating the locations canvas off-screen at y -1000 brings the ShopHelper objects into
		// the scene so FindObjectsOfType can see them. FindObjectsOfType skips inactive objects,
		// so this must come before the search. The canvas is deactivated and moved back to 0 once
		// the search is done.
		CanvasManager.instance.locationsCanvas.SetActive(true);
		bool locationAffordable = false;
		var shopHelpers = FindObjectsOfType( typeof( ShopHelper ) ) as ShopHelper[];
		foreach( ShopHelper asset in shopHelpers )
		{
			if(asset.unlocked == false){
				asset.ParseCost();
				if(SaveController.instance.totalCoins >= asset.cost)
				{
					Debug.Log("Available location: " + asset.name);
					locationAffordable = true;
					CanvasManager.instance.locationsButton.GetComponent<Animator>().Play("Shake");
					CanvasManager.instance.newLocationAvailable.SetActive(true);
				}
			}
		}
		
		// No affordable location was found, so the button's rotation and scale are put back by
		// hand. Stopping the Animator alone would leave the button in whatever pose the "Shake"
		// clip had reached.
		if(!locationAffordable){
			if(CanvasManager.instance.locationsCanvas.activeInHierarchy){
				CanvasManager.instance.locationsButton.transform.rotation = new Quaternion(0,0,0,0);
				CanvasManager.instance.locationsButton.transform.localScale = new Vector3(1,1,1);
				CanvasManager.instance.locationsButton.GetComponent<Animator>().Stop();
			}

			CanvasManager.instance.newLocationAvailable.SetActive(false);
		}

		CanvasManager.instance.locationsCanvas.SetActive(false);
		CanvasManager.instance.locationsCanvas.GetComponent<RectTransform>().anchoredPosition = new Vector2( 0f, 0f);
	}
	
	private void Start ()
	{
		Debug.Log("Current game state when Starts: " + gameState);
		GameSetup();

	}
	
	void Update(){
		
		if(doingSetup){
			return; //we don't want to do anything, if the game is doing setup
		}
		
		// Refills the pool once every course has been used, so GameSetup always has at least one
		// prefab to pick from (provided courses itself is not empty).
		if(availableCourses.Count == 0){
			availableCourses = courses.GetRange(0,courses.Count);
		}

		if(gameState == GameState.Tutorial)
		{
			// The tutorial spawns a ball from the spawn point whenever none is left.
			CourseHelper course = instance.currentCourse.GetComponent(typeof(CourseHelper)) as CourseHelper; //keeps getting the attached script from the gameobject current course (NOT the attached script from the prefab) and puts it in a CourseHelper catergory object
			if(BallController.instance == null){
				Instantiate(CameraManager.instance.ball, course.GetSpawnPoint(), Quaternion.AngleAxis(45,Vector3.forward));
			}

			// The hand animation starts only on the frame the tutorial timer is exactly 0. After
			// that frame it is set to false.
			if(tutorialTimer == 0){
				GameObject.Find("Tutorial Hand").GetComponent<Animator>().SetBool("Start",true);
			}else{
				GameObject.Find("Tutorial Hand").GetComponent<Animator>().SetBool("Start",false);
			}

			tutorialTimer += Time.deltaTime;
			// After 2 seconds, and once the strength has reached 8, the shot is fired
			// automatically once. ballHitted keeps the force from being added again on later
			// frames.
			if(tutorialTimer>2 && BallController.instance.currentStrength == 8){
				if(BallController.instance.ballHitted){
					return;
				}

				BallController.instance.indicator.SetActive(false);
				SoundManager.instance.PlaySingle(SoundManager.instance.ballHitSound);
				BallController.instance.gameObject.GetComponent<Rigidbody2D>().AddForce(BallController.instance.velocity * GameManager.instance.modifiedForce, ForceMode2D.Impulse); //add a force to the ball
				BallController.instance.ballHitted = true;
			}
			// At an angle of 50 the direction is fixed and the aim animation starts, but only
			// once. firstTap guards this.
			if(BallController.instance.currentAngle == 50){

				if(BallController.instance.firstTap){
					return;
				}
				BallController.instance.direction = new Vector3(Mathf.Cos(Mathf.Deg2Rad*BallController.instance.currentAngle),Mathf.Sin(Mathf.Deg2Rad*BallController.instance.currentAngle), -1); //CurrentAngle is just a variable that changes the angle of the trajectory
				BallController.instance.anim.SetBool("Start", true);
				BallController.instance.firstTap = true;
			}
		}

		else if(gameState == GameState.Gameplay)
		{
			CanvasManager.instance.gameplayCanvas.SetActive(true);
			if (!instance.isGameOver && BallController.instance.isReady) { //while the game is not over, and if the ball is ready

				// When time runs out while the ball is ready, isGameOver is set at once so this
				// branch runs only once. GameOver is then called after 1.25 seconds, which gives
				// the "Time is Up!" announcement time to show. The announcement itself is hidden
				// after 2 seconds.
				if (timer <= 0) //if the timer reaches zero, but the ball has not stopped on a green section yet. DO game over sequence.
				{
					SoundManager.instance.StopMusic();
					instance.isGameOver = true; //Mark the game as over
					GameObject explotion = Instantiate(instance.poof, ball.transform.position, ball.transform.rotation); //Make a explotion gameobject from the perfab poof at the ball's position and rotation
					if(ThemeManager.instance.selectedTheme == GameTheme.Urban || ThemeManager.instance.selectedTheme == GameTheme.Mars)
					{
						instance.announcement4.GetComponent<Text>().color = Color.white;
					}
					else
					{
						instance.announcement4.GetComponent<Text>().color = Color.black;
					}
					instance.announcement4.SetActive(true);
					instance.announcement4.GetComponent<Animator>().SetBool("playAnimation",true);
					Invoke("HideAnnouncement4",2);
					SoundManager.instance.PlaySingle(SoundManager.instance.timeIsUpSound);
					Destroy(ball);

					Invoke("GameOver",1.25f); //this runs the game over function after a delay, which enables the annoucement to play for a little while.
						
					Destroy(explotion,0.5f);
				} else {//else, reduce the timer
					timer -= Time.deltaTime;
					// In the last 2 seconds the screen shakes every frame. The ticking sound
					// starts only once per course, because startSound is reset in GameSetup and
					// Revive.
					if(timer <= 2 && BallController.instance.isReady){
						CanvasManager.instance.Shake();
						if(startSound){
							SoundManager.instance.PlayMusic(SoundManager.instance.timeTickingSound);
							startSound = false;
						}
					}

					sliderComponent.value = timer; //while the timer is still not 0, the value of the slider component in Gameplay canvas, is updated
				}
			}
		}
		else if(gameState == GameState.Revive)
		{
			countDown -= Time.deltaTime;
			GameObject.Find("Counter").GetComponent<Text>().text = "" + (int)countDown;
			// The cast truncates the countdown, so it ends as soon as the value drops below 1, not
			// at 0. For example, 0.9 casts to 0 and triggers the end.
			if((int)countDown == 0)
			{
				CanvasManager.instance.reviveCanvas.SetActive(false);
				CanvasManager.instance.gameOverCanvas.SetActive(true);
				SetGameState(GameState.GameOver);
			}
		}
	}
	void HideAnnouncement4()
	{
		announcement4.SetActive(false);
	}
	void FixedUpdate(){
		// Wind particles spawn only while a course is running, the wind is nonzero and a ball
		// exists. One particle is created on every fifth physics step, since the counter must pass
		// 3 and the reset to 0 is followed by an increment.
		if(doingSetup == false && wind != 0 && BallController.instance != null){ //BallController.instance is null during gameplay only when the ball has been destroyed.
			if(windParticleCounter > 3){
				GameObject particle = Instantiate(windParticle, new Vector3( Random.Range( Camera.main.transform.position.x - 8f,Camera.main.transform.position.x + 8f),  Random.Range( -4f + Camera.main.transform.position.y , 5f + Camera.main.transform.position.y), -9.7f), new Quaternion(0f,0f,0f,0f));
				particle.GetComponent<TrailRenderer>().sortingOrder = -1;
				particle.GetComponent<TrailRenderer>().sortingLayerName = "Default";
				windParticleCounter = 0;
			}
			windParticleCounter ++;
		}
	}

	public void GameSetup()
	{
		// After a game over, setup is skipped and the gathered coins are thrown away. isGameOver
		// has to be cleared before calling this to start another round.
		if(isGameOver)
		{
			gatheredCoins = 0;
			return;
		}

		Debug.Log("GameSetup()");
		// score is one-based: the first course set up counts as 1. It is capped at 999.
		instance.score++; //increment score (a new course has been set up, so the ball must be inside the start section of the new course)
		if(instance.score > 999)
		{
			instance.score = 999;
		}
		if(instance.score > SaveController.instance.highscore){
			SaveController.instance.highscore = instance.score; //set highscore
			SaveController.instance.SaveData();
		}
		// totalCoins is cleared first and then, further down, set to the coins banked in this
		// setup. That value is what GameOver reports to analytics.
		totalCoins = 0;
		// Update and FixedUpdate both return early while doingSetup is true, so nothing reads the
		// half-built course. It is set back to false only near the end of this method.
		doingSetup = true; //block updates while updating
		foreach (GameObject trajectory in GameObject.FindGameObjectsWithTag("Trajectory")) { //Destory the trajectories that could be leftover from last course.
			Destroy(trajectory);
		}
		foreach(GameObject ball in GameObject.FindGameObjectsWithTag("Ball")){
			Destroy(ball);
		}
		Destroy(GameObject.FindWithTag("StarEmitter"));
		Destroy(GameObject.FindWithTag("Coin"));
		Destroy(GameObject.FindWithTag("Ball"));
		CameraManager.instance.spawned = false;
		// Must be drawn after Update has refilled the list. With an empty list, Random.Range(0,0)
		// returns 0 and indexing availableCourses would throw.
		random = Random.Range (0,availableCourses.Count); //get random index from the list of available courses
		if (counter == 0 && SaveController.instance.highscore >= 3) //if this is the very first course and the tutorial has been passed, spawn a random course and remove it from the list, so it won't be available the next round.
		{	
			tutorialButton2.SetActive(false);
			// Courses are laid out 18 units apart on x. Course n spawns at x = 18*n, which is also
			// where the camera and the free gift screen are placed.
			currentCourse = Instantiate (availableCourses[random] , new Vector3(18*counter,0f,0f), new Quaternion(0f,0f,0f,0f));
			// Removing the chosen prefab keeps it from repeating until Update refills
			// availableCourses, which happens once the list is empty.
			availableCourses.RemoveAt(random);
		}
		else if (counter == 0 && SaveController.instance.highscore < 3)
		{
			currentCourse = Instantiate(firstCourse, Vector3.zero, new Quaternion(0f,0f,0f,0f)); //we spawn a someone special for the very first course

			
			instance.restartButton.SetActive(false);
			CanvasManager.instance.windGameObject.SetActive(false);
			tutorialButton2.SetActive(true);
		}
		else //if not the first course, do the same, but spawn a randomly set index at x axis + 18
		{
			tutorialButton2.SetActive(false);
			currentCourse = Instantiate (availableCourses[random] , new Vector3(18*counter,0f,0f), new Quaternion(0f,0f,0f,0f));
			availableCourses.RemoveAt(random);
		}
		Debug.Log("Spawned: "+ instance.currentCourse.name + " (" + SaveController.instance.selectedTheme + " Theme)");

		CourseHelper course = instance.currentCourse.GetComponent(typeof(CourseHelper)) as CourseHelper; //keeps getting the attached script from the gameobject current course (NOT the attached script from the prefab) and puts it in a CourseHelper catergory object

		leftJoint = course.GetLeftJoint();

		if(counter > 0)
		{
			// Raises or lowers the new course so its left joint lines up with the right joint of
			// the previous course. rightJoint still holds the previous course's value here,
			// because it is only overwritten further down. Moving that assignment above this line
			// would compare the new course with itself.
			currentCourse.transform.position = new Vector3(currentCourse.transform.position.x, currentCourse.transform.position.y + (rightJoint.y - leftJoint.y) , currentCourse.transform.position.z); //have a look at the course prefab, and you should see what the joint does.
			CameraManager.instance.nextCourse = new Vector3( 18* instance.counter, currentCourse.transform.position.y , -10f); //make the next course position for the CameraManager follow the same y axis as the new spanwed course
		}

		course.GetTerrainLayer2().GetComponent<Renderer>().sortingOrder = 13;
		course.GetTerrainLayer2().GetComponent<Renderer>().sortingLayerName = "Foreground";

		// Must stay after the y shift above, so the next course lines up with where this course's
		// right joint ended up.
		rightJoint = course.GetRightJoint();

		if(counter == 0){
			wind = 0; //there should be no wind on the first course
			modifiedForce = 1;
		}else{
			// Wind becomes a whole number from -3 to 3. For example, Random.Range gives 0.27,
			// times 10 is 2.7, and the int cast truncates it to 2. Values between -0.1 and 0.1
			// truncate to 0, so a course can still end up with no wind.
			wind = Random.Range(-0.3f,0.3f);
			wind *= 10;
			wind = (int) wind;
			modifiedForce = 1;
		}

		timerMax = 6f;
		if(SaveController.instance.selectedTheme == GameTheme.Mars){
			wind = 0;
			modifiedForce = .75f;
			timerMax += 2;
		}
		if(SaveController.instance.selectedTheme == GameTheme.Jelly){
			timerMax += 1;
		}

		sliderComponent.maxValue = timerMax;
		timer = timerMax;  //sets the starting position of the timer, for the next course
		CanvasManager.instance.gameplayCanvas.SetActive(false); //Sct the game play ui, game over panel up
		CanvasManager.instance.gameOverPanel.SetActive(false); //Sct the game play ui, game over panel up
		CanvasManager.instance.reviveCanvas.SetActive(false);
		CanvasManager.instance.gameOverCanvas.GetComponent<RectTransform>().anchoredPosition = new Vector2(0f,480f);// hide the game over panel, since we are not coming from a game over at this point
		CanvasManager.instance.gameOverCanvas.GetComponent<Rigidbody2D>().gravityScale = 1200f;
		CanvasManager.instance.gameOverCanvas.SetActive(false);//hide the game over panel, since we are not coming from a game over at this point
		CanvasManager.instance.gameOverHitted = false;
		instance.isGameOver = false; //Mark the game as not over
		instance.doingSetup = false; //unblock game
		
		// The state change here runs the UI switching in HandleOnStateChange. Coming from GameOver
		// this also counts a new game in totalGames.
		if(gameState == GameState.StartScreen){
			CanvasManager.instance.startScreenCanvas.SetActive(true); //show the start screen canvas panel
			SetGameState(GameState.StartScreen);
			
			if(!SaveController.instance.soundEnabled){
				CanvasManager.instance.soundButtonStartScreen.GetComponent<Image>().sprite = CanvasManager.instance.soundDisabledSprite;
				CanvasManager.instance.soundButton.GetComponent<Image>().sprite = CanvasManager.instance.soundDisabledSprite;

				SoundManager.instance.efxSource1.volume = 0f;
				SoundManager.instance.efxSource2.volume = 0f;
				SoundManager.instance.musicSource.volume = 0f;
			}else{
				CanvasManager.instance.soundButtonStartScreen.GetComponent<Image>().sprite = CanvasManager.instance.soundEnabledSprite;
				CanvasManager.instance.soundButton.GetComponent<Image>().sprite = CanvasManager.instance.soundEnabledSprite;

				SoundManager.instance.efxSource1.volume = .4f;
				SoundManager.instance.efxSource2.volume = .4f;
				SoundManager.instance.musicSource.volume = .1f;
			}
		}else if(gameState == GameState.GameOver){
			CanvasManager.instance.gameplayCanvas.SetActive(true); //Sct the game play ui, game over panel up
			SetGameState(GameState.Gameplay);
		}
		
		startSound = true;

		// Coins gathered on the course just finished are banked only when the round was not reset.
		// Either way gatheredCoins goes back to 0 and resetUsed is cleared for the next round.
		if(!resetUsed){
			instance.totalCoins += gatheredCoins;
			SaveController.instance.totalCoins += gatheredCoins;
			SaveController.instance.SaveData();
			gatheredCoins = 0;
		}else{
			Debug.Log("restart used so not saving coins!");
			gatheredCoins = 0;
		}
		
		resetUsed = false;

	}
	
	/// <summary>
	/// Replays the current course without picking a new one. Trigger colliders are made solid
	/// again, the course is reinitialised and the timer is refilled. Score, wind and coins are left
	/// as they are.
	/// </summary>
	public void Revive()
	{
		Debug.Log("Revive()");
		doingSetup = true; //block updates while updating
		foreach (GameObject trajectory in GameObject.FindGameObjectsWithTag("Trajectory")) { //Destory the trajectories that could be leftover from last course.
			Destroy(trajectory);
		}
		EdgeCollider2D[] meshes = FindObjectsOfType<EdgeCollider2D>();
		foreach (var m in meshes)
		{
			m.isTrigger = false;
		}

		CameraManager.instance.spawned = false;
		CourseHelper course = instance.currentCourse.GetComponent(typeof(CourseHelper)) as CourseHelper; //keeps getting the attached script from the gameobject current course (NOT the attached script from the prefab) and puts it in a CourseHelper catergory object
		course.Initialize();
		
		sliderComponent.maxValue = timerMax;
		timer = timerMax;
		CanvasManager.instance.gameplayCanvas.SetActive(false); //Sct the game play ui, game over panel up
		CanvasManager.instance.gameOverPanel.SetActive(false); //Sct the game play ui, game over panel up
		CanvasManager.instance.reviveCanvas.SetActive(false);
		CanvasManager.instance.gameOverCanvas.GetComponent<RectTransform>().anchoredPosition = new Vector2(0f,480f);
		CanvasManager.instance.gameOverCanvas.SetActive(false);
		CanvasManager.instance.gameOverHitted = false;

		if(gameState == GameState.GameOver){
			CanvasManager.instance.gameplayCanvas.SetActive(true); //Sct the game play ui, game over panel up
			SetGameState(GameState.Gameplay);
		}
		
		startSound = true;
		

		instance.isGameOver = false; //Mark the game as not over
		instance.doingSetup = false; //unblock game

	}

	public void GameOver()
	{
		

		AdController.instance.increaseGameCounters();

		bool buttonHasBeenSet = false;

		CanvasManager.instance.videoAdButton.SetActive(false);
		CanvasManager.instance.freeGiftButton.SetActive(false);


		var analyticsDict = new Dictionary<string, object>();
		analyticsDict.Add(pointsParameter, score);
		analyticsDict.Add(coinsParameter, totalCoins);
		
		Analytics.CustomEvent(analyticsEvent, analyticsDict);

		// The banner is first shown after more than one game has been played, and then only once,
		// because bannerDisplayed stays set.
		if(!AdController.instance.bannerDisplayed && SaveController.instance.totalGames > 1){
			AdController.instance.showBanner();
			AdController.instance.bannerDisplayed = true;
		}

		// Only one offer is made per game over, in this order: review, rewarded video,
		// interstitial, free gift. The video button is shown only when an incentivized ad is
		// loaded. The video counter is reset even when no ad is loaded.
		if(!buttonHasBeenSet && SaveController.instance.totalGames > 0)
		{
			if(ReviewController.instance.checkReviewCondition()){
				buttonHasBeenSet = true;
			}else if(AdController.instance.shouldDisplayVideoButton()){
				if(AdController.instance.shouldDisplayVideoButton())
				{
					Debug.Log("HZVideoAd.isAvailable() = " + Heyzap.HZVideoAd.isAvailable());
					
					if(Heyzap.HZIncentivizedAd.isAvailable()){
						CanvasManager.instance.videoAdButton.SetActive(true);
						CanvasManager.instance.videoAdButton.GetComponent<Animator>().SetBool("Play",true);
						buttonHasBeenSet = true;
					}

					AdController.instance.resetVideoCounter();
				}
			}else if(AdController.instance.shouldDisplayInterstitial())
			{
				AdController.instance.showDelayedInterstitial(0f);
				buttonHasBeenSet = true;
			}else if(AdController.instance.shouldDisplayFreeGiftButton())
			{
				CanvasManager.instance.freeGiftButton.SetActive(true);
				AdController.instance.resetGiftCounter();

				buttonHasBeenSet = true;
			}else{
				CanvasManager.instance.videoAdButton.SetActive(false);
				CanvasManager.instance.freeGiftButton.SetActive(false);
				buttonHasBeenSet = true;
			}
		}

		// The state is set before isGameOver. HandleOnStateChange runs RefreshGameOverScreen, which
		// reads whether the video or gift button is active, so those buttons must already be
		// decided above.
		SetGameState(GameState.GameOver);
		instance.isGameOver = true;
		CanvasManager.instance.gameplayCanvas.SetActive(false); //Sct the game play ui, game over panel up
		CanvasManager.instance.gameOverPanel.SetActive(true); //Sct the game play ui, game over panel up
		CanvasManager.instance.gameOverCanvas.SetActive(true);//Sct the game play ui, game over panel up
		CanvasManager.instance.shakeIntensity = 0;
		AdController.instance.delayedInterstitialRequest(.75f);

		gatheredCoins = 0;
	}
}
