/*
 * Declares a field for an array of points and a constructor that takes such an array.
 */
using UnityEngine;

public class CurveEquation
{


    Vector3[] v1;

    public CurveEquation(Vector3[] v)
    {

    }
}
