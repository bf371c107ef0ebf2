/*
 * Swaps the look of the current course between seven themes and saves the choice. SetGameTheme
 * stores the requested theme in selectedTheme and raises OnStateChange. Awake wires that event to
 * HandleOnStateChange, which calls ChangeTheme, toggles the night filter, saves the theme through
 * SaveController and only then records it as previousTheme. ChangeTheme repaints terrain found
 * scene-wide by tag, rerolls sprites on each child of the course's second child, and re-seats
 * objects that carry SceneObject through SnapObject. previousTheme is the only state kept between
 * calls, and ChangeTheme reads it to undo the flag shift it applies for Mars.
 */
using System;
using UnityEngine;

public class ThemeManager : MonoBehaviour
{
    /// <summary>
    /// Each theme asset supplies the camera material, four terrain materials and the sprite lists
    /// read by one branch of ChangeTheme. A null field here only fails when that theme is applied.
    /// </summary>
    public DefaultTheme defaultTheme;
    public UrbanTheme urbanTheme;
    public EgyptTheme egyptTheme;
    public MexicoTheme mexicoTheme;
    public AntarcticaTheme antarcticaTheme;
    public MarsTheme marsTheme;
    public JellyTheme jellyTheme;
    /// <summary>
    /// Shown only while selectedTheme is Urban. HandleOnStateChange sets it on every change it
    /// applies.
    /// </summary>
    public GameObject nightFilter;
    /// <summary>
    /// Turned on by ChangeTheme for Mars and off for every other theme value.
    /// </summary>
    public GameObject stars;
    /// <summary>
    /// World-space x shift added to every active Flag-tagged object when Mars is applied, and
    /// subtracted when leaving Mars. For example, 0.2 moves a flag from x 10 to 10.2 and back
    /// again.
    /// </summary>
    public float marsFlagOffset;

    /// <summary>
    /// Set by the first Awake. Other scripts reach the manager through this field.
    /// </summary>
    public static ThemeManager instance = null;
    /// <summary>
    /// Written only by SetGameTheme and read by HandleOnStateChange when the event fires.
    /// </summary>
    public GameTheme selectedTheme { get; private set; }

    /// <summary>
    /// Theme last applied by HandleOnStateChange; until the first applied change it holds the
    /// enum's default value. ChangeTheme reads it to decide whether to undo the Mars flag shift, so
    /// it must be updated after ChangeTheme has run.
    /// </summary>
    private GameTheme previousTheme;

    /// <summary>
    /// Raised by SetGameTheme. HandleOnStateChange is added in Awake, so any handler subscribed
    /// after that runs once the new theme is already on screen and saved.
    /// </summary>
    public event OnStateChangeHandler OnStateChange;

    void Awake()
    {
        // The first instance to wake claims the static slot. A later copy destroys its own
        // GameObject.
        if (instance == null)
        {
            instance = this;
        }
        else if (instance != this)
        {
            GameObject.Destroy(gameObject);
        }

        // Until this line runs, SetGameTheme only stores the value and nothing is repainted,
        // because the event has no handlers.
        OnStateChange += HandleOnStateChange;
    }

    /// <summary>
    /// Entry point for switching themes. The new value takes effect only through the handlers
    /// attached to OnStateChange.
    /// </summary>
    public void SetGameTheme(GameTheme gameTheme)
    {
        selectedTheme = gameTheme;
        // The null check covers the case where no handler is attached, for example before Awake.
        if (OnStateChange != null)
        {
            OnStateChange();
        }
    }

    /// <summary>
    /// Normally reached through OnStateChange. It reads selectedTheme rather than taking a
    /// parameter, so it applies whatever was last set.
    /// </summary>
    public void HandleOnStateChange()
    {
        // When the game is in the Locations state and the theme equals the one last applied, the
        // method returns early. Reselecting the current theme there therefore neither rerolls
        // sprites nor rewrites the save. In any other state the same theme is applied again in
        // full.
        if (GameManager.instance.gameState == GameState.Locations && previousTheme == selectedTheme)
            return;

        // Must run before previousTheme is updated below, because ChangeTheme compares against the
        // old value to undo the Mars flag shift.
        ChangeTheme(selectedTheme);

        // Urban is the only theme that shows the night filter.
        if (selectedTheme == GameTheme.Urban)
        {
            nightFilter.SetActive(true);
        }
        else
        {
            nightFilter.SetActive(false);
        }

        // Persists the choice. The save is written on every change that gets past the early
        // return, including a repeat of the same theme outside Locations.
        SaveController.instance.selectedTheme = selectedTheme;
        SaveController.instance.SaveData();
        // Recorded last, so during ChangeTheme it still named the theme that was on screen before
        // this change.
        previousTheme = selectedTheme;
    }

    /// <summary>
    /// Applies one theme's assets in place. Each branch repeats the same steps with its own asset
    /// set: the camera background material, then the four terrain layers by tag, then a random
    /// sprite for each direct child of the course's second child according to its tag, followed by
    /// SnapObject. A theme value with no branch here only reaches the stars and flag handling at
    /// the end. The method does not update previousTheme itself, so calling it directly skips that
    /// bookkeeping.
    /// </summary>
    public void ChangeTheme(GameTheme gameTheme)
    {
        if (gameTheme == GameTheme.Default)
        {
            // GameObject.Find matches an active object by name, unlike the tag checks further
            // down. Assigning sharedMaterial swaps the material reference without making a
            // per-renderer copy.
            GameObject.Find("Background").GetComponent<Renderer>().sharedMaterial = defaultTheme.cameraBackground;

            // FindGameObjectsWithTag returns only active objects, so an inactive terrain piece
            // keeps its old material until a later change finds it active.
            foreach (GameObject layer1 in GameObject.FindGameObjectsWithTag("TerrainLayer1"))
            {
                layer1.GetComponent<Renderer>().sharedMaterial = defaultTheme.layer1;
            }
            foreach (GameObject layer2 in GameObject.FindGameObjectsWithTag("TerrainLayer2"))
            {
                layer2.GetComponent<Renderer>().sharedMaterial = defaultTheme.layer2;
            }
            foreach (GameObject layer3 in GameObject.FindGameObjectsWithTag("TerrainLayer3"))
            {
                layer3.GetComponent<Renderer>().sharedMaterial = defaultTheme.layer3;
            }
            foreach (GameObject layer4 in GameObject.FindGameObjectsWithTag("TerrainLayer4"))
            {
                layer4.GetComponent<Renderer>().sharedMaterial = defaultTheme.layer4;
            }

            // Sprite objects are expected under the course's second child (index 1). Only direct
            // children of that node are visited, not deeper descendants.
            int numObjects = GameManager.instance.currentCourse.gameObject.transform.GetChild(1).transform.childCount;

            for (int i = 0; i < numObjects; i++)
            {
                // The child is looked up by index on each pass. The loop never adds or removes
                // children, so numObjects stays valid throughout.
                GameObject sceneObject = GameManager.instance.currentCourse.gameObject.transform.GetChild(1).gameObject.transform.GetChild(i).gameObject;
                // CompareTag checks the tag, which is separate from the object name searched by
                // GameObject.Find above. Each object matches at most one branch of this chain. An
                // object with none of these tags keeps its sprite but is still snapped below if it
                // has a SceneObject.
                if (sceneObject.CompareTag("Background"))
                {
                    // Random.Range with int arguments excludes the upper bound, so with 3 sprites
                    // the index is 0, 1 or 2. An empty list gives index 0, and the lookup then
                    // fails. Each call rerolls, so applying the same theme again can pick
                    // different sprites.
                    sceneObject.GetComponent<SpriteRenderer>().sprite = defaultTheme.background[UnityEngine.Random.Range(0, defaultTheme.background.Count)];
                }
                else if (sceneObject.CompareTag("SceneObject1"))
                {
                    sceneObject.GetComponent<SpriteRenderer>().sprite = defaultTheme.object1[UnityEngine.Random.Range(0, defaultTheme.object1.Count)];
                }
                else if (sceneObject.CompareTag("SceneObject2"))
                {
                    sceneObject.GetComponent<SpriteRenderer>().sprite = defaultTheme.object2[UnityEngine.Random.Range(0, defaultTheme.object2.Count)];
                }
                else if (sceneObject.CompareTag("SceneObject3"))
                {
                    sceneObject.GetComponent<SpriteRenderer>().sprite = defaultTheme.object3[UnityEngine.Random.Range(0, defaultTheme.object3.Count)];
                }
                else if (sceneObject.CompareTag("SceneObject4"))
                {
                    // SceneObject4 slots are left with no sprite in every theme.
                    sceneObject.GetComponent<SpriteRenderer>().sprite = null;
                }
                else if (sceneObject.CompareTag("Patch"))
                {
                    sceneObject.GetComponent<SpriteRenderer>().sprite = defaultTheme.patch[UnityEngine.Random.Range(0, defaultTheme.patch.Count)];
                }
                else if (sceneObject.CompareTag("Hole1"))
                {
                    sceneObject.GetComponent<SpriteRenderer>().sprite = defaultTheme.hole1[UnityEngine.Random.Range(0, defaultTheme.hole1.Count)];
                }
                else if (sceneObject.CompareTag("Hole2"))
                {
                    sceneObject.GetComponent<SpriteRenderer>().sprite = defaultTheme.hole2[UnityEngine.Random.Range(0, defaultTheme.hole2.Count)];
                }
                else if (sceneObject.CompareTag("Flag"))
                {
                    // In this theme both of the flag's first two children are hidden. Of all the
                    // themes, only Urban turns child 0 on.
                    sceneObject.GetComponent<SpriteRenderer>().sprite = defaultTheme.flag[UnityEngine.Random.Range(0, defaultTheme.flag.Count)];
                    sceneObject.gameObject.transform.GetChild(0).gameObject.SetActive(false);
                    sceneObject.gameObject.transform.GetChild(1).gameObject.SetActive(false);
                }

                // Snapping runs after the sprite swap because SnapObject uses the new sprite's
                // height. Objects without a SceneObject component keep their position.
                if (sceneObject.GetComponent<SceneObject>())
                {
                    SnapObject(sceneObject);
                }
            }
        }
        else if (gameTheme == GameTheme.Urban)
        {
            // Urban follows the same steps as Default; only its flag handling differs.
            GameObject.Find("Background").GetComponent<Renderer>().sharedMaterial = urbanTheme.cameraBackground;

            foreach (GameObject layer1 in GameObject.FindGameObjectsWithTag("TerrainLayer1"))
            {
                layer1.GetComponent<Renderer>().sharedMaterial = urbanTheme.layer1;
            }
            foreach (GameObject layer2 in GameObject.FindGameObjectsWithTag("TerrainLayer2"))
            {
                layer2.GetComponent<Renderer>().sharedMaterial = urbanTheme.layer2;
            }
            foreach (GameObject layer3 in GameObject.FindGameObjectsWithTag("TerrainLayer3"))
            {
                layer3.GetComponent<Renderer>().sharedMaterial = urbanTheme.layer3;
            }
            foreach (GameObject layer4 in GameObject.FindGameObjectsWithTag("TerrainLayer4"))
            {
                layer4.GetComponent<Renderer>().sharedMaterial = urbanTheme.layer4;
            }

            int numObjects = GameManager.instance.currentCourse.gameObject.transform.GetChild(1).transform.childCount;

            for (int i = 0; i < numObjects; i++)
            {
                GameObject sceneObject = GameManager.instance.currentCourse.gameObject.transform.GetChild(1).gameObject.transform.GetChild(i).gameObject;
                if (sceneObject.CompareTag("Background"))
                {
                    sceneObject.GetComponent<SpriteRenderer>().sprite = urbanTheme.background[UnityEngine.Random.Range(0, urbanTheme.background.Count)];
                }
                else if (sceneObject.CompareTag("SceneObject1"))
                {
                    sceneObject.GetComponent<SpriteRenderer>().sprite = urbanTheme.object1[UnityEngine.Random.Range(0, urbanTheme.object1.Count)];
                }
                else if (sceneObject.CompareTag("SceneObject2"))
                {
                    sceneObject.GetComponent<SpriteRenderer>().sprite = urbanTheme.object2[UnityEngine.Random.Range(0, urbanTheme.object2.Count)];
                }
                else if (sceneObject.CompareTag("SceneObject3"))
                {
                    sceneObject.GetComponent<SpriteRenderer>().sprite = urbanTheme.object3[UnityEngine.Random.Range(0, urbanTheme.object3.Count)];
                }
                else if (sceneObject.CompareTag("SceneObject4"))
                {
                    sceneObject.GetComponent<SpriteRenderer>().sprite = null;
                }
                else if (sceneObject.CompareTag("Patch"))
                {
                    sceneObject.GetComponent<SpriteRenderer>().sprite = urbanTheme.patch[UnityEngine.Random.Range(0, urbanTheme.patch.Count)];
                }
                else if (sceneObject.CompareTag("Hole1"))
                {
                    sceneObject.GetComponent<SpriteRenderer>().sprite = urbanTheme.hole1[UnityEngine.Random.Range(0, urbanTheme.hole1.Count)];
                }
                else if (sceneObject.CompareTag("Hole2"))
                {
                    sceneObject.GetComponent<SpriteRenderer>().sprite = urbanTheme.hole2[UnityEngine.Random.Range(0, urbanTheme.hole2.Count)];
                }
                else if (sceneObject.CompareTag("Flag"))
                {
                    // Urban always uses the first flag sprite rather than a random one, and it
                    // shows the flag's child 0 while hiding child 1.
                    sceneObject.GetComponent<SpriteRenderer>().sprite = urbanTheme.flag[0];
                    sceneObject.gameObject.transform.GetChild(0).gameObject.SetActive(true);
                    sceneObject.gameObject.transform.GetChild(1).gameObject.SetActive(false);
                }

                if (sceneObject.GetComponent<SceneObject>())
                {
                    SnapObject(sceneObject);
                }
            }
        }
        else if (gameTheme == GameTheme.Egypt)
        {
            // Egypt, Antarctica, Mexico and Mars repeat the Default steps with their own assets.
            GameObject.Find("Background").GetComponent<Renderer>().sharedMaterial = egyptTheme.cameraBackground;

            foreach (GameObject layer1 in GameObject.FindGameObjectsWithTag("TerrainLayer1"))
            {
                layer1.GetComponent<Renderer>().sharedMaterial = egyptTheme.layer1;
            }
            foreach (GameObject layer2 in GameObject.FindGameObjectsWithTag("TerrainLayer2"))
            {
                layer2.GetComponent<Renderer>().sharedMaterial = egyptTheme.layer2;
            }
            foreach (GameObject layer3 in GameObject.FindGameObjectsWithTag("TerrainLayer3"))
            {
                layer3.GetComponent<Renderer>().sharedMaterial = egyptTheme.layer3;
            }
            foreach (GameObject layer4 in GameObject.FindGameObjectsWithTag("TerrainLayer4"))
            {
                layer4.GetComponent<Renderer>().sharedMaterial = egyptTheme.layer4;
            }

            int numObjects = GameManager.instance.currentCourse.gameObject.transform.GetChild(1).transform.childCount;

            for (int i = 0; i < numObjects; i++)
            {
                GameObject sceneObject = GameManager.instance.currentCourse.gameObject.transform.GetChild(1).gameObject.transform.GetChild(i).gameObject;
                if (sceneObject.CompareTag("Background"))
                {
                    sceneObject.GetComponent<SpriteRenderer>().sprite = egyptTheme.background[UnityEngine.Random.Range(0, egyptTheme.background.Count)];
                }
                else if (sceneObject.CompareTag("SceneObject1"))
                {
                    sceneObject.GetComponent<SpriteRenderer>().sprite = egyptTheme.object1[UnityEngine.Random.Range(0, egyptTheme.object1.Count)];
                }
                else if (sceneObject.CompareTag("SceneObject2"))
                {
                    sceneObject.GetComponent<SpriteRenderer>().sprite = egyptTheme.object2[UnityEngine.Random.Range(0, egyptTheme.object2.Count)];
                }
                else if (sceneObject.CompareTag("SceneObject3"))
                {
                    sceneObject.GetComponent<SpriteRenderer>().sprite = egyptTheme.object3[UnityEngine.Random.Range(0, egyptTheme.object3.Count)];
                }
                else if (sceneObject.CompareTag("SceneObject4"))
                {
                    sceneObject.GetComponent<SpriteRenderer>().sprite = null;
                }
                else if (sceneObject.CompareTag("Patch"))
                {
                    sceneObject.GetComponent<SpriteRenderer>().sprite = egyptTheme.patch[UnityEngine.Random.Range(0, egyptTheme.patch.Count)];
                }
                else if (sceneObject.CompareTag("Hole1"))
                {
                    sceneObject.GetComponent<SpriteRenderer>().sprite = egyptTheme.hole1[UnityEngine.Random.Range(0, egyptTheme.hole1.Count)];
                }
                else if (sceneObject.CompareTag("Hole2"))
                {
                    sceneObject.GetComponent<SpriteRenderer>().sprite = egyptTheme.hole2[UnityEngine.Random.Range(0, egyptTheme.hole2.Count)];
                }
                else if (sceneObject.CompareTag("Flag"))
                {
                    sceneObject.GetComponent<SpriteRenderer>().sprite = egyptTheme.flag[UnityEngine.Random.Range(0, egyptTheme.flag.Count)];
                    sceneObject.gameObject.transform.GetChild(0).gameObject.SetActive(false);
                    sceneObject.gameObject.transform.GetChild(1).gameObject.SetActive(false);
                }

                if (sceneObject.GetComponent<SceneObject>())
                {
                    SnapObject(sceneObject);
                }
            }
        }
        else if (gameTheme == GameTheme.Antarctica)
        {
            GameObject.Find("Background").GetComponent<Renderer>().sharedMaterial = antarcticaTheme.cameraBackground;

            foreach (GameObject layer1 in GameObject.FindGameObjectsWithTag("TerrainLayer1"))
            {
                layer1.GetComponent<Renderer>().sharedMaterial = antarcticaTheme.layer1;
            }
            foreach (GameObject layer2 in GameObject.FindGameObjectsWithTag("TerrainLayer2"))
            {
                layer2.GetComponent<Renderer>().sharedMaterial = antarcticaTheme.layer2;
            }
            foreach (GameObject layer3 in GameObject.FindGameObjectsWithTag("TerrainLayer3"))
            {
                layer3.GetComponent<Renderer>().sharedMaterial = antarcticaTheme.layer3;
            }
            foreach (GameObject layer4 in GameObject.FindGameObjectsWithTag("TerrainLayer4"))
            {
                layer4.GetComponent<Renderer>().sharedMaterial = antarcticaTheme.layer4;
            }

            int numObjects = GameManager.instance.currentCourse.gameObject.transform.GetChild(1).transform.childCount;

            for (int i = 0; i < numObjects; i++)
            {
                GameObject sceneObject = GameManager.instance.currentCourse.gameObject.transform.GetChild(1).gameObject.transform.GetChild(i).gameObject;
                if (sceneObject.CompareTag("Background"))
                {
                    sceneObject.GetComponent<SpriteRenderer>().sprite = antarcticaTheme.background[UnityEngine.Random.Range(0, antarcticaTheme.background.Count)];
                }
                else if (sceneObject.CompareTag("SceneObject1"))
                {
                    sceneObject.GetComponent<SpriteRenderer>().sprite = antarcticaTheme.object1[UnityEngine.Random.Range(0, antarcticaTheme.object1.Count)];
                }
                else if (sceneObject.CompareTag("SceneObject2"))
                {
                    sceneObject.GetComponent<SpriteRenderer>().sprite = antarcticaTheme.object2[UnityEngine.Random.Range(0, antarcticaTheme.object2.Count)];
                }
                else if (sceneObject.CompareTag("SceneObject3"))
                {
                    sceneObject.GetComponent<SpriteRenderer>().sprite = antarcticaTheme.object3[UnityEngine.Random.Range(0, antarcticaTheme.object3.Count)];
                }
                else if (sceneObject.CompareTag("SceneObject4"))
                {
                    sceneObject.GetComponent<SpriteRenderer>().sprite = null;
                }
                else if (sceneObject.CompareTag("Patch"))
                {
                    sceneObject.GetComponent<SpriteRenderer>().sprite = antarcticaTheme.patch[UnityEngine.Random.Range(0, antarcticaTheme.patch.Count)];
                }
                else if (sceneObject.CompareTag("Hole1"))
                {
                    sceneObject.GetComponent<SpriteRenderer>().sprite = antarcticaTheme.hole1[UnityEngine.Random.Range(0, antarcticaTheme.hole1.Count)];
                }
                else if (sceneObject.CompareTag("Hole2"))
                {
                    sceneObject.GetComponent<SpriteRenderer>().sprite = antarcticaTheme.hole2[UnityEngine.Random.Range(0, antarcticaTheme.hole2.Count)];
                }
                else if (sceneObject.CompareTag("Flag"))
                {
                    sceneObject.GetComponent<SpriteRenderer>().sprite = antarcticaTheme.flag[UnityEngine.Random.Range(0, antarcticaTheme.flag.Count)];
                    sceneObject.gameObject.transform.GetChild(0).gameObject.SetActive(false);
                    sceneObject.gameObject.transform.GetChild(1).gameObject.SetActive(false);
                }

                if (sceneObject.GetComponent<SceneObject>())
                {
                    SnapObject(sceneObject);
                }
            }
        }
        else if (gameTheme == GameTheme.Mexico)
        {
            GameObject.Find("Background").GetComponent<Renderer>().sharedMaterial = mexicoTheme.cameraBackground;

            foreach (GameObject layer1 in GameObject.FindGameObjectsWithTag("TerrainLayer1"))
            {
                layer1.GetComponent<Renderer>().sharedMaterial = mexicoTheme.layer1;
            }
            foreach (GameObject layer2 in GameObject.FindGameObjectsWithTag("TerrainLayer2"))
            {
                layer2.GetComponent<Renderer>().sharedMaterial = mexicoTheme.layer2;
            }
            foreach (GameObject layer3 in GameObject.FindGameObjectsWithTag("TerrainLayer3"))
            {
                layer3.GetComponent<Renderer>().sharedMaterial = mexicoTheme.layer3;
            }
            foreach (GameObject layer4 in GameObject.FindGameObjectsWithTag("TerrainLayer4"))
            {
                layer4.GetComponent<Renderer>().sharedMaterial = mexicoTheme.layer4;
            }

            int numObjects = GameManager.instance.currentCourse.gameObject.transform.GetChild(1).transform.childCount;

            for (int i = 0; i < numObjects; i++)
            {
                GameObject sceneObject = GameManager.instance.currentCourse.gameObject.transform.GetChild(1).gameObject.transform.GetChild(i).gameObject;
                if (sceneObject.CompareTag("Background"))
                {
                    sceneObject.GetComponent<SpriteRenderer>().sprite = mexicoTheme.background[UnityEngine.Random.Range(0, mexicoTheme.background.Count)];
                }
                else if (sceneObject.CompareTag("SceneObject1"))
                {
                    sceneObject.GetComponent<SpriteRenderer>().sprite = mexicoTheme.object1[UnityEngine.Random.Range(0, mexicoTheme.object1.Count)];
                }
                else if (sceneObject.CompareTag("SceneObject2"))
                {
                    sceneObject.GetComponent<SpriteRenderer>().sprite = mexicoTheme.object2[UnityEngine.Random.Range(0, mexicoTheme.object2.Count)];
                }
                else if (sceneObject.CompareTag("SceneObject3"))
                {
                    sceneObject.GetComponent<SpriteRenderer>().sprite = mexicoTheme.object3[UnityEngine.Random.Range(0, mexicoTheme.object3.Count)];
                }
                else if (sceneObject.CompareTag("SceneObject4"))
                {
                    sceneObject.GetComponent<SpriteRenderer>().sprite = null;
                }
                else if (sceneObject.CompareTag("Patch"))
                {
                    sceneObject.GetComponent<SpriteRenderer>().sprite = mexicoTheme.patch[UnityEngine.Random.Range(0, mexicoTheme.patch.Count)];
                }
                else if (sceneObject.CompareTag("Hole1"))
                {
                    sceneObject.GetComponent<SpriteRenderer>().sprite = mexicoTheme.hole1[UnityEngine.Random.Range(0, mexicoTheme.hole1.Count)];
                }
                else if (sceneObject.CompareTag("Hole2"))
                {
                    sceneObject.GetComponent<SpriteRenderer>().sprite = mexicoTheme.hole2[UnityEngine.Random.Range(0, mexicoTheme.hole2.Count)];
                }
                else if (sceneObject.CompareTag("Flag"))
                {
                    sceneObject.GetComponent<SpriteRenderer>().sprite = mexicoTheme.flag[UnityEngine.Random.Range(0, mexicoTheme.flag.Count)];
                    sceneObject.gameObject.transform.GetChild(0).gameObject.SetActive(false);
                    sceneObject.gameObject.transform.GetChild(1).gameObject.SetActive(false);
                }

                if (sceneObject.GetComponent<SceneObject>())
                {
                    SnapObject(sceneObject);
                }
            }
        }
        else if (gameTheme == GameTheme.Mars)
        {
            // Mars sprites are applied here. Its stars and flag shift are handled after the branch
            // chain, once the flags have their new sprites and heights.
            GameObject.Find("Background").GetComponent<Renderer>().sharedMaterial = marsTheme.cameraBackground;

            foreach (GameObject layer1 in GameObject.FindGameObjectsWithTag("TerrainLayer1"))
            {
                layer1.GetComponent<Renderer>().sharedMaterial = marsTheme.layer1;
            }
            foreach (GameObject layer2 in GameObject.FindGameObjectsWithTag("TerrainLayer2"))
            {
                layer2.GetComponent<Renderer>().sharedMaterial = marsTheme.layer2;
            }
            foreach (GameObject layer3 in GameObject.FindGameObjectsWithTag("TerrainLayer3"))
            {
                layer3.GetComponent<Renderer>().sharedMaterial = marsTheme.layer3;
            }
            foreach (GameObject layer4 in GameObject.FindGameObjectsWithTag("TerrainLayer4"))
            {
                layer4.GetComponent<Renderer>().sharedMaterial = marsTheme.layer4;
            }

            int numObjects = GameManager.instance.currentCourse.gameObject.transform.GetChild(1).transform.childCount;

            for (int i = 0; i < numObjects; i++)
            {
                GameObject sceneObject = GameManager.instance.currentCourse.gameObject.transform.GetChild(1).gameObject.transform.GetChild(i).gameObject;
                if (sceneObject.CompareTag("Background"))
                {
                    sceneObject.GetComponent<SpriteRenderer>().sprite = marsTheme.background[UnityEngine.Random.Range(0, marsTheme.background.Count)];
                }
                else if (sceneObject.CompareTag("SceneObject1"))
                {
                    sceneObject.GetComponent<SpriteRenderer>().sprite = marsTheme.object1[UnityEngine.Random.Range(0, marsTheme.object1.Count)];
                }
                else if (sceneObject.CompareTag("SceneObject2"))
                {
                    sceneObject.GetComponent<SpriteRenderer>().sprite = marsTheme.object2[UnityEngine.Random.Range(0, marsTheme.object2.Count)];
                }
                else if (sceneObject.CompareTag("SceneObject3"))
                {
                    sceneObject.GetComponent<SpriteRenderer>().sprite = marsTheme.object3[UnityEngine.Random.Range(0, marsTheme.object3.Count)];
                }
                else if (sceneObject.CompareTag("SceneObject4"))
                {
                    sceneObject.GetComponent<SpriteRenderer>().sprite = null;
                }
                else if (sceneObject.CompareTag("Patch"))
                {
                    sceneObject.GetComponent<SpriteRenderer>().sprite = marsTheme.patch[UnityEngine.Random.Range(0, marsTheme.patch.Count)];
                }
                else if (sceneObject.CompareTag("Hole1"))
                {
                    sceneObject.GetComponent<SpriteRenderer>().sprite = marsTheme.hole1[UnityEngine.Random.Range(0, marsTheme.hole1.Count)];
                }
                else if (sceneObject.CompareTag("Hole2"))
                {
                    sceneObject.GetComponent<SpriteRenderer>().sprite = marsTheme.hole2[UnityEngine.Random.Range(0, marsTheme.hole2.Count)];
                }
                else if (sceneObject.CompareTag("Flag"))
                {
                    sceneObject.GetComponent<SpriteRenderer>().sprite = marsTheme.flag[UnityEngine.Random.Range(0, marsTheme.flag.Count)];
                    sceneObject.gameObject.transform.GetChild(0).gameObject.SetActive(false);
                    sceneObject.gameObject.transform.GetChild(1).gameObject.SetActive(false);
                }

                if (sceneObject.GetComponent<SceneObject>())
                {
                    SnapObject(sceneObject);
                }
            }
        }
        else if (gameTheme == GameTheme.Jelly)
        {
            // Jelly matches Default except for the layer 2 depth change below.
            GameObject.Find("Background").GetComponent<Renderer>().sharedMaterial = jellyTheme.cameraBackground;

            foreach (GameObject layer1 in GameObject.FindGameObjectsWithTag("TerrainLayer1"))
            {
                layer1.GetComponent<Renderer>().sharedMaterial = jellyTheme.layer1;
            }
            foreach (GameObject layer2 in GameObject.FindGameObjectsWithTag("TerrainLayer2"))
            {
                layer2.GetComponent<Renderer>().sharedMaterial = jellyTheme.layer2;
                // Moves each layer 2 piece to z -0.1 while keeping its x and y. No other branch
                // writes z.
                layer2.transform.position = new Vector3(layer2.transform.position.x, layer2.transform.position.y, -0.1f);
            }
            foreach (GameObject layer3 in GameObject.FindGameObjectsWithTag("TerrainLayer3"))
            {
                layer3.GetComponent<Renderer>().sharedMaterial = jellyTheme.layer3;
            }
            foreach (GameObject layer4 in GameObject.FindGameObjectsWithTag("TerrainLayer4"))
            {
                layer4.GetComponent<Renderer>().sharedMaterial = jellyTheme.layer4;
            }

            int numObjects = GameManager.instance.currentCourse.gameObject.transform.GetChild(1).transform.childCount;

            for (int i = 0; i < numObjects; i++)
            {
                GameObject sceneObject = GameManager.instance.currentCourse.gameObject.transform.GetChild(1).gameObject.transform.GetChild(i).gameObject;
                if (sceneObject.CompareTag("Background"))
                {
                    sceneObject.GetComponent<SpriteRenderer>().sprite = jellyTheme.background[UnityEngine.Random.Range(0, jellyTheme.background.Count)];
                }
                else if (sceneObject.CompareTag("SceneObject1"))
                {
                    sceneObject.GetComponent<SpriteRenderer>().sprite = jellyTheme.object1[UnityEngine.Random.Range(0, jellyTheme.object1.Count)];
                }
                else if (sceneObject.CompareTag("SceneObject2"))
                {
                    sceneObject.GetComponent<SpriteRenderer>().sprite = jellyTheme.object2[UnityEngine.Random.Range(0, jellyTheme.object2.Count)];
                }
                else if (sceneObject.CompareTag("SceneObject3"))
                {
                    sceneObject.GetComponent<SpriteRenderer>().sprite = jellyTheme.object3[UnityEngine.Random.Range(0, jellyTheme.object3.Count)];
                }
                else if (sceneObject.CompareTag("SceneObject4"))
                {
                    sceneObject.GetComponent<SpriteRenderer>().sprite = null;
                }
                else if (sceneObject.CompareTag("Patch"))
                {
                    sceneObject.GetComponent<SpriteRenderer>().sprite = jellyTheme.patch[UnityEngine.Random.Range(0, jellyTheme.patch.Count)];
                }
                else if (sceneObject.CompareTag("Hole1"))
                {
                    sceneObject.GetComponent<SpriteRenderer>().sprite = jellyTheme.hole1[UnityEngine.Random.Range(0, jellyTheme.hole1.Count)];
                }
                else if (sceneObject.CompareTag("Hole2"))
                {
                    sceneObject.GetComponent<SpriteRenderer>().sprite = jellyTheme.hole2[UnityEngine.Random.Range(0, jellyTheme.hole2.Count)];
                }
                else if (sceneObject.CompareTag("Flag"))
                {
                    sceneObject.GetComponent<SpriteRenderer>().sprite = jellyTheme.flag[UnityEngine.Random.Range(0, jellyTheme.flag.Count)];
                    sceneObject.gameObject.transform.GetChild(0).gameObject.SetActive(false);
                    sceneObject.gameObject.transform.GetChild(1).gameObject.SetActive(false);
                }

                if (sceneObject.GetComponent<SceneObject>())
                {
                    SnapObject(sceneObject);
                }
            }
        }

        // Runs after the branch chain, so the x shift lands on top of the snapped flag position.
        // SnapObject only writes y and does not cancel the shift.
        if (gameTheme == GameTheme.Mars)
        {
            stars.SetActive(true);

            // Uses a scene-wide tag search, so every active Flag-tagged object is shifted, not
            // only those under the course. With an offset of 0.2, x 10 becomes 10.2 and a collider
            // offset x of 0 becomes -0.105.
            foreach (GameObject flag in GameObject.FindGameObjectsWithTag("Flag"))
            {
                flag.transform.position = new Vector3(flag.transform.position.x + marsFlagOffset, flag.transform.position.y, flag.transform.position.z);
                // Requires each Flag-tagged object to carry a Collider2D. Only the collider's x
                // offset changes, by 0.105 per application.
                flag.GetComponent<Collider2D>().offset = new Vector2(flag.GetComponent<Collider2D>().offset.x - 0.105f, flag.GetComponent<Collider2D>().offset.y);
            }
        }
        else
        {
            // Stars stay hidden for every theme except Mars.
            stars.SetActive(false);

            // The shift is undone only when the new theme is not Mars and the previous applied
            // theme was Mars. This is why HandleOnStateChange updates previousTheme after this
            // call. Continuing the example, x 10.2 returns to 10 and the collider offset returns
            // from -0.105 to 0.
            if (previousTheme == GameTheme.Mars)
            {
                foreach (GameObject flag in GameObject.FindGameObjectsWithTag("Flag"))
                {
                    flag.transform.position = new Vector3(flag.transform.position.x - marsFlagOffset, flag.transform.position.y, flag.transform.position.z);
                    flag.GetComponent<Collider2D>().offset = new Vector2(flag.GetComponent<Collider2D>().offset.x + 0.105f, flag.GetComponent<Collider2D>().offset.y);
                }
            }
        }
    }

    /// <summary>
    /// Places obj vertically from its SceneObject.targetPosition, measured relative to the course.
    /// obj's parent is the course's second child, and its grandparent is the course itself. The
    /// caller checks that the SceneObject component exists before calling.
    /// </summary>
    private void SnapObject(GameObject obj)
    {
        SceneObject sceneObject = obj.GetComponent<SceneObject>();

        // extents.y is half the world-space height of the bounds of the sprite now assigned.
        float halfHeight = obj.GetComponent<SpriteRenderer>().bounds.extents.y;
        // The new y is targetPosition + halfHeight + course y. For example, targetPosition 1.5, a
        // sprite 2 units tall (halfHeight 1) and a course at y -3 give y = -0.5. With a centred
        // pivot this puts the sprite's bottom edge at targetPosition above the course origin. x
        // and z are kept as they were.
        obj.transform.position = new Vector3(obj.transform.position.x, sceneObject.targetPosition + halfHeight + obj.transform.parent.parent.position.y, obj.transform.position.z);
    }
}
