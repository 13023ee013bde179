/*
 * Dims a set of tiles and a light found by names built from one colour string.
 */
using UnityEngine;

// Script to control colours of a gameObject
[System.Serializable]
public class ColourController : MonoBehaviour
{
    public string color;

    public ColourController()
    {
        color = "Red";
    }

    public virtual void Start()
    {
    }

    public virtual void Update()
    {
    }

    // Makes tile results dark and turns off the colour's light
    public virtual void makeDark()
    {
        // color + 1 concatenates, so the default "Red" finds "Red1". The other three tiles and
        // "RedLight" follow the same naming, and each must exist in the scene.
        GameObject.Find(color + 1).GetComponent<MeshRenderer>().material = (Material)Resources.Load("Materials/No Name");
        GameObject.Find(color + 2).GetComponent<MeshRenderer>().material = (Material)Resources.Load("Materials/No Name");
        GameObject.Find(color + 3).GetComponent<MeshRenderer>().material = (Material)Resources.Load("Materials/No Name");
        GameObject.Find(color + 4).GetComponent<MeshRenderer>().material = (Material)Resources.Load("Materials/No Name");


        GameObject.Find(color + "Light").GetComponent<Light>().intensity = 0;
    }
}
