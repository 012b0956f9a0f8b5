/*
 * Moves a transform toward a destination one frame at a time, at a constant speed derived from a
 * target time, bending the vertical part of the step with curves held by BallController's
 * singleton. The constructor captures the start position and launch direction. CircularSmoothMove
 * only returns the next position, so the caller must call it each frame and apply the result to
 * the target. Reverse switches to a bounce along the launch direction reflected off a surface
 * normal.
 */
using UnityEngine;

public class CircularSmooth {

    private Vector3 _Destination;
    private Transform _Target;
    private float _constantSpeed;
    private float _targetTime;
    private float _inverseTargetTime;
    private float actualDistanceDuringShoot;
    private float inverseActualDistanceDuringShoot;
    private float speed;
    private float timeShooted;
    private bool doReverse;
    private Vector3 reverseDirection;

    private float timeReverseStarted;

    private Vector3 launchDirection;
    private CurveEquation curveEquation;

    public CircularSmooth(Vector3 Destination, Transform Target, float targetTime)
    {

        curveEquation = new CurveEquation(new Vector3[] { Target.position });

        _Destination = Destination;
        _Target = Target;
        _targetTime = targetTime;
        _inverseTargetTime = 1.0f / _targetTime;

        doReverse = false;

        launchDirection = (Destination - _Target.position).normalized;

        actualDistanceDuringShoot = SimpleDistance(Destination, Target.position);
       
        inverseActualDistanceDuringShoot = 1 / actualDistanceDuringShoot;

        timeShooted = Time.time;

        // Speed is distance over target time: 10 units over 2 seconds gives 5 units per second,
        // applied each frame scaled by deltaTime.
        speed = Vector3.Distance(_Target.position, _Destination)/_targetTime;


    }

    public void Reverse(Vector3 normal)
    {
        reverseDirection =  Vector3.Reflect(launchDirection, normal);

        timeReverseStarted = Time.time;

        doReverse = true;
    }

    float Abs(float _value)
    {
        return _value < 0 ? -_value : _value;
    }

    /// <summary>
    /// Sum of the per-axis absolute differences; from (0,0,0) to (3,0,4) gives 7.
    /// </summary>
    float SimpleDistance(Vector3 v1, Vector3 v2)
    {
        return Abs(v1.x - v2.x) + Abs(v1.y - v2.y) + Abs(v1.z - v2.z);
    }

    float yFactor()
    {
        return 1 - SimpleDistance(_Destination, _Target.position) * inverseActualDistanceDuringShoot;
    }

    /// <summary>
    /// The circular move.
    /// </summary>
    /// <returns>
    /// The move.
    /// </returns>
    public Vector3 CircularSmoothMove()
    {
        if (doReverse)
        {
            
            Vector3 normalDirection = reverseDirection;
            
            // bounceCurve is sampled by seconds since Reverse; a value of 1 removes vertical
            // motion, 0 keeps the full reflected y.
            normalDirection.y *= 1 - BallController.Instance.bounceCurve.Evaluate(Time.time - timeReverseStarted);
            
            return _Target.position + normalDirection * speed * Time.deltaTime;
        }

        // The direction is recomputed each frame toward the destination, so the heading corrects
        // itself as the object moves.
        Vector3 spedDirection = _Destination - _Target.position;

        Vector3 normal = spedDirection.normalized;

        // Time since launch divided by targetTime samples the falling curve from 0 at launch to 1
        // when the target time is reached; only the y of the direction is scaled by it.
        float fallFactor = BallController.Instance.fallingCurve.Evaluate((Time.time - timeShooted) * _inverseTargetTime) ;

        normal.y *= fallFactor;
        
        return _Target.position + normal * speed * Time.deltaTime;
    }
}
