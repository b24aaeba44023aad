/*
 * Holds a bullet's wind resistance as a single float.
 */
using UnityEngine;

public class ShootingBulletData
{
    public float windResistance;
}
