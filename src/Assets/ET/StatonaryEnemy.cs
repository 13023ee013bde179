/*
 * An enemy that stays in place and reacts to trigger contacts. A "Laser" object is destroyed and
 * costs one health, and since Start sets health to 1, the first hit removes the enemy and plays a
 * pop sound from the Cube. Touching the Player destroys the Player.
 */
using UnityEngine;
using System;
using UnityScript.Lang;

[Serializable]
public class StatonaryEnemy : MonoBehaviour
{
	public Vector3 currentPosition;
	public int health;
	public Mesh mesh;
	public StatonaryEnemy()
	{
	}
	public virtual void Start()
	{
		this.health = 1;
		this.mesh = Resources.Load("Assets/Enemy") as Mesh;
	}

	public virtual void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.name == "Laser")
		{
			this.health--;
			UnityEngine.Object.Destroy(other.gameObject);
			if (this.health == 0)
			{
				UnityEngine.Object.Destroy(this.gameObject);
				AudioClip clip = (AudioClip) Resources.Load("Enemy_Pop_Sound");
				GameObject.Find("Cube").GetComponent<AudioSource>().PlayOneShot(clip);
			}
		}
		if (other.gameObject.name == "Player")
		{
			UnityEngine.Object.Destroy(other.gameObject);
		}
	}
}
