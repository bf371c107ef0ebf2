/*
 * Scrolls the main camera to the next course and spawns the ball once it gets there. During
 * Gameplay, Update smooth-damps the position toward nextCourse while scrollToNextCourse is set.
 * When the camera's x lands just below or on nextCourse.x, no ball exists and the game is not
 * over, it spawns a ball at the current course's spawn point and destroys the previous course. It
 * also clears scrollToNextCourse. Other code starts the next scroll by setting nextCourse and
 * scrollToNextCourse again.
 */
using UnityEngine;

public class CameraManager : MonoBehaviour
{
    [HideInInspector]
    public static CameraManager instance = null;
    [HideInInspector]
    public GameObject gameManager;

    [HideInInspector]
    public GameObject SoundManager;

    public Vector3 nextCourse;

    public GameObject ball;

    public float screenAspect;
    public float cameraHeight;
    public float cameraWidth;

    public bool spawned = false;
    public bool scrollToNextCourse = true;

    public float smoothTime;

    private Vector3 velocity = Vector3.zero;


    // Use this for initialization
    void Awake()
    {
        // Shared instance: the first CameraManager is kept and any later copy destroys its
        // GameObject.
        if (instance == null) { instance = this; }
        else if (instance != this) { Destroy(gameObject); }
        // Camera and target both start at the origin with z -10, so no scrolling happens until
        // nextCourse is moved.
        instance.nextCourse = new Vector3(0f, 0f, -10f);
        Camera.main.transform.position = new Vector3(0f, 0f, -10f);
    }

    // Update is called once per frame
    void Update()
    {
        if (GameManager.instance.gameState == GameState.Gameplay)
        {
            if (scrollToNextCourse)
            {
                transform.position = Vector3.SmoothDamp(transform.position, nextCourse, ref velocity, smoothTime);
            }

            // The spawn window is 0.01 wide: with nextCourse.x at 20, the ball spawns only while
            // 19.99 < x <= 20. If the camera's x goes past 20, this branch is not taken.
            if (transform.position.x > (nextCourse.x - 0.01f))
            {

                if (transform.position.x <= nextCourse.x)
                {

                    if (GameManager.instance.ball == null && !GameManager.instance.isGameOver)
                    {

                        SpawnBall();
                        if (GameManager.instance.score > 0)
                        {
                            CanvasManager.instance.windGameObject.SetActive(true);
                        }

                        spawned = true;

                        Destroy(GameManager.instance.previousCourse);
                        if (scrollToNextCourse)
                        {
                            scrollToNextCourse = false;
                        }
                    }

                }

            }
        }
    }
    void SpawnBall()
    {
        CourseHelper course = (CourseHelper)GameManager.instance.currentCourse.GetComponent(typeof(CourseHelper));
        // The ball is spawned rotated 45 degrees about the z axis, at the spawn point of the
        // course GameManager marks as current.
        GameManager.instance.ball = Instantiate(ball, course.GetSpawnPoint(), Quaternion.AngleAxis(45, Vector3.forward));
    }
}
