/*
 * Tracks which colour number sits in each of six cube slots and turns the cube. Rotate runs as a
 * coroutine: it permutes currentRotation and the Player's Movement.Ammo with the matrix for the
 * chosen direction. It then turns the object named "GameObject" 90 degrees in two 45-degree steps
 * 0.3 seconds apart while moving the Player. CameraControl's play input stays off until the second
 * step. VectorMultiplication does each permutation as a 6x6 matrix times a vector, and
 * LaserShooter later reads currentRotation to choose a shot colour.
 */
using UnityEngine;
using System;
using System.Collections;
using Boo.Lang;
using Boo.Lang.Runtime;
using UnityScript.Lang;

[Serializable]
public class Rotation : MonoBehaviour
{
	public UnityScript.Lang.Array rotateUp;
	public UnityScript.Lang.Array rotateDown;
	public UnityScript.Lang.Array rotateRight;
	public UnityScript.Lang.Array rotateLeft;
	public UnityScript.Lang.Array currentRotation;
	public UnityScript.Lang.Array rotToPerform;
	public Rotation()
	{
		// Each table is a 6x6 permutation matrix stored row by row: row j holds a single 1 at the
		// column whose entry moves to slot j. In rotateUp, row 0 has its 1 at column 5, so after
		// an up rotation slot 0 takes what slot 5 held.
		rotateUp = new UnityScript.Lang.Array(new object[]{new int[]{0, 0, 0, 0, 0, 1}, new int[]{0, 1, 0, 0, 0, 0}, new int[]{1, 0, 0, 0, 0, 0}, new int[]{0, 0, 0, 1, 0, 0}, new int[]{0, 0, 1, 0, 0, 0}, new int[]{0, 0, 0, 0, 1, 0}});
		rotateDown = new UnityScript.Lang.Array(new object[]{new int[]{0, 0, 1, 0, 0, 0}, new int[]{0, 1, 0, 0, 0, 0}, new int[]{0, 0, 0, 0, 1, 0}, new int[]{0, 0, 0, 1, 0, 0}, new int[]{0, 0, 0, 0, 0, 1}, new int[]{1, 0, 0, 0, 0, 0}});
		rotateRight = new UnityScript.Lang.Array(new object[]{new int[]{1, 0, 0, 0, 0, 0}, new int[]{0, 0, 1, 0, 0, 0}, new int[]{0, 0, 0, 1, 0, 0}, new int[]{0, 0, 0, 0, 0, 1}, new int[]{0, 0, 0, 0, 1, 0}, new int[]{0, 1, 0, 0, 0, 0}});
		rotateLeft = new UnityScript.Lang.Array(new object[]{new int[]{1, 0, 0, 0, 0, 0}, new int[]{0, 0, 0, 0, 0, 1}, new int[]{0, 1, 0, 0, 0, 0}, new int[]{0, 0, 1, 0, 0, 0}, new int[]{0, 0, 0, 0, 1, 0}, new int[]{0, 0, 0, 1, 0, 0}});
	}

	public virtual void Start()
	{
		// Slot k starts with colour number k+1; the array is created here in Start, so it exists
		// only once Start has run.
		currentRotation = new UnityScript.Lang.Array(new object[]{1, 2, 3, 4, 5, 6});
	}

	public virtual void Update()
	{
		
	}

	/// <summary>
	/// Only "right", "left", "up" and "down" move anything; any other value skips all four
	/// branches, but the thud still plays at the end.
	/// </summary>
	public virtual IEnumerator Rotate(object direction)
	{
		AudioClip thudSound = (AudioClip)Resources.Load("Thud_Sound");
		if (RuntimeServices.EqualityOperator(direction, "right"))
		{
			GameObject.Find("Main Camera").GetComponent<CameraControl>().playInputAvailable = false;
			rotToPerform = rotateRight;
			// The logical state changes at once, before the visible turn, and Ammo is permuted
			// with the same matrix so its slots stay aligned with currentRotation.
			currentRotation = VectorMultiplication(currentRotation, rotToPerform);
			GameObject.Find("Player").GetComponent<Movement>().Ammo = VectorMultiplication(GameObject.Find("Player").GetComponent<Movement>().Ammo, rotToPerform);
			GameObject.Find("GameObject").transform.Rotate(0f, 0f, 45f, Space.World);
			// The two Player offsets add up to (-1, 0, 0): halfway through, the Player is raised
			// by √2/2, so it follows an arc and ends one unit to the left at its starting height.
			GameObject.Find("Player").transform.position = GameObject.Find("Player").transform.position + new Vector3(-0.5f, Mathf.Sqrt(2f) / 2f, 0f);
			yield return new WaitForSeconds(0.3f);
			GameObject.Find("GameObject").transform.Rotate(0f, 0f, 45f, Space.World);
			GameObject.Find("Player").transform.position = GameObject.Find("Player").transform.position + new Vector3(-0.5f, -Mathf.Sqrt(2f) / 2f, 0f);
			// Input comes back only after the second half-turn, so it stays off through the whole
			// 0.3 second wait.
			GameObject.Find("Main Camera").GetComponent<CameraControl>().playInputAvailable = true;
		}
		else if (RuntimeServices.EqualityOperator(direction, "left"))
		{
			GameObject.Find("Main Camera").GetComponent<CameraControl>().playInputAvailable = false;
			rotToPerform = rotateLeft;
			currentRotation = VectorMultiplication(currentRotation, rotToPerform);
			GameObject.Find("Player").GetComponent<Movement>().Ammo = VectorMultiplication(GameObject.Find("Player").GetComponent<Movement>().Ammo, rotToPerform);
			GameObject.Find("GameObject").transform.Rotate(0f, 0f, -45f, Space.World);
			GameObject.Find("Player").transform.position = GameObject.Find("Player").transform.position + new Vector3(0.5f, Mathf.Sqrt(2f) / 2f, 0f);
			yield return new WaitForSeconds(0.3f);
			GameObject.Find("GameObject").transform.Rotate(0f, 0f, -45f, Space.World);
			GameObject.Find("Player").transform.position = GameObject.Find("Player").transform.position + new Vector3(0.5f, -Mathf.Sqrt(2f) / 2f, 0f);
			GameObject.Find("Main Camera").GetComponent<CameraControl>().playInputAvailable = true;
		}
		else if (RuntimeServices.EqualityOperator(direction, "up"))
		{
			GameObject.Find("Main Camera").GetComponent<CameraControl>().playInputAvailable = false;
			rotToPerform = rotateUp;
			currentRotation = VectorMultiplication(currentRotation, rotToPerform);
			GameObject.Find("Player").GetComponent<Movement>().Ammo = VectorMultiplication(GameObject.Find("Player").GetComponent<Movement>().Ammo, rotToPerform);
			GameObject.Find("GameObject").transform.Rotate(-45f, 0f, 0f, Space.World);
			GameObject.Find("Player").transform.position = GameObject.Find("Player").transform.position + new Vector3(0f, Mathf.Sqrt(2f) / 2f, -0.5f);
			yield return new WaitForSeconds(0.3f);
			GameObject.Find("GameObject").transform.Rotate(-45f, 0f, 0f, Space.World);
			GameObject.Find("Player").transform.position = GameObject.Find("Player").transform.position + new Vector3(0f, -Mathf.Sqrt(2f) / 2f, -0.5f);
			GameObject.Find("Main Camera").GetComponent<CameraControl>().playInputAvailable = true;
		}
		else if (RuntimeServices.EqualityOperator(direction, "down"))
		{
			GameObject.Find("Main Camera").GetComponent<CameraControl>().playInputAvailable = false;
			rotToPerform = rotateDown;
			currentRotation = VectorMultiplication(currentRotation, rotToPerform);
			GameObject.Find("Player").GetComponent<Movement>().Ammo = VectorMultiplication(GameObject.Find("Player").GetComponent<Movement>().Ammo, rotToPerform);
			GameObject.Find("GameObject").transform.Rotate(45f, 0f, 0f, Space.World);
			GameObject.Find("Player").transform.position = GameObject.Find("Player").transform.position + new Vector3(0f, Mathf.Sqrt(2f) / 2f, 0.5f);
			yield return new WaitForSeconds(0.3f);
			GameObject.Find("GameObject").transform.Rotate(45f, 0f, 0f, Space.World);
			GameObject.Find("Player").transform.position = GameObject.Find("Player").transform.position + new Vector3(0f, -Mathf.Sqrt(2f) / 2f, 0.5f);
			GameObject.Find("Main Camera").GetComponent<CameraControl>().playInputAvailable = true;
		}
		GameObject.Find("Cube").GetComponent<AudioSource>().PlayOneShot(thudSound);
	}

	public virtual UnityScript.Lang.Array VectorMultiplication(UnityScript.Lang.Array vector, UnityScript.Lang.Array RotToPerform)
	{
		// Computes ans[j] as the sum over i of vector[i] * RotToPerform[j][i]; with a permutation
		// row this copies one entry. For rotateRight on {1,2,3,4,5,6}, the rows pick columns
		// 0,2,3,5,4,1, giving {1,3,4,6,5,2}.
		UnityScript.Lang.Array ans = new int[6];
		int sum;
		
		int j;
		UnityScript.Lang.Array Rrow;
		
		int i;
		int v;
		int u;
		IEnumerator rows;
		// Builtins.range(0, 6) yields 0 through 5, so both loops visit all six slots, and vector
		// and every matrix row need at least six entries.
		for (rows = UnityRuntimeServices.GetEnumerator(Builtins.range(0, 6)); rows.MoveNext(); UnityRuntimeServices.Update(rows, j))
		{
			j = RuntimeServices.UnboxInt32(rows.Current);
			sum = 0;
			// Rows are stored as int[] and are coerced to an Array before being indexed.
			Rrow = (UnityScript.Lang.Array) RuntimeServices.Coerce(RotToPerform[j], typeof(UnityScript.Lang.Array));
			UnityRuntimeServices.Update(rows, j);
			
			IEnumerator columns;
			for (columns = UnityRuntimeServices.GetEnumerator(Builtins.range(0, 6)); columns.MoveNext(); )
			{
				i = RuntimeServices.UnboxInt32(columns.Current);
				v = RuntimeServices.UnboxInt32(vector[i]);
				UnityRuntimeServices.Update(columns, i);
				u = RuntimeServices.UnboxInt32(Rrow[i]);
				UnityRuntimeServices.Update(columns, i);
				sum += v * u;
			}
			ans[j] = sum;
		}
		return ans;
	}
}
