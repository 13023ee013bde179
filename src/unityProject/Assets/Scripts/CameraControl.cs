/*
 * Moves the camera between a title view and four level views, and controls which input the player
 * script may act on. Each frame, MoveCamera reads keys using the positions from the previous
 * frame's level. ChangeLevel then refreshes the previous, current and next positions for the new
 * level number. navInputAvailable lets keys switch views and playInputAvailable lets Movement act.
 * LevelComplete sets goToNextLevel, which the next MoveCamera call consumes.
 */
using UnityEngine;

// Master Controller Script
[System.Serializable]
public class CameraControl : MonoBehaviour
{
    /// <summary>
    /// True while arrow, return and title keys may change views. Return clears it, so the arrows go
    /// to play until escape or a completed level sets it again.
    /// </summary>
    public bool navInputAvailable;
    /// <summary>
    /// Movement checks this before handling any key. Return sets it, and escape, arrow level
    /// changes and level completion clear it.
    /// </summary>
    public bool playInputAvailable;
    public bool goToNextLevel;
    public Vector3 cameraPosition;
    /// <summary>
    /// 0 is the title view and 1 to 4 are levels, matching the cases in ChangeLevel.
    /// </summary>
    public int currentLevel;
    public Vector3 nextLevelPos;
    public Vector3 prevLevelPos;
    public Vector3 currentLevelPos;
    public Vector3 slerps;
    public Vector3 level0Pos;
    public Vector3 level1Pos;
    public Vector3 level2Pos;
    public Vector3 level3Pos;
    public Vector3 level4Pos;
    public GameObject prefab;

    public CameraControl()
    {
    }

    public virtual void Start()
    {
        goToNextLevel = false;
        navInputAvailable = true;
        playInputAvailable = false;
        currentLevel = 0;
        cameraPosition = transform.position;
        // Fixed camera spots for each level; level0Pos is the title view.
        level0Pos = new Vector3(75, 150, 26);
        level1Pos = new Vector3(1, 22, -10);
        level2Pos = new Vector3(-101, 22, -10);
        level3Pos = new Vector3(-165, 22, -10);
        level4Pos = new Vector3(-300, 100, 24);
    }

    public virtual void Update()
    {
        // MoveCamera runs first, so it uses the positions ChangeLevel set last frame for the level
        // it starts on.
        MoveCamera();
        ChangeLevel();
    }

    public virtual void ChangeLevel()
    {
        switch (currentLevel)
        {
            case 0:
                nextLevelPos = level1Pos;
                currentLevelPos = level0Pos;
                prevLevelPos = level0Pos;
                break;
            case 1:
                nextLevelPos = level2Pos;
                currentLevelPos = level1Pos;
                prevLevelPos = level0Pos;
                break;
            case 2:
                nextLevelPos = level3Pos;
                currentLevelPos = level2Pos;
                prevLevelPos = level1Pos;
                break;
            case 3:
                nextLevelPos = level4Pos;
                currentLevelPos = level3Pos;
                prevLevelPos = level2Pos;
                break;
            case 4:
                nextLevelPos = level0Pos;
                currentLevelPos = level4Pos;
                prevLevelPos = level3Pos;
                break;
        }
    }

    public virtual void MoveCamera()
    {
        // Kept so that a left press dropping currentLevel from 1 to 0 does not also fire the title
        // branch below in the same frame.
        int startLevel = currentLevel;

        // From level 1 this moves to level0Pos and sets currentLevel to 0, the title view.
        if ((currentLevel >= 1) && ((Input.GetKeyDown("left") == true) && (navInputAvailable == true)))
        {
            navInputAvailable = false;
            playInputAvailable = false;

            transform.position = prevLevelPos;
            currentLevel--;

            navInputAvailable = true;
        }

        if ((currentLevel >= 1) && ((Input.GetKeyDown("right") == true) && (navInputAvailable == true)))
        {
            navInputAvailable = false;
            playInputAvailable = false;

            transform.position = nextLevelPos;
            // The modulo wraps level 4 to 0, and case 4 sets nextLevelPos to level0Pos to match.
            currentLevel = (currentLevel + 1) % 5;

            navInputAvailable = true;
        }

        if (currentLevel >= 1 && ((Input.GetKeyDown("return") == true) && (navInputAvailable == true)))
        {
            navInputAvailable = false;

            // Rebuilds the level so play starts fresh, then drops the camera 10 units below the
            // level spot.
            LevelLoader();

            transform.position = currentLevelPos + new Vector3(0, -10, 0);
            playInputAvailable = true;
        }

        if (currentLevel >= 1 && ((Input.GetKeyDown("escape") == true) && (playInputAvailable == true)))
        {
            cameraPosition = transform.position;
            playInputAvailable = false;

            LevelLoader();
            // Rebuilding here resets the level on leaving, and the camera goes 10 units above the
            // level spot.
            transform.position = currentLevelPos + new Vector3(0, 10, 0);
            navInputAvailable = true;
        }

        if (goToNextLevel == true)
        {
            goToNextLevel = false;
            playInputAvailable = false;

            LevelLoader();
            // nextLevelPos still holds the next spot for the level just completed, since
            // ChangeLevel runs after this.
            transform.position = nextLevelPos;
            currentLevel++;

            navInputAvailable = true;
        }

        // On the title view any key goes to level 1, because case 0 set nextLevelPos to level1Pos.
        if (startLevel == 0 && Input.anyKeyDown == true && navInputAvailable == true)
        {
            navInputAvailable = false;
            playInputAvailable = false;

            transform.position = nextLevelPos;
            currentLevel = 1;

            navInputAvailable = true;
        }
    }

    public virtual void LevelComplete()
    {
        // Only sets a flag, so the switch happens in a later MoveCamera call.
        goToNextLevel = true;
    }

    // resets selected level to start position 
    public virtual void LevelLoader()
    {
        switch (currentLevel)
        {
            // Destroy takes effect at frame end. The clone is renamed so the next reload can find
            // it by the plain level name.
            case 1:
                // destroys current level
                Destroy(GameObject.Find("Level1"));

                // creates new level from prefab
                Instantiate(Resources.Load("Level1"));

                // renames prefab as it has been switched with its clone
                GameObject.Find("Level1(Clone)").name = "Level1";

                // moves player back to start position 
                GameObject.Find("Player").transform.position = new Vector3(2, 1, -10);

                break;

            case 2:
                // destroys current level
                Destroy(GameObject.Find("Level2"));

                // creates new level from prefab
                Instantiate(Resources.Load("Level2"));

                // renames prefab as it has been switched with its clone
                GameObject.Find("Level2(Clone)").name = "Level2";

                // moves player back to start position 
                GameObject.Find("Player").transform.position = new Vector3(-101, 1, -10);

                break;

            case 3:
                // destroys current level
                Destroy(GameObject.Find("Level3"));

                // creates new level from prefab
                Instantiate(Resources.Load("Level3"));

                // renames prefab as it has been switched with its clone
                GameObject.Find("Level3(Clone)").name = "Level3";

                // moves player back to start position 
                GameObject.Find("Player").transform.position = new Vector3(-166, 1, -10);

                break;
            // Level 4 has no rebuild, so return and escape there only move the camera.
            case 4:
                break;
        }
    }
}
