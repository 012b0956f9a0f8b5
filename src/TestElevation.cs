/*
 * Moves an object along an arc. Start fits a parabola y = A z² + B z + C through the z and y
 * values of this object, Height and Target. Update advances x and z and takes y from the curve.
 * Once y drops below the target's height, the z it samples runs backwards, so the height retraces
 * the curve while x and z keep advancing.
 */
using UnityEngine;

public struct Equation {
	public float a, b, c, d;
	public Equation(float _a, float _b, float _c, float _d) {
		a = _a;
		b = _b;
		c = _c;
		d = _d;
	}
}

public class TestElevation : MonoBehaviour {
	
	private float A, B, C;
	
	public Transform Target, Height;
	public float TimeToReach = 1.0f;
	public float calculatedSpeed;
	private bool reverse;
	
	/// <summary>
	/// Eliminates a from q and r using p, solves the remaining two equations for C, then
	/// back-substitutes for B and A. Equation is a struct, so the changes to q and r stay inside
	/// this call.
	/// </summary>
	void Solver(Equation p, Equation q, Equation r) {
		q.b = p.a*q.b - q.a*p.b;
		q.c = p.a*q.c - q.a*p.c;
		q.d = p.a*q.d - q.a*p.d;
		r.b = p.a*r.b - r.a*p.b;
		r.c = p.a*r.c - r.a*p.c;
		r.d = p.a*r.d - r.a*p.d;
		C = (r.b*q.d - q.b*r.d)/(r.b*q.c - q.b*r.c);
		B = (q.d - q.c*C)/q.b;
		A = (p.d - p.c*C - p.b*B)/p.a;
	}
	
	private Equation Vector3ToEquation(Vector3 v) {
		// A point becomes z² a + z b + 1 c = y, one row of the system Solver solves.
		return new Equation(v.z*v.z, v.z, 1.0f, v.y);
	}
	
	private float GetHeight(float z) {
		return A*z*z + B*z + C;
	}
	
	// Use this for initialization
	void Start () 
	{
		Solver(Vector3ToEquation(transform.position), 
			Vector3ToEquation(Height.position), 
			Vector3ToEquation(Target.position));
	}
	
	// Update is called once per frame
	void Update () 
	{
		Vector3 pos = transform.position;
		pos.x += Time.deltaTime * 5.0f;
		pos.z += Time.deltaTime * 40.0f;
		
		
		if(pos.y < Target.position.y)
		{
			if(!reverse)
			{
				// On the first frame below the target, the current z is saved; later frames keep z
				// decreasing from there.
				idealZ = z = transform.position.z;
			}
			else
			{
				z = idealZ; 
			}
			reverse = true;
		}
		
		if(!reverse)
		{
			pos.y = GetHeight(pos.z);
		}
		else
		{
			z -= Time.deltaTime * 40.0f;
			pos.y = GetHeight(z);
		}
		
		transform.position = pos;
	}
	
	float z;
	float idealZ;
}
