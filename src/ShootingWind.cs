/*
 * A serializable wind setting made of a direction vector and an intensity.
 */
using UnityEngine;

[System.Serializable]
public class ShootingWind
{
    public Vector3 direction;
    public float intensity;
}
