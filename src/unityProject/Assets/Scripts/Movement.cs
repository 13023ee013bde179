using UnityEngine;
using System;
using UnityScript.Lang;
using Boo.Lang.Runtime;

// Main Player Movement/ Ammo Script
[System.Serializable]
public class Movement : MonoBehaviour
{
    /// <summary>
    /// Six reload slots. Index 0 is up, 1 left, 3 right and 4 down; input reads no other slot. A
    /// slot of 0 lets that direction fire, and a positive value counts the moves still to wait.
    /// </summary>
    public UnityScript.Lang.Array Ammo;
    /// <summary>
    /// This is not assigned here. At 0, a shot never blocks its direction.
    /// </summary>
    public int NumberOfReloadMoves;
    public int shootSpeed;

    public Movement()
    {
        Ammo = new UnityScript.Lang.Array(new object[] {
            0,
            0,
            0,
            0,
            0,
            0});
        shootSpeed = 20;
    }

    public virtual void Start()
    {
    }

    public virtual void Update()
    {
        // Left
        // If player presses left and isnt moving, then shoot, and rotate 
        if (Input.GetKeyDown("left") && RuntimeServices.EqualityOperator(Ammo[1], 0) && GameObject.Find("Main Camera").GetComponent<CameraControl>().playInputAvailable == true)
        {
            // Shoot Component
            gameObject.GetComponent<LaserShooter>().Shoot(2, shootSpeed, 0, 0);

            // Start Reload
            Ammo[1] = NumberOfReloadMoves;

            // if the tile left does not exist, then rotate the cube
            if (!Physics.Raycast(transform.position, Vector3.left, 1))
            {
                StartCoroutine(GameObject.Find("Cube").GetComponent<Rotation>().Rotate("right"));
            }

            // level is complete once no enemies are left
            if (GameObject.Find("Enemy") == null && GameObject.Find("AmmoEnemy") == null && GameObject.Find("StatonaryEnemy") == null)
            {
                GameObject.Find("Main Camera").GetComponent<CameraControl>().LevelComplete();
            }
            // Reload runs after the shot, so the enemies move after the player on every shooting
            // move.
            Reload();
        }

        // Right
        // If player presses right and isnt moving, then shoot, and rotate cube and gameObject 
        if (Input.GetKeyDown("right") && RuntimeServices.EqualityOperator(Ammo[3], 0) && GameObject.Find("Main Camera").GetComponent<CameraControl>().playInputAvailable == true)
        {
            // Shoot Component
            gameObject.GetComponent<LaserShooter>().Shoot(4, -shootSpeed, 0, 0);

            // Start Reload
            Ammo[3] = NumberOfReloadMoves;

            // if the tile right does not exist, then rotate the cube
            if (!Physics.Raycast(transform.position, Vector3.right, 1))
            {
                StartCoroutine(GameObject.Find("Cube").GetComponent<Rotation>().Rotate("left"));
            }

            // level is complete once no enemies are left
            if (GameObject.Find("Enemy") == null && GameObject.Find("AmmoEnemy") == null && GameObject.Find("StatonaryEnemy") == null)
            {
                GameObject.Find("Main Camera").GetComponent<CameraControl>().LevelComplete();
            }
            Reload();
        }

        // Up
        if (Input.GetKeyDown("up") && RuntimeServices.EqualityOperator(Ammo[0], 0) && GameObject.Find("Main Camera").GetComponent<CameraControl>().playInputAvailable == true)
        {
            // Shoot Component
            gameObject.GetComponent<LaserShooter>().Shoot(1, 0, -shootSpeed, 1);

            // Start Reload
            Ammo[0] = NumberOfReloadMoves;

            // if the tile up does not exist, then rotate the cube
            if (!Physics.Raycast(transform.position, Vector3.forward, 1))
            {
                StartCoroutine(GameObject.Find("Cube").GetComponent<Rotation>().Rotate("down"));
            }

            // level is complete once no enemies are left
            if (GameObject.Find("Enemy") == null && GameObject.Find("AmmoEnemy") == null && GameObject.Find("StatonaryEnemy") == null)
            {
                GameObject.Find("Main Camera").GetComponent<CameraControl>().LevelComplete();
            }
            Reload();
        }

        // Down
        if (Input.GetKeyDown("down") && RuntimeServices.EqualityOperator(Ammo[4], 0) && GameObject.Find("Main Camera").GetComponent<CameraControl>().playInputAvailable == true)
        {
            // Shoot Component
            gameObject.GetComponent<LaserShooter>().Shoot(5, 0, shootSpeed, 1);

            // Start Reload
            Ammo[4] = NumberOfReloadMoves;

            // if the tile down does not exist, then rotate the cube
            if (!Physics.Raycast(transform.position, Vector3.back, 1))
            {
                StartCoroutine(GameObject.Find("Cube").GetComponent<Rotation>().Rotate("up"));
            }

            // level is complete once no enemies are left
            if (GameObject.Find("Enemy") == null && GameObject.Find("AmmoEnemy") == null && GameObject.Find("StatonaryEnemy") == null)
            {
                GameObject.Find("Main Camera").GetComponent<CameraControl>().LevelComplete();
            }
            Reload();
        }

        // A reset clears every slot without calling Reload, so the enemies do not take a turn.
        if (Input.GetKeyDown("r") && GameObject.Find("Main Camera").GetComponent<CameraControl>().playInputAvailable == true)
        {
            GameObject.Find("Main Camera").GetComponent<CameraControl>().LevelLoader();

            // Resets ammo
            Ammo = new UnityScript.Lang.Array(new object[] {
                0,
                0,
                0,
                0,
                0,
                0});
        }
    }

    // An Action Call that Reloads All Directions
    public virtual void Reload()
    {
        // range(0, 6) yields 0 to 5, which covers all six slots.
        foreach (int index in Boo.Lang.Builtins.range(0, 6))
        {
            // The array holds boxed objects, so each slot is unboxed before the arithmetic.
            var ammoAmount = RuntimeServices.UnboxInt32(Ammo[index]);

            if (ammoAmount > 0)
            {
                // Decrement Ammo in Index
                ammoAmount--;
            }

            Ammo[index] = ammoAmount;
        }

        // Every move is one turn for the enemies
        foreach (EnemyController enemy in FindObjectsOfType(typeof(EnemyController)))
        {
            enemy.TakeTurn();
        }
        foreach (AmmoEnemyController enemy in FindObjectsOfType(typeof(AmmoEnemyController)))
        {
            enemy.TakeTurn();
        }
    }

    // Reloads after collecting ammo
    public virtual void ReplenishAmmo()
    {
        // Collecting ammo clears every slot at once, so all directions can fire on the next move.
        Ammo = new UnityScript.Lang.Array(new object[] {
            0,
            0,
            0,
            0,
            0,
            0});
    }
}
