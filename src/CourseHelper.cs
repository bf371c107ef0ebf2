/*
 * Sets up one course piece when it is created. Awake registers the course as GameManager's current
 * course, then replaces the flag and coin with new ones, then applies the saved theme. The flag
 * and coin are parented under the course's second child. The accessors expose the joint, spawn and
 * terrain objects set in the Inspector; CameraManager uses the spawn point to place the ball.
 */
using System.Collections.Generic;
using UnityEngine;

public class CourseHelper : MonoBehaviour
{

	public GameObject coin1;
	public GameObject coin5;
	public GameObject flag;
	public List<GameObject> coinSpawnPoints;
    public GameObject flagSpawnPoint;
	public GameObject leftJoint;
	public GameObject rightJoint;
	public GameObject spawnPoint;
	public GameObject terrainLayer2;
	public GameObject terrainLayer3;
	public GameObject themeManager;

	void Awake ()
	{
        GameManager.instance.currentCourse = gameObject;
		Initialize ();
        ThemeManager.instance.SetGameTheme(SaveController.instance.selectedTheme);
	}

	public void Initialize ()
	{
		// FindWithTag returns a single object, so each call removes at most one existing flag and
		// one coin.
		Destroy (GameObject.FindWithTag ("Flag"));
		Destroy (GameObject.FindWithTag ("Coin"));				
		InstantiateFlag ();
		InstantiateCoin ();
	}

	void InstantiateFlag ()
	{
        // The flag sits 0.25 units below its spawn point and is parented under child index 1, so
        // the course needs at least two children.
        GameObject flagSpawned = Instantiate(flag, flagSpawnPoint.transform.position - new Vector3(0, 0.25f, 0), flagSpawnPoint.transform.rotation);       
		flagSpawned.transform.parent = gameObject.transform.GetChild (1).gameObject.transform;
        // The Urban theme shows the flag's first child. Every other theme hides both of its first
        // two children.
        if (ThemeManager.instance.selectedTheme == GameTheme.Urban)
        {
            flagSpawned.gameObject.transform.GetChild(0).gameObject.SetActive(true);
            flagSpawned.gameObject.transform.GetChild(1).gameObject.SetActive(false);

        }
        else
        {
            flagSpawned.gameObject.transform.GetChild(0).gameObject.SetActive(false);
            flagSpawned.gameObject.transform.GetChild(1).gameObject.SetActive(false);

        }

        if (GameManager.instance.gameState == GameState.Tutorial)
        {
            ThemeManager.instance.ChangeTheme(ThemeManager.instance.selectedTheme);
        }

	}

	void InstantiateCoin ()
	{
		GameObject coinSpawned;

        // Random.Range with ints excludes the upper bound. With three spawn points, index 1 spawns
        // the five-coin and 0 or 2 spawn the one-coin. The list needs at least one entry.
        int rand = Random.Range(0, coinSpawnPoints.Count);
        if (rand == 1)
        {
			coinSpawned = Instantiate(coin5, coinSpawnPoints[rand].transform.position, coinSpawnPoints[rand].transform.rotation); 
		 }
		else {
			coinSpawned = Instantiate(coin1, coinSpawnPoints[rand].transform.position, coinSpawnPoints[rand].transform.rotation);

		}
		coinSpawned.transform.parent = gameObject.transform.GetChild(1).gameObject.transform;

	}

	public Vector3 GetLeftJoint ()
	{
		return leftJoint.transform.position;
	}

	public Vector3 GetRightJoint ()
	{
		return rightJoint.transform.position;
	}

	public Vector3 GetSpawnPoint ()
	{
		return spawnPoint.transform.position;
	}

	public GameObject GetTerrainLayer2 ()
	{
		return terrainLayer2;
	}

	public GameObject GetTerrainLayer3 ()
	{
		return terrainLayer3;
	}
}
