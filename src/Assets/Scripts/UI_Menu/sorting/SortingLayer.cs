using UnityEngine;

public class SortingLayer : MonoBehaviour {

	public string sortingLayerName="Default";
	public int sortingOrder;

	private MeshRenderer myRenderer;
	// Use this for initialization
	void Awake () {
		myRenderer = gameObject.GetComponent<MeshRenderer>();
	}
	
	// Update is called once per frame
	void Update () {
		// Applied every frame, so edits to either field take effect while running.
		myRenderer.sortingLayerName = sortingLayerName;
		myRenderer.sortingOrder = sortingOrder;
	}
}
