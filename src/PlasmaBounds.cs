using UnityEngine;

public class PlasmaBounds : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
		MeshFilter q=GetComponent<MeshFilter>();
		
		
		Bounds b=q.mesh.bounds;
		
		
		// Culling uses these bounds. Growing them to contain local (0,100,0) keeps the mesh drawn
		// whenever that region is in view.
		b.Encapsulate(new Vector3(0f,100f,0f));
		
		q.mesh.bounds=b;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
