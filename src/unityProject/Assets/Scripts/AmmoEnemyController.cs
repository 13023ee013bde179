using UnityEngine;

// Controls enemies that just give you ammo
[System.Serializable]
public class AmmoEnemyController : MonoBehaviour
{
    public Vector3 currentPosition;
    public int health;
    public Mesh mesh;

    public AmmoEnemyController()
    {
    }

    public virtual void Start()
    {
        health = 1;
        // This mesh goes to the ammo pack spawned on death. The enemy's own mesh is not changed.
        mesh = (Mesh)Resources.Load("Models/bullet", typeof(Mesh));
    }

    public virtual void Update()
    {
        // TakeTurn reads this cached position, not transform.position, so it sees where the enemy
        // stood at the last Update.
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

            // If health is 0 kill self
            if (health == 0)
            {
                // Create ammo object
                GameObject ammoPack = new GameObject("AmmoPack", typeof(SphereCollider), typeof(MeshFilter), typeof(MeshRenderer), typeof(Rigidbody), typeof(Light), typeof(Ammo));
                ammoPack.GetComponent<SphereCollider>().radius = 0.25f;
                ammoPack.transform.position = transform.position;
                // It is a trigger so the player passes into it and Ammo.OnTriggerEnter fires
                // instead of a physical bounce.
                ammoPack.GetComponent<SphereCollider>().isTrigger = true;

                // Without gravity the pack stays where the enemy died.
                ammoPack.GetComponent<Rigidbody>().useGravity = false;
                ammoPack.GetComponent<Light>().color = new Vector4(1, 1, 1, 0.5f);
                ammoPack.GetComponent<Light>().type = LightType.Directional;
                ammoPack.GetComponent<Light>().intensity = 2;
                ammoPack.GetComponent<Light>().range = 1;
                ammoPack.GetComponent<Light>().transform.rotation = Quaternion.Euler(new Vector3(90, 0, 0));
                ammoPack.GetComponent<MeshFilter>().mesh = mesh;
                ammoPack.GetComponent<MeshRenderer>().material = (Material)Resources.Load("Materials/Ammo");

                // Remove enemy
                Destroy(gameObject);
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
        // Direction is enemy minus player, so a negative component means the player lies on the
        // positive side. Example: enemy (0,0,0), player (3,0,1) gives (-3,0,-1), so the enemy
        // steps right.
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

        // A strict > gives ties to the x axis, so at most one step is taken per turn. If both
        // components are 0 the enemy stays put.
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
