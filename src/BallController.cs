/*
 * Drives one golf ball through a single shot. Before the shot it sweeps the aim angle each physics
 * step until the first tap. While the finger is held it reads shot strength from the child
 * animator's progress, and it keeps a launch velocity up to date for TouchController to apply as
 * an impulse. After launch it drops trail markers and applies wind. The shot ends when the ball
 * leaves the camera's horizontal view, rests slowly on the ground for timeThreshold seconds, or
 * reaches the flag or hole. State is shared through the static instance and the GameManager,
 * SoundManager, CanvasManager and ThemeManager singletons, and several steps are scheduled with
 * Invoke by method name.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Random = UnityEngine.Random;

public class BallController : MonoBehaviour {

    /// <summary>
    /// Static reference read by TouchController. A destroyed Unity object compares equal to null,
    /// so the ball spawned for the next course takes this slot while later duplicates are
    /// destroyed.
    /// </summary>
    [HideInInspector]
    public static BallController instance = null;
    /// <summary>
    /// ballHitted is set by TouchController on release and gates the trail, wind, stop and
    /// off-screen checks. firstTap marks that the angle is locked and strength is being chosen.
    /// </summary>
    [HideInInspector]
    public bool ballHitted, firstTap;
    public bool ballStopped;
    [HideInInspector]
    public GameObject indicator;
    public GameObject trajectory;
    public GameObject particlePrefab;
    public Animator anim;

    /// <summary>
    /// Only maxAngle has a default; minAngle starts at 0 unless set in the Inspector, and the angle
    /// sweep turns around at these bounds.
    /// </summary>
    public float minAngle, maxAngle = 90f;
    public float minStrength = 1f;
    public float maxStrength = 10f;

    /// <summary>
    /// onGround follows collision enter and exit. hittedGround records ground contact after the
    /// shot, which rules out the chip-in reward. hittedFlag keeps the flag and hole handlers from
    /// finishing a course twice, and isReady gates FixedUpdate.
    /// </summary>
    public bool onGround, hittedGround, hittedFlag, isReady;

    public PhysicsMaterial2D zeroPhysicsMaterial;
    public PhysicsMaterial2D defaultBallMaterial;
    public PhysicsMaterial2D egyptBallMaterial;
    public PhysicsMaterial2D urbanBallMaterial;
    public PhysicsMaterial2D mexicoBallMaterial;
    public PhysicsMaterial2D antarcticaBallMaterial;
    public PhysicsMaterial2D marsBallMaterial;
    public PhysicsMaterial2D jellyBallMaterial;

    public ArrayList trajectoryPoints;
    [HideInInspector]
    public Vector3 direction;
    public Vector3 velocity;
    [HideInInspector]
    public float currentAngle;
    [HideInInspector]
    public float currentStrength;
    [HideInInspector]
    public float strength;

    private Rigidbody2D rb2D;
    private bool goUp = true;
    private int numOfTrajectoryPoints = 50;
    private List<GameObject> trajectoryMarkers = new List<GameObject>();
    /// <summary>
    /// Toggles so that a trail marker is placed at most every other physics step.
    /// </summary>
    private bool evenFrame = false;
    private GameObject flag;
    // Find skips inactive objects, so the cookie found by the first ball is kept for the next ones.
    private static GameObject lightCookie;

    public bool testCutoff = false;
    private bool triggerEntered = false;
    /// <summary>
    /// Zero means the slow-ball timer is not running; otherwise it holds the Time.time when the
    /// ball was first seen slow.
    /// </summary>
    public float timerStart = 0f;

    /// <summary>
    /// Horizontal velocity from the previous physics step, used to get the per-step change stored
    /// in velChange.
    /// </summary>
    private float prevVelocity;
    public float velocityThreshold = 1f;
    public float timeThreshold = 1f;
    public float velocityChangeThreshold = 0.003f;
    private float velChange ;

    /// <summary>
    /// Coins added when the ball reaches the flag without touching the ground after the shot.
    /// </summary>
    public int chipInReward = 5;

    private void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
        else if (instance != this)
        {
            Destroy(gameObject);
        }
        trajectoryPoints = new ArrayList();
        indicator = GameObject.FindWithTag("Indicator");
        // Aim starts at 45 degrees each time a ball is created.
        currentAngle = 45f;

        // Half the time, and always in the tutorial, the sweep starts downward.
        if (Random.value <= 0.5f || GameManager.instance.gameState == GameState.Tutorial)
        {
            goUp = false;
        }

        if (lightCookie == null)
        {
            lightCookie = GameObject.Find("LightCookie");
        }
        if (ThemeManager.instance.selectedTheme == GameTheme.Urban)
        {
            lightCookie.SetActive(true);
        }
        else
        {
            lightCookie.SetActive(false);
        }

        // Picks the bounce material for the theme; a theme not listed keeps the collider's
        // existing material.
        if (ThemeManager.instance.selectedTheme == GameTheme.Default)
        {
            gameObject.GetComponent<CircleCollider2D>().sharedMaterial = defaultBallMaterial;
        }
        else if(ThemeManager.instance.selectedTheme == GameTheme.Urban)
        {
            gameObject.GetComponent<CircleCollider2D>().sharedMaterial = urbanBallMaterial;
        }
        else if (ThemeManager.instance.selectedTheme == GameTheme.Egypt)
        {
            gameObject.GetComponent<CircleCollider2D>().sharedMaterial = egyptBallMaterial;
        }
        else if (ThemeManager.instance.selectedTheme == GameTheme.Mexico)
        {
            gameObject.GetComponent<CircleCollider2D>().sharedMaterial = mexicoBallMaterial;
        }
        else if (ThemeManager.instance.selectedTheme == GameTheme.Antarctica)
        {
            gameObject.GetComponent<CircleCollider2D>().sharedMaterial = antarcticaBallMaterial;
        }
        else if (ThemeManager.instance.selectedTheme == GameTheme.Jelly)
        {
            gameObject.GetComponent<CircleCollider2D>().sharedMaterial = jellyBallMaterial;
        }
        else if (ThemeManager.instance.selectedTheme == GameTheme.Mars)
        {
            gameObject.GetComponent<CircleCollider2D>().sharedMaterial = marsBallMaterial;
            // Mars also scales gravity on this body down to 0.3.
            gameObject.GetComponent<Rigidbody2D>().gravityScale = 0.3f;
        }

        // Disabling and re-enabling the collider makes the physics engine pick up the new shared
        // material.
        gameObject.GetComponent<CircleCollider2D>().enabled = false;
        gameObject.GetComponent<CircleCollider2D>().enabled = true;

        rb2D = GetComponent<Rigidbody2D>();
    }

    // Use this for initialization
    void Start ()
    {
        anim = gameObject.GetComponentInChildren<Animator>();
        // isReady lets FixedUpdate start aiming; it is cleared again when the flag is reached.
        isReady = true;
    }
    
    // Update is called once per frame
    void Update ()
    {
        // Recomputed every frame from the latest aim and strength so the value is current at
        // release. direction carries z = -1 from TouchController, so normalizing shrinks the x and
        // y part: at 45 degrees it becomes (0.5, 0.5, -0.71). Strength 46 then scales that by 46 *
        // 2.5 / 12, about 9.6. The z part is dropped when the impulse is applied as a Vector2.
        velocity = (direction.normalized * (strength * 2.5f)) / 12;
    }

    /// <summary>
    /// Sets ballStopped once the ball has been on the ground after the shot for longer than
    /// timeThreshold seconds, with a small per-step change and horizontal velocity under
    /// velocityThreshold. Example with the defaults: the first slow step at 3.00 s sets timerStart,
    /// and at 4.02 s the elapsed 1.02 exceeds 1.
    /// </summary>
    private void CheckSlowBall()
    {
        // The timer resets only when the ball is airborne or not yet hit; a fast step while on the
        // ground leaves it running.
        if (ballHitted && onGround)
        {
            if (velChange < velocityChangeThreshold)
            {
                if (rb2D.velocity.x < velocityThreshold)
                {
                    // Zero doubles as "not started", so the first slow step only records the time.
                    if (timerStart == 0)
                    {
                        timerStart = Time.time;
                    }
                    else
                    {
                        Debug.Log("Timer: " + (Time.time - timerStart));
                        if ((Time.time - timerStart) > timeThreshold)
                        {
                            ballStopped = true;
                        }

                    }
                }
            }
        }
        else
        {
            timerStart = 0;
        }
    }

    /// <summary>
    /// Runs the aim and strength sweep before the shot and all in-flight checks after it. Nothing
    /// happens during setup, after game over, or once isReady is false.
    /// </summary>
    private void FixedUpdate()
    {

        if (GameManager.instance.doingSetup || GameManager.instance.isGameOver || !isReady)
        {
            return;
        }

        // Higher drag on the ground slows rolling, while low drag in the air barely affects
        // flight.
        if (onGround)
        {
            gameObject.GetComponent<Rigidbody2D>().drag = 1;
        }
        else
        {
            gameObject.GetComponent<Rigidbody2D>().drag = 0.1f;
        }

        
        
        // In the air a marker is dropped every other step. On the ground one is dropped only when
        // the ball is more than 0.165 units from the last marker, and evenFrame stays false until
        // then, so the distance is checked each step.
        if (ballHitted && !evenFrame)
        {
            if (trajectoryMarkers.Count > 0)
            {
                if (onGround)
                {
                    if (Vector3.Distance(trajectoryMarkers[trajectoryMarkers.Count-1].transform.position, gameObject.transform.position) > 0.165f)
                    {
                        GameObject g = Instantiate(trajectory, transform.position, transform.rotation);
                        trajectoryMarkers.Add(g);
                        evenFrame = true;
                    }
                }
                else
                {
                    GameObject g = Instantiate(trajectory, transform.position, transform.rotation);
                    trajectoryMarkers.Add(g);
                    evenFrame = true;
                }
            }
            else
            {
                GameObject g = Instantiate(trajectory, transform.position, transform.rotation);
                trajectoryMarkers.Add(g);
                evenFrame = true;
            }
        }
        else
        {
            evenFrame = false;
        }

        // Wind is a constant horizontal force added every physics step while the ball is airborne
        // after the shot.
        if (GameManager.instance.windMode && ballHitted && !onGround)
        {
            gameObject.GetComponent<Rigidbody2D>().AddForce(new Vector2(GameManager.instance.wind, 0));
        }

        if (ballHitted) {
            // The change is taken before CheckSlowBall so that it compares this step against the
            // previous one.
            velChange = rb2D.velocity.x - prevVelocity;
            prevVelocity = rb2D.velocity.x;
            CheckSlowBall();

            // The flags are cleared before scheduling so the stop is handled only once. isGameOver
            // makes the early return above skip later steps until CallGameOver destroys the ball
            // two seconds later.
            if (ballStopped)
            {
                SoundManager.instance.StopMusic();
                CanvasManager.instance.shakeIntensity = 0;
                if (GameManager.instance.counter > 0)
                {
                    GameObject.Find("Watch").GetComponent<RectTransform>().anchoredPosition = new Vector2(0, -30);
                }
                SoundManager.instance.PlaySingle(SoundManager.instance.timeIsUpSound);
                ballHitted = false;
                timerStart = 0;
                ballStopped = false;
                GameManager.instance.isGameOver = true;
                Invoke("CallGameOver", 2f);
            }

            // The ball is out when its x is more than half the camera width from the camera's x,
            // on either side; the vertical position is not checked.
            if (gameObject.transform.position.x < Camera.main.transform.position.x - GetCameraWidth() || gameObject.transform.position.x > Camera.main.transform.position.x + GetCameraWidth())
            {
                GameManager.instance.restartButton.SetActive(false);
                SoundManager.instance.StopMusic();
                CanvasManager.instance.shakeIntensity = 0;
                if (GameManager.instance.counter > 0)
                {
                    GameObject.Find("Watch").GetComponent<RectTransform>().anchoredPosition = new Vector2(0, -30);
                }

                // Urban and Mars use white announcement text and other themes use black. In the
                // tutorial on these two themes, LoadNextCourse runs at once instead of ending the
                // game.
                if (ThemeManager.instance.selectedTheme == GameTheme.Urban || ThemeManager.instance.selectedTheme == GameTheme.Mars)
                {
                    if (GameManager.instance.gameState == GameState.Tutorial)
                    {
                        LoadNextCourse();
                        return;
                    }
                    GameManager.instance.announcement1.GetComponent<Text>().color = Color.white;
                }
                else
                {
                    GameManager.instance.announcement1.GetComponent<Text>().color = Color.black;
                }

                GameManager.instance.announcement1.SetActive(true);
                GameManager.instance.announcement1.GetComponent<Animator>().SetBool("playAnimation", true);
                SoundManager.instance.PlaySingle(SoundManager.instance.timeIsUpSound);
                // Clearing ballHitted keeps this block from running again; the announcement hides
                // and game over follows after 1.25 seconds.
                ballHitted = false;

                GameManager.instance.isGameOver = true;
                Invoke("HideAnnouncement1", 1.25f);
                Invoke("CallGameOver", 1.25f);
            }
        }

        // The aim sweep and strength reading run only in tap-to-shoot mode before the shot.
        if (!GameManager.instance.slingshot && !ballHitted && isReady)
        {
            //Shoot the ball up and down
            if (!firstTap)
            {
                //Find the angle
                if (goUp)
                {
                    // The angle moves 2 degrees per physics step and turns around after passing a
                    // bound, and the clamp keeps it within 0 to 90. Example: at 90 going up it
                    // becomes 92, the direction flips, and the clamp sets it back to 90.
                    currentAngle += 2f;
                    if (currentAngle > maxAngle)
                    {
                        goUp = false;
                    }
                }
                else
                {
                    currentAngle -= 2f;
                    if (currentAngle < minAngle)
                    {
                        goUp = true;
                    }
                }

                currentAngle = Mathf.Clamp(currentAngle, 0f, 90f);
                gameObject.transform.localRotation = Quaternion.Euler(new Vector3(0f, 0f, currentAngle));
            }
            //Shoot the ball back and forth
            else
            {
                //Find the strength
                if (anim.GetCurrentAnimatorStateInfo(0).IsName("NewDecreaseAnim"))
                {
                    // Strength is read from the animator's normalized time in steps of a tenth,
                    // plus one. Falling at 0.25 gives (1 - 0.25) * 10 = 7.5, truncated to 7, so 8.
                    // Rising at 0.25 gives 2 + 1 = 3. Any other state leaves currentStrength
                    // unchanged.
                    currentStrength = (int)((1-anim.GetCurrentAnimatorStateInfo(0).normalizedTime) * 10) + 1;
                }
                else if(anim.GetCurrentAnimatorStateInfo(0).IsName("NewIncreaseAnim"))
                {
                    currentStrength = (int)(anim.GetCurrentAnimatorStateInfo(0).normalizedTime * 10) + 1;
                }

                // currentStrength multiplies the whole range: with the defaults 1 and 10, step 1
                // gives 10 and step 8 gives 73.
                strength = minStrength + (maxStrength - minStrength) * currentStrength;
            }
        }
    }

    /// <summary>
    /// The Hide helpers are called through Invoke by name, so renaming them breaks the delayed call
    /// without a compile error.
    /// </summary>
    void HideAnnouncement1()
    {
        GameManager.instance.announcement1.SetActive(false);
    }

    void HideAnnouncement2()
    {
        GameManager.instance.announcement2.SetActive(false);
    }

    void HideAnnouncement3()
    {
        GameManager.instance.announcement3.SetActive(false);
    }

    void HideAnnouncement4()
    {
        GameManager.instance.announcement4.SetActive(false);
    }

    /// <summary>
    /// Runs after the delay. It hides the restart and wind UI, lets GameManager show game over,
    /// then removes this ball.
    /// </summary>
    private void CallGameOver()
    {
        GameManager.instance.restartButton.SetActive(false);
        CanvasManager.instance.windGameObject.SetActive(false);
        GameManager.instance.GameOver();
        Destroy(gameObject);
    }

    /// <summary>
    /// Entering the hole trigger removes bounce and turns each active edge collider into a trigger,
    /// so the walls stop blocking the ball.
    /// </summary>
    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.CompareTag("Hole1"))
        {
            gameObject.GetComponent<Collider2D>().sharedMaterial = zeroPhysicsMaterial;
            gameObject.GetComponent<Collider2D>().enabled = false;
            gameObject.GetComponent<Collider2D>().enabled = true;


            foreach (EdgeCollider2D wall in FindObjectsOfType<EdgeCollider2D>())
            {
                wall.isTrigger = true;
            }
        }
    }
    /// <summary>
    /// Leaving the hole trigger, unless the flag was already reached, restores the walls and
    /// finishes the course like a flag hit. hittedFlag prevents a second finish from either path.
    /// </summary>
    void OnTriggerExit2D(Collider2D other)
    {
        triggerEntered = false;
        if (other.gameObject.CompareTag("Hole1") && !hittedFlag)
        {
            foreach (EdgeCollider2D wall in FindObjectsOfType<EdgeCollider2D>())
            {
                wall.isTrigger = false;
            }

            GameManager.instance.restartButton.SetActive(false);
            hittedFlag = true;


            // The body is made kinematic and stopped before the finish handling, which sets it
            // back to dynamic at its end.
            gameObject.GetComponent<Rigidbody2D>().isKinematic = true;
            gameObject.GetComponent<Rigidbody2D>().velocity = Vector3.zero;

            StartCoroutine("HandleCollisionWithFlag", other);
        }
    }

    private void OnCollisionEnter2D(Collision2D coll)
    {
        

        // Any collision other than the flag counts as ground: it sets onGround and, after the
        // shot, hittedGround.
        if (coll.gameObject.CompareTag("Flag"))
        {
            SoundManager.instance.PlaySingle(SoundManager.instance.flagHitSound);

            GameManager.instance.restartButton.SetActive(false);
            hittedFlag = true;


            gameObject.GetComponent<Rigidbody2D>().isKinematic = true;
            gameObject.GetComponent<Rigidbody2D>().velocity = Vector3.zero;

            StartCoroutine("HandleCollisionWithFlag", coll.collider);
        }
        else
        {

            

            // The bump sound plays only on landing from the air after the shot, outside the
            // tutorial. Default and Mars fall back to the default bump.
            if (ballHitted && !onGround && !hittedFlag && GameManager.instance.gameState != GameState.Tutorial)
            {
                int num = Random.Range(0, 2);
                AudioClip bumpSound = SoundManager.instance.ballDefaultBumpSound;

                if (ThemeManager.instance.selectedTheme == GameTheme.Egypt || ThemeManager.instance.selectedTheme == GameTheme.Mexico)
                {
                    bumpSound = SoundManager.instance.ballSandBumpSound;
                }
                else if (ThemeManager.instance.selectedTheme == GameTheme.Antarctica || ThemeManager.instance.selectedTheme == GameTheme.Urban)
                {
                    bumpSound = SoundManager.instance.ballHardBumpSound;
                }
                else if (ThemeManager.instance.selectedTheme == GameTheme.Jelly)
                {
                    bumpSound = SoundManager.instance.ballSpringBumpSound;
                }

                SoundManager.instance.PlaySingle(bumpSound);
            }

            onGround = true;

            if (ballHitted)
            {
                hittedGround = true;
            }
        }
    }

    /// <summary>
    /// Finishes a course reached by flag or hole. It stops music and shake, disables aiming, clears
    /// bounce, and turns the flag box and walls into triggers. Outside the tutorial it counts the
    /// course and shows the chip-in reward (no ground touch since the shot) or the normal
    /// announcement. The next course loads after two seconds.
    /// </summary>
    private void HandleCollisionWithFlag(Collider2D coll)
    {
        SoundManager.instance.StopMusic();

        if (ThemeManager.instance.selectedTheme == GameTheme.Urban)
        {
            // On Urban the flag object's first child is hidden and its second is shown.
            coll.gameObject.transform.GetChild(0).gameObject.SetActive(false);
            coll.gameObject.transform.GetChild(1).gameObject.SetActive(true);
        }

        CanvasManager.instance.shakeIntensity = 0;
        if (GameManager.instance.counter > 0)
        {
            GameObject.Find("Watch").GetComponent<RectTransform>().anchoredPosition = new Vector2(0, -30);
        }

        // Clearing isReady makes FixedUpdate return early, so no markers, stop checks or
        // off-screen checks run while the course ends.
        isReady = false;

        gameObject.GetComponent<Collider2D>().sharedMaterial = zeroPhysicsMaterial;
        gameObject.GetComponent<Collider2D>().enabled = false;
        gameObject.GetComponent<Collider2D>().enabled = true;

        


        // The flag's box collider and the walls become triggers so they no longer block the ball.
        coll.gameObject.GetComponent<BoxCollider2D>().isTrigger = true;
        foreach (EdgeCollider2D wall in FindObjectsOfType<EdgeCollider2D>())
        {
            wall.isTrigger = true;
        }

        if (GameManager.instance.gameState != GameState.Tutorial)
        {
            // previousCourse is recorded and counter increased only outside the tutorial.
            GameManager.instance.previousCourse = GameManager.instance.currentCourse;
            GameManager.instance.counter++;
        }

        if (GameManager.instance.gameState != GameState.Tutorial)
        {
            if (!hittedGround)
            {
                ShowPoints(coll.gameObject, chipInReward);
                if (ThemeManager.instance.selectedTheme == GameTheme.Urban || ThemeManager.instance.selectedTheme == GameTheme.Mars)
                {
                    GameManager.instance.announcement2.GetComponent<Text>().color = Color.white;
                }
                else
                {
                    GameManager.instance.announcement2.GetComponent<Text>().color = Color.black;
                }
                GameManager.instance.announcement2.SetActive(true);
                GameManager.instance.announcement2.GetComponent<Animator>().SetBool("playAnimation", true);
                Invoke("HideAnnouncement2", 2f);
            }
            else
            {
                if (ThemeManager.instance.selectedTheme == GameTheme.Urban || ThemeManager.instance.selectedTheme == GameTheme.Mars)
                {
                    GameManager.instance.announcement3.GetComponent<Text>().color = Color.white;
                }
                else
                {
                    GameManager.instance.announcement3.GetComponent<Text>().color = Color.black;
                }
                GameManager.instance.announcement3.SetActive(true);
                GameManager.instance.announcement3.GetComponent<Animator>().SetBool("playAnimation", true);

                Invoke("HideAnnouncement3", 2f);
            }

            Invoke("PlayCourseCompleteSound", 0.4f);
        }

        // Scheduled in every game state, including the tutorial.
        Invoke("LoadNextCourse", 2f);

        gameObject.GetComponent<Rigidbody2D>().isKinematic = false;

    }

    /// <summary>
    /// Shows "+value" above the flag, fades it out, and banks the coins.
    /// </summary>
    private void ShowPoints(GameObject flag, int value)
    {

        SoundManager.instance.StopMusic();

        GameObject pointsCanvas = CanvasManager.instance.pointsCanvas;
        pointsCanvas.transform.position = flag.transform.position + new Vector3(0, 1.25f, 0);

        pointsCanvas.SetActive(true);
        // Alpha is reset to full because the fade from the previous use leaves the canvas at 0.01.
        foreach (CanvasRenderer cr in pointsCanvas.GetComponentsInChildren<CanvasRenderer>())
        {
            cr.SetAlpha(1f);
        }
        pointsCanvas.GetComponentInChildren<Text>().text = "+" + value;
        // The text and image fade to 0.01 over 1.5 seconds; passing false makes the fade follow
        // Time.timeScale.
        pointsCanvas.GetComponentInChildren<Text>().CrossFadeAlpha(0.01f, 1.5f, false);
        pointsCanvas.GetComponentInChildren<Image>().CrossFadeAlpha(0.01f, 1.5f, false);

        // gatheredCoins is increased and saved immediately.
        GameManager.instance.gatheredCoins += value;
        SaveController.instance.SaveData();

    }

    private void PlayCourseCompleteSound()
    {
        // Integer Random.Range excludes the upper bound, so num is 0 or 1 and each sound has an
        // equal chance.
        int num = Random.Range(0, 2);
        if (num == 0)
        {
            SoundManager.instance.PlaySingle(SoundManager.instance.courseCompleteSound1);
        }
        else
        {
            SoundManager.instance.PlaySingle(SoundManager.instance.courseCompleteSound2);
        }

    }

    /// <summary>
    /// Any contact ending clears onGround, even if another contact remains.
    /// </summary>
    private void OnCollisionExit2D(Collision2D coll)
    {
        onGround = false;
    }

    public void LoadNextCourse()
    {
        GameObject go = Instantiate(GameManager.instance.poof, gameObject.transform.position, gameObject.transform.rotation);
        // The ball is destroyed before the setup below, and a fresh ball is spawned on the course
        // it readies, while the poof effect is removed after half a second.
        Destroy(gameObject);

        if (GameManager.instance.gameState == GameState.Tutorial)
        {
            GameManager.instance.Revive();
        }
        else
        {
            CameraManager.instance.spawned = false;
            // Outside the tutorial the timer and slider are refilled to timerMax before GameSetup
            // builds the next course, and the camera then scrolls to it.
            GameManager.instance.sliderComponent.value = GameManager.instance.timerMax;
            GameManager.instance.timer = GameManager.instance.timerMax;

            GameManager.instance.GameSetup();

            CameraManager.instance.scrollToNextCourse = true;
        }

        Destroy(go, 0.5f);
        // tutorialTimer is reset in both branches.
        GameManager.instance.tutorialTimer = 0;
        
    }

    private float GetCameraWidth()
    {
        // Orthographic height times the aspect ratio (width/height) gives the full width, and the
        // method returns half of it. Example: size 5 at 16:9 gives 10 * 1.78 / 2, about 8.9.
        float screenAspect = (float)Screen.width / Screen.height;
        float cameraHeight = Camera.main.orthographicSize * 2;

        return cameraHeight * screenAspect / 2;
    }
}
