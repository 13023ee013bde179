using UnityEngine;

// Add the ammo prefab onto the enemy 
// Yellow cube
// Position it so it stays outside of the body of the enemy

// If collision with player is detected, play a sound, and then destory
[System.Serializable]
public class Ammo : MonoBehaviour
{
    public AudioClip pickupSound;

    public Ammo()
    {
    }

    public virtual void Start()
    {
        pickupSound = Resources.Load("Ammo_Pick_Sound") as AudioClip;
    }

    public virtual void OnTriggerEnter(Collider other)
    {
        // Pickup matches on the exact object name, so the player object must be named "Player" or
        // nothing is collected.
        if (other.gameObject.name == "Player")
        {
            // Set sound to correct type 
            GameObject.Find("Player").GetComponent<AudioSource>().volume = 0.2f;
            // The clip plays on the player's AudioSource because this object is destroyed at the
            // end of the frame.
            GameObject.Find("Player").GetComponent<AudioSource>().PlayOneShot(pickupSound);

            // ammo script 
            GameObject.Find("Player").GetComponent<Movement>().ReplenishAmmo();

            Destroy(gameObject);
        }
    }
}
