/*
 * Fires coloured laser bolts. Shoot looks up the colour number that Rotation keeps for a given
 * slot. It then builds a moving, lit capsule in that colour at the Player, darkens the matching
 * coloured side and plays a shot sound from the Player. Start must run before Shoot, since Start
 * loads the bullet mesh that Shoot assigns.
 */
using UnityEngine;
using System;
using Boo.Lang.Runtime;
using UnityScript.Lang;

[Serializable]
public class LaserShooter : MonoBehaviour
{
	public Mesh mesh;
	/// <summary>
	/// Six RGBA colours indexed by colour number minus one, so number 1 is red (1,0,0,1) and number
	/// 6 is cyan (0,1,1,1); Shoot's branches compare against these same values, so one of them
	/// matches whenever the number is 1 to 6.
	/// </summary>
	public UnityScript.Lang.Array colours;
	public LaserShooter()
	{
		this.colours = new UnityScript.Lang.Array(new object[]{new Vector4(1f, 0f, 0f, 1f), new Vector4(1f, 0f, 1f, 1f), new Vector4(0f, 1f, 0f, 1f), new Vector4(1f, 1f, 0f, 1f), new Vector4(0f, 0f, 1f, 1f), new Vector4(0f, 1f, 1f, 1f)});
	}

	public virtual void Start()
	{
		this.mesh = (Mesh) Resources.Load("Models/bullet", typeof(Mesh));
	}

	public virtual void Update()
	{
		
	}

	public virtual void Shoot(int i, float x, float z, int direction)
	{
		// i is 1-based: i = 1 reads slot 0 of currentRotation, and the number found there, 1 to 6,
		// picks both the colour and the material.
		int colourIndex = RuntimeServices.UnboxInt32(GameObject.Find("Cube").GetComponent<Rotation>().currentRotation[i - 1]);
		// The name "Laser" is what StatonaryEnemy checks on contact to count a hit.
		GameObject go = new GameObject("Laser", new Type[]{typeof(CapsuleCollider), typeof(MeshFilter), typeof(MeshRenderer), typeof(Rigidbody), typeof(Light)});
		Vector4 colour = (Vector4) this.colours[colourIndex - 1];
		if (colour == (new Vector4(1f, 0f, 0f, 1f)))
		{
			GameObject.Find("RedSide").GetComponent<ColourController>().makeDark();
		}
		else if (colour == (new Vector4(1f, 0f, 1f, 1f)))
		{
			GameObject.Find("PinkSide").GetComponent<ColourController>().makeDark();
		}
		else if (colour == (new Vector4(0f, 1f, 0f, 1f)))
		{
			GameObject.Find("GreenSide").GetComponent<ColourController>().makeDark();
		}
		else if (colour == (new Vector4(1f, 1f, 0f, 1f)))
		{
			GameObject.Find("YellowSide").GetComponent<ColourController>().makeDark();
		}
		else if (colour == (new Vector4(0f, 0f, 1f, 1f)))
		{
			GameObject.Find("BlueSide").GetComponent<ColourController>().makeDark();
		}
		else if (colour == (new Vector4(0f, 1f, 1f, 1f)))
		{
			GameObject.Find("CyanSide").GetComponent<ColourController>().makeDark();
		}
		go.GetComponent<CapsuleCollider>().height = 1.5f;
		go.GetComponent<CapsuleCollider>().radius = 0.05f;
		go.GetComponent<CapsuleCollider>().direction = 1;
		go.GetComponent<CapsuleCollider>().isTrigger = false;
		go.transform.position = GameObject.Find("Player").transform.position + new Vector3(0f, 0f, 0f);
		go.GetComponent<Rigidbody>().useGravity = false;
		go.GetComponent<Light>().color = colour;
		go.GetComponent<Light>().type = LightType.Point;
		go.GetComponent<Light>().intensity = 1;
		go.GetComponent<Light>().range = 20;
		go.GetComponent<MeshFilter>().mesh = this.mesh;
		// A colour number of 3 loads "Materials/Ammo3".
		go.GetComponent<MeshRenderer>().material = (Material) Resources.Load("Materials/Ammo" + colourIndex);
		go.GetComponent<Rigidbody>().velocity = new Vector3(x, 0f, z);
		go.AddComponent(typeof(BulletKill));
		// Direction 1 or -1 both turn the capsule 90 degrees about Y, 0 leaves it unturned and 2
		// turns it 180.
		go.transform.Rotate(0f, (90 * Mathf.Abs(direction)), 0f);
		AudioClip clip = (AudioClip) Resources.Load("Laser_Shoot_Sound");
		GameObject.Find("Player").GetComponent<AudioSource>().volume = 0.2f;
		GameObject.Find("Player").GetComponent<AudioSource>().PlayOneShot(clip);
	}
}
