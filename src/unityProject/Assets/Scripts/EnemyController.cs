using UnityEngine;

// Controls enemy behavior and hit enemy behavior
[System.Serializable]
public class EnemyController : MonoBehaviour
{
    public Vector3 currentPosition;
    public int health;
    public Mesh mesh;

    public EnemyController()
    {
    }

    public virtual void Start()
    {
        health = 1;
        mesh = Resources.Load("Assets/Enemy") as Mesh;
    }

    public virtual void Update()
    {
        currentPosition = transform.position;
    }

    /// <summary>
    /// One trigger callback handles both laser hits and contact with the player.
    /// </summary>
    public virtual void OnTriggerEnter(Collider other)
    {
        // When hit by laser
        if (other.gameObject.name == "Laser")
        {
            // Remove health
            health--;

            // Kills laser
            Destroy(other.gameObject);

            // If health is 0 kill self && sound test
            if (health == 0)
            {
                // Destroys enemy
                Destroy(gameObject);

                // Makes enemy's death sound when dies
                AudioClip deathSound = (AudioClip)Resources.Load("Enemy_Pop_Sound");
                // The clip plays on the "Cube" AudioSource, which outlives this enemy.
                GameObject.Find("Cube").GetComponent<AudioSource>().PlayOneShot(deathSound);
            }

        }

        // If collision with player 
        if (other.gameObject.name == "Player")
        {
            Destroy(other.gameObject);
        }
    }

    // Enemy Pathfinding AI
    public virtual void TakeTurn()
    {
        Vector3 playerPosition = GameObject.Find("Player").transform.position;
        // Direction is enemy minus player, so a negative x steps right. Example: enemy (5,0,0),
        // player (1,0,2) gives (4,0,-2), so the enemy steps left. Keep this in step with
        // AmmoEnemyController.TakeTurn.
        Vector3 direction = DirectionVector(currentPosition, playerPosition);

        // choose x or z direction to move in
        if (Mathf.Abs(direction.x) >= Mathf.Abs(direction.z))
        {
            // if the player is in the positive x direction, take a step right
            if (direction.x < 0)
            {
                transform.position = transform.position + Vector3.right;
            }
            // if the player is in the negative x direction, take a step left
            if (direction.x > 0)
            {
                transform.position = transform.position + Vector3.left;
            }
        }

        // A strict > gives ties to the x axis, so at most one step is taken per turn.
        if (Mathf.Abs(direction.z) > Mathf.Abs(direction.x))
        {
            // if the player is in the positive z direction, take a step forward
            if (direction.z < 0)
            {
                transform.position = transform.position + Vector3.forward;
            }
            // if the player is in the negative z direction, take a step back
            if (direction.z > 0)
            {
                transform.position = transform.position + Vector3.back;
            }
        }
    }

    // Returns vector btwn two vectors 
    public virtual Vector3 DirectionVector(Vector3 vector1, Vector3 vector2)
    {
        return vector1 - vector2;
    }
}
