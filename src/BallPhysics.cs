/*
 * Moves the ball along a parabola y = A z² + B z + C, fitted through a start, a midpoint and a
 * destination, while x and z advance at a constant speed. Until the first ground contact, height
 * follows the ball's own z. After contact, reverse is set and height is read from a separate z
 * that runs backwards from the contact point, so the ball retraces the arc as a bounce while still
 * moving forward.
 */
using UnityEngine;


public class BallPhysics
{
	Vector3 Destination;
	Transform Target;		
	Vector3 Direction;		
	float SpeedOfMotion;	
	float A,B,C;
	public bool reverse;
	float z;
	float idealZ;
	public BallPhysics ( Vector3 [] points, Transform _target, float speed )
	{
		Solver ( Vector3ToEquation ( points [0]), Vector3ToEquation ( points [1]), Vector3ToEquation ( points [2]));
		Target		=	_target;
		Destination		=	points[2];
		// Speed is scaled by 10 and clamped to 7..20. For example, 0.5 gives 7, 1.2 gives 12 and 3
		// gives 20, while -999 gives 100.
		float motionSpeed	=	speed*10;
		if(speed==-999)
		{
			motionSpeed		=	100;
		}
		else if( motionSpeed<7)
		{
			motionSpeed		=	7;
		}
		else if(motionSpeed>20)
		{
			motionSpeed		=	20;
		}
		SpeedOfMotion	=	motionSpeed;
		Direction	=	( Destination-points[0] ).normalized;
		Direction.y	=	0;
		reverse		=	false;
	}
	/// <summary>
	/// Eliminates the first unknown from the rows a·A + b·B + c·C = d. The three z values must
	/// differ, or the divisors become zero.
	/// </summary>
	void Solver ( Equation p, Equation q, Equation r )
	{
		q.b			=	p.a*q.b-q.a*p.b;
		q.c			=	p.a*q.c-q.a*p.c;
		q.d			=	p.a*q.d-q.a*p.d;
		
		r.b			=	p.a*r.b-r.a*p.b;
		r.c			=	p.a*r.c-r.a*p.c;
		r.d			=	p.a*r.d-r.a*p.d;
		
		
		C			=	(r.b*q.d-q.b*r.d)/(r.b*q.c-q.b*r.c);
		B			=	(q.d-q.c*C)/q.b;
		A			=	(p.d-p.c*C-p.b*B)/p.a;
	}
	
	Equation Vector3ToEquation ( Vector3 v )
	{
		return new Equation ( v.z*v.z, v.z, 1, v.y );
	}
	
	float GetHeight ( float z )
	{
		return ( A*z*z+B*z+C );
	}
	public void Evaluate ()
	{
		Vector3  tmp			=	Target.position;
		// With swing on, the x step is scaled by 5·sin|z|, so the ball weaves sideways as z
		// changes.
		tmp.x					+=	(Direction.x*Time.deltaTime*SpeedOfMotion*(BallController.swingPowerActivated?(Mathf.Sin(Mathf.Abs(tmp.z))*5):1));
		tmp.z					+=	Direction.z*Time.deltaTime*SpeedOfMotion;
    if(!reverse){
    tmp.y					=	GetHeight ( tmp.z );}
		else{tmp.y=	GetHeight ( z-=Direction.z*Time.deltaTime*SpeedOfMotion );}
		if(tmp.z>10.86503f)
		{
      	BallController.Instance.doSimuate=false;
		}
		// At contact this step's move is dropped. The first contact stores z and reports the
		// bounce; later contacts rewind z to that stored value.
		if(tmp.y<0.13f)
		{
			tmp.y						=	0.13f;
			BallController.Instance.ballTheme.RevertToNormal();
			if(!reverse)
			{
				this.idealZ=z=Target.position.z;
				GameController.Instance.CheckBallBouncePosition(Target.position);
			}
			else
			{
				this.z=this.idealZ;
			}
			reverse					=	true;
			return;
		}
		Target.position				=	tmp;
	}
}
