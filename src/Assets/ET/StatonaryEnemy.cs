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
		this.mesh = (object)Resources.Load("Assets/Enemy") as Mesh;
	}

	public virtual void OnTriggerEnter(Collider other)
	{
		if (((UnityEngine.Object) other.gameObject).name == "Laser")
		{
			this.health--;
			UnityEngine.Object.Destroy((UnityEngine.Object) other.gameObject);
			if (this.health == 0)
			{
				UnityEngine.Object.Destroy((UnityEngine.Object) this.gameObject);
				AudioClip clip = (AudioClip) Resources.Load("Enemy_Pop_Sound");
				GameObject.Find("Cube").GetComponent<AudioSource>().PlayOneShot(clip);
			}
		}
		if (((UnityEngine.Object) other.gameObject).name == "Player")
		{
			UnityEngine.Object.Destroy((UnityEngine.Object) other.gameObject);
		}
	}
}
