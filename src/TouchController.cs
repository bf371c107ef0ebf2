/*
 * Turns screen touches into game actions. Each frame it counts the active touches above the bottom
 * 50 pixels and acts only when that count changes, with the reaction chosen by GameManager's game
 * state. In gameplay a press locks the aim in BallController and starts its strength animation,
 * and the release applies BallController's velocity as an impulse. The start screen, free-gift
 * screen and rewarded-video screen advance on single taps, and the free gift uses Invoke and the
 * claim flag to separate opening from closing.
 */
using UnityEngine;

public class TouchController : MonoBehaviour
{

    private int currentTouch = 0, previousTouch = 0;
    private bool claim = false;

    void Awake()
    {
        // Kept across scene loads.
        DontDestroyOnLoad(gameObject);

        // Scales the object to the camera's full view: orthographic size 5 at 16:9 gives 17.8 by
        // 10, and the z scale is 0.
        float screenAspect = (float)Screen.width / Screen.height;
        float cameraHeight = Camera.main.orthographicSize * 2;
        float cameraWidth = cameraHeight * screenAspect;
        transform.localScale = new Vector3(cameraWidth, cameraHeight, 0);

    }


    void Update()
    {
        if (GameManager.instance.doingSetup)
        {
            return;
        }

        // Touches that ended or were cancelled this frame, and those within 50 pixels of the
        // bottom edge, are not counted.
        int i = 0;
        foreach (Touch touch in Input.touches)
        {
            if (touch.phase != TouchPhase.Ended && touch.phase != TouchPhase.Canceled && touch.position.y > 50f)
            {
                i++;
            }
        }

        currentTouch = i;

        //check touch
        if (GameManager.instance.gameState == GameState.Gameplay && previousTouch != currentTouch)
        {
            
            // These returns, like the one above, skip the update of previousTouch at the end, so
            // the same change is seen again on a later frame.
            if (!BallController.instance.isReady || GameManager.instance.isGameOver)
            {
                return;
            }

            if (!BallController.instance.ballHitted)
            {
                // Taps made while a UI element is selected are ignored.
                if (UnityEngine.EventSystems.EventSystem.current.currentSelectedGameObject == null)
                {
                    // One finger down locks the aim: the direction comes from the current angle,
                    // and the Start parameter begins the strength animation.
                    if (i == 1)
                    {
                        CanvasManager.instance.tutorialButton2.SetActive(false);
                        //SHOOT THE BALL UP&DOWN 
                        if (!BallController.instance.firstTap)
                        {
                            //Find the direction of the shot
                            BallController.instance.direction = new Vector3(Mathf.Cos(Mathf.Deg2Rad * BallController.instance.currentAngle), Mathf.Sin(Mathf.Deg2Rad * BallController.instance.currentAngle), -1f);
                            BallController.instance.anim.SetBool("Start", true);
                            BallController.instance.firstTap = true;
                            
                        }

                    }
                    else if (i == 0 && BallController.instance.firstTap)
                    {

                        // Lifting every finger after the aim is locked fires the shot. velocity,
                        // kept current by BallController.Update, is multiplied by modifiedForce
                        // and applied once as an impulse.
                        BallController.instance.indicator.SetActive(false);
                        CanvasManager.instance.windGameObject.SetActive(false);
                        BallController.instance.ballHitted = true;

                        CanvasManager.instance.windGameObject.SetActive(false);
                        GameManager.instance.restartButton.SetActive(true);

                        //play ball hit sound
                        SoundManager.instance.PlaySingle(SoundManager.instance.ballHitSound);

                        BallController.instance.gameObject.GetComponent<Rigidbody2D>().AddForce(BallController.instance.velocity * GameManager.instance.modifiedForce, ForceMode2D.Impulse);

                    }
                }
            }
            else
            {
                return;
            }
        }
        else if (GameManager.instance.gameState == GameState.StartScreen && GameManager.instance.startSound)
        {
            if (i == 1)
            {
                if (UnityEngine.EventSystems.EventSystem.current.currentSelectedGameObject == null)
                {
                    // A highscore below 2 sends the player to the tutorial instead of gameplay.
                    if (SaveController.instance.highscore < 2)
                    {
                        SoundManager.instance.StopMusic();
                        CanvasManager.instance.startScreenCanvas.SetActive(false);
                        CanvasManager.instance.tutorialCanvas.SetActive(true);
                        GameManager.instance.SetGameState(GameState.Tutorial);
                    }
                    else
                    {
                        CanvasManager.instance.startScreenCanvas.SetActive(false);
                        GameManager.instance.SetGameState(GameState.Gameplay);
                    }



                }
            }
        }
        //Free gift
        else if (GameManager.instance.gameState == GameState.FreeGift)
        {
            // The first tap opens the gift and grants the coins; taps while it opens do nothing.
            // claim becomes true only once ShowCurrency runs one second later, and the next tap
            // after that closes the screen.
            if (i == 1 && currentTouch!=previousTouch &&
                    !claim && !GameManager.instance.coinsGranted.activeSelf)
            {
                if (UnityEngine.EventSystems.EventSystem.current.currentSelectedGameObject == null)
                {
                    GameObject.Find("GiftBox").GetComponent<Animator>().SetBool("playAnimation", true);

                    // Integer Random.Range excludes the maximum: with 10 and 20 the reward is 10
                    // to 19.
                    int reward = Random.Range(AdController.instance.giftRewardMin, AdController.instance.giftRewardMax);
                    SaveController.instance.totalCoins += reward;

                    SaveController.instance.SaveData();
                    GameManager.instance.RefreshGameOverScreen();
                    GameManager.instance.coinsGranted.SetActive(true);
                    // The granted panel starts at zero scale, and ShowCurrency sets it to full
                    // size one second later.
                    GameManager.instance.coinsGranted.GetComponent<RectTransform>().localScale = new Vector3(0, 0, 1);
                    GameManager.instance.coinsGrantedCurrency.GetComponentInChildren<UnityEngine.UI.Text>().text = "" + reward;
                    Invoke("PlaySound", 0.7f);
                    Invoke("ShowCurrency", 1f);
                }
            }
            else if(i == 1 && currentTouch != previousTouch &&
                    claim)
            {
                SoundManager.instance.PlaySingle(SoundManager.instance.videoWatchedFully);

                GameManager.instance.coinsGranted.SetActive(false);
                GameManager.instance.SetGameState(GameState.GameOver);
                claim = false;
            }
        }
        //Rewarded video
        else if(GameManager.instance.gameState == GameState.CoinsGranted)
        {
            if (i == 1 && currentTouch != previousTouch)
            {
                if (UnityEngine.EventSystems.EventSystem.current.currentSelectedGameObject == null)
                {
                    // A tap on the rewarded-video screen grants videoReward, sets claimed and
                    // returns to the game-over state.
                    AdController.instance.giveCurrency(AdController.instance.videoReward, true);
                    
                    GameManager.instance.claimed = true;
                    GameManager.instance.SetGameState(GameState.GameOver);

                    GameManager.instance.RefreshGameOverScreen();
                    AdController.instance.internalCurrencyCounter = 1;
                }
            }
        }

        // Remembered so the next frame can detect a change in the count.
        previousTouch = currentTouch;
    }

    /// <summary>
    /// Called through Invoke by name 0.7 seconds after the gift opens.
    /// </summary>
    private void PlaySound()
    {
        SoundManager.instance.PlaySingle(SoundManager.instance.freeGiftSound);
    }

    private void ShowCurrency()
    {
        GameManager.instance.coinsGranted.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
        claim = true;
    }
}
