/*
 * Computes where a hit ball should land on the pitch from a swipe direction and speed; Init must
 * run first to set the pitch length from StartZ and EndZ.
 */
using System;
using UnityEngine;


[Serializable]
public class HitParameters
{


    public float StartZ;

    public float EndZ;

    public float width;

    public Vector3 Center;

    float lengthOfPitch;

    public Vector3 Destination;

    public Vector3 MidPoint;

    public float TimeItShouldTake;

    public void Init()
    {
        lengthOfPitch = Mathf.Abs(EndZ - StartZ);
    }

    public void CalculateParameters(Vector2 direction, float speed, bool opp)
    {

            if (speed < 0)
                speed *= -1;


            speed = speed > 2 ? 2 : speed;

            Vector3 forwardVector = Vector3.forward;

            // Speed is made positive, capped at 2 and added to a fifth of the pitch length, and
            // opp flips the sign: with a 20-unit pitch and speed 3, z is 4 + 2 = 6, or -6 for opp.
            forwardVector.z = ((lengthOfPitch / 5) + speed) * (opp ? -1 : 1);




            forwardVector.x = direction.x * width + BallController.Instance.myTransform.position.x;

            Destination = Center + forwardVector;

            MidPoint = new Vector3(0.0f, 1.158218f + direction.y,0.1f);

          
    }
}
