using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Tracks the objects currently overlapping the weapon trigger. An object may appear twice if it
/// has several colliders.
/// </summary>
public class WeaponHitbox : MonoBehaviour {
    public List<GameObject> objects = new List<GameObject>();

    // Use this for initialization
    void Start () {
	    
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnTriggerEnter2D(Collider2D collision)
    {
        objects.Add(collision.gameObject);
    }

    void OnTriggerExit2D(Collider2D collision)
    {

        // Removes one matching entry per exit.
        objects.Remove(collision.gameObject);
    }
}
