/*
 * On start, builds a quad from the inspector vertices and puts it on a new object with a renderer.
 */
using UnityEngine;

public class CreateSimpleMesh : MonoBehaviour {
	
	public Vector3 []vertices;		
	void Start () 
	{
		Mesh mesh			=	new Mesh();
		mesh.vertices		=	vertices;
		Vector3 []	normals	=	new Vector3[vertices.Length];
		for (int i = 0; i < normals.Length; i++) {normals[i]=Vector3.forward;}
		mesh.normals		=	normals;
		// These are two triangles over vertices 0 to 3, so vertices needs at least four entries.
		int []triangles		=	new int[]{0,1,3,1,2,3};
		mesh.triangles		=	triangles;
		GameObject meshObject	=	new GameObject("MEsh");
		meshObject.AddComponent<MeshFilter>().mesh	=	mesh;
		meshObject.AddComponent<MeshRenderer>();
	}
	void Update () {
	
	}
}
