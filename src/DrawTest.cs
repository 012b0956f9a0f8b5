/*
 * Records the mouse path while the left button is held, drawing it live with a LineRenderer, and
 * on Space closes the recorded outline and turns it into a flat mesh on a new GameObject. The
 * points list and index counter carry the path from the drawing step to the meshing step.
 */
using UnityEngine;
using System.Collections.Generic;

public class DrawTest : MonoBehaviour {
	
	private LineRenderer lineRenderer;
	private int index;
	List<Vector2> points = new List<Vector2>();
	
	void Start () 
	{
		lineRenderer = GetComponent<LineRenderer>();
		index = 0;
	}
	
	void Update () 
	{
		if(Input.GetMouseButton(0))
		{
			// The point is taken 10 units along the camera ray through the cursor, so it sits at a
			// fixed distance from the camera.
			Vector3 mousePos = Camera.main.ScreenPointToRay(Input.mousePosition).GetPoint(10);
			
			lineRenderer.SetVertexCount(index + 1);
			lineRenderer.SetPosition(index, mousePos);
			points.Add(new Vector2(mousePos.x, mousePos.y));
			index++;
		}
		
		if(Input.GetKeyDown(KeyCode.Space) && points.Count > 0)
		{points.Add(points[0]);
			Vector2[] array = points.ToArray();
			Triangulator tr = new Triangulator(array);
			int[] indices = tr.Triangulate();
			
			// create the Vector3 vertices
			Vector3[] vertices = new Vector3[array.Length];
			for (int i=0; i<vertices.Length; i++) {
				// The Vector2 points carry no depth, so the mesh lies flat at z = 0.
				vertices[i] = new Vector3(array[i].x, array[i].y, 0);
			}
			
			// create the mesh
			Mesh msh = new Mesh();
			msh.vertices = vertices;
			msh.triangles = indices;
			msh.RecalculateNormals();
			msh.RecalculateBounds();
			
			// set up game object with mesh;
			GameObject theObj = new GameObject("mesh");
			theObj.AddComponent(typeof(MeshRenderer));
			MeshFilter filter = theObj.AddComponent(typeof (MeshFilter)) as MeshFilter;
			filter.mesh = msh;
		}	
	}
}
