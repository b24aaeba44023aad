/*
 * How a target scores a hit: by the ring under the hit point, or by its fixed score.
 */
public enum ShootingTargetType
{
    Ring, //score by the ring under the hit point
    Mesh, //score by the target's fixed score
}
