/*
 * A shop item that spawns bullets from its prefab and plays the fire sound. It also shows or hides
 * the hand model and keeps the object on layer 8.
 */
using UnityEngine;

/// <summary>
/// 场景射击游戏枪械
/// </summary>
public class ShootingGun : ShootingItem
{
    [Header("GunSetting")]
    public Transform firePosition;//子弹出现位置
    public Transform redDotPosition;
    public ShootingBullet bullet;//子弹
    [Header("Hand")]
    public Transform hand;//手
    public ShootingPropertyValue power = new ShootingPropertyValue();//枪械威力
    [Header("AudioSetting")]
    public Cyvotor_AudioSetting loadBulletAudio = new Cyvotor_AudioSetting();//装弹音效
    public Cyvotor_AudioSetting toAimAudio = new Cyvotor_AudioSetting();//指向目标音效
    public Cyvotor_AudioSetting fireAudio = new Cyvotor_AudioSetting();//开火音效

    /// <summary>
    /// 开火
    /// </summary>
    public ShootingBullet Fire(FireData fireData)
    {
        // A null fireData ends the call before anything is spawned or played, and the caller gets
        // null.
        if (fireData == null)
            return null;

        //创建子弹
        GameObject item = Instantiate(bullet.gameObject);
        ShootingBullet createBullet = item.GetComponent<ShootingBullet>();
        createBullet.transform.position = fireData.firePosition;
        // The bullet is placed at the fire position and turned toward the first hit position, then
        // its own Fire receives the same data.
        createBullet.transform.LookAt(fireData.GetHitPosition(0));
        createBullet.Fire(fireData);
        //播放开火音效
        Cyvotor_AudioManager.inter.Play(fireAudio);

        return createBullet;
    }

    /// <summary>
    /// 隐藏枪手
    /// </summary>
    public void HideHand()
    {
        hand.gameObject.SetActive(false);
    }

    public void ShowHand()
    {
        hand.gameObject.SetActive(true);
    }

    void OnTransformChildrenChanged()
    {
        // Unity calls this when children are added or removed, and the layer is set to 8 again
        // each time.
        Cyvotor_Tools.SetLayer(gameObject, 8);
    }
}
