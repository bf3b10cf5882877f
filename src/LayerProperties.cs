/*
 * Reapplies the sorting layer and order to the MeshRenderer every frame, so changes to the two
 * fields take effect while the game runs.
 */
using UnityEngine;

public class LayerProperties : MonoBehaviour 
{
	public string sortingLayerName = "Default";
	public int sortingOrder = 1;

	// Update is called once per frame
	void Update () 
	{
		this.GetComponent<MeshRenderer>().sortingLayerName = sortingLayerName;
		this.GetComponent<MeshRenderer>().sortingOrder = sortingOrder;

	}
}
