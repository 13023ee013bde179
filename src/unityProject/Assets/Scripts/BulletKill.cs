using UnityEngine;

[System.Serializable]
public class BulletKill : MonoBehaviour
{
    public int frames;

    public BulletKill()
    {
    }

    public virtual void Start()
    {
    }

    public virtual void Update()
    {
        // Kills bullet components after 90 frames 
        frames++;
        // Lifetime is counted in frames, not seconds, so it varies with frame rate. The object
        // goes on the 91st Update.
        if ((frames) > 90)
        {
            Destroy(gameObject);
        }
    }

    // Destroys bullet object once it collides with something 
    public virtual void OnCollisionEnter(Collision other)
    {
        Destroy(gameObject);
    }
}
