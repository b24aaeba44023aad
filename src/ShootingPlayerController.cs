/*
 * Drives one shooter through a per-shot state machine kept in m_gamingStatus: Update polls input
 * or an AI timer, and SetGamingStatus applies each state's one-off entry effects before raising
 * onPlayerGamingStatusChange. A human shot runs Wait, ToAim (the ToAim coroutine tweens the scope
 * and zoom), Aim, Fire, BulletFly (a slow-motion camera chase of the bullet), ShowHitPos, then
 * LoadBullet, which resets the player and asks GameController for the next round. GetFireData
 * raycasts from the main camera to build a FireData, while AI shots draw a scored ring and a
 * target point instead. ResetPlayer restores cameras, time scale and gun, and runs whenever Wait
 * is entered through SetGamingStatus.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

/// <summary>
/// Result of one shot, built by GetFireData or GetBattleFireData and handed to the gun's Fire and
/// to onFire. targetPositions[i] pairs with targets[i] and is stored in that target's local space;
/// when no target was hit, the single entry is a world-space point.
/// </summary>
public class FireData
{
    public ShootingPlayerController firePlayer;
    public List<Vector3> targetPositions = new List<Vector3>();
    public List<ShootingTarget> targets = new List<ShootingTarget>();
    /// <summary>
    /// Sum of GetRing scores over every target the ray reached; for an AI shot it is the drawn ring
    /// instead.
    /// </summary>
    public int ring = 0;
    public Vector3 firePosition = new Vector3();
    /// <summary>
    /// True whenever no target was recorded, even if a scenery point was.
    /// </summary>
    public bool isMiss
    {
        get
        {
            if (targets.Count <= 0)
            {
                return true;
            }
            return false;
        }
    }
    /// <summary>
    /// 获取子弹击中的位置
    /// </summary>
    public Vector3 GetHitPosition(int index)
    {
        // A target hit is converted back to world space through the target's current transform, so
        // the point follows a target that moved after the shot. An index that has a position but
        // no target returns that position as world space, and an index beyond both lists gives
        // Vector3.zero.
        if (index<targets.Count && index < targetPositions.Count)
        {
            return targets[index].transform.TransformPoint(targetPositions[index]);
        }
        else if (index<targetPositions.Count)
        {
            return targetPositions[index];
        }
        return Vector3.zero;
    }
}

public class ShootingPlayerController : Cyvotor_ComponentSingletonObject<ShootingPlayerController>
{
    /// <summary>
    /// Load is left for Wait on the next Update. Fire and LoadBullet each last one frame, because
    /// Update leaves them at once.
    /// </summary>
    public enum PlayerGamingStatus
    {
        Load,
        Wait,                        //等待
        ToAim,                       //瞄准中
        Aim,                         //瞄准
        Fire,                        //发射子弹
        BulletFly,                   //子弹飞行
        ShowHitPos,                  //显示击中位置
        LoadBullet,                  //装载子弹
    }

    /// <summary>
    /// Raised at the end of SetGamingStatus, after that state's entry effects. ResetPlayer's direct
    /// switch back to Wait does not raise it.
    /// </summary>
    public delegate void OnPlayerGamingStatusChange(PlayerGamingStatus changeStatus);
    public OnPlayerGamingStatusChange onPlayerGamingStatusChange;
    public delegate void OnFire(FireData data);
    /// <summary>
    /// 开火事件
    /// </summary>
    public OnFire onFire;
    public delegate void OnResetPlayer();
    public OnResetPlayer onResetPlayer;
    public delegate void OnBeingAttacked();
    public OnBeingAttacked onBeingAttacked;

    [Header("Attributes")]
    [SerializeField]
    private PlayerGamingStatus m_gamingStatus = PlayerGamingStatus.Wait;
    public PlayerGamingStatus gamingStatus
    {
        get
        {
            return m_gamingStatus;
        }
    }

    [SerializeField]
    private int m_life = 100;
    public int life
    {
        get
        {
            return m_life;
        }
    }

    [Header("Weapon")]
    public ShootingGun gunControllerPrefab;
    private ShootingGun m_gunController;
    public ShootingGun gunController
    {
        get
        {
            return m_gunController;
        }
    }
    public ShootingRedDot redDotPrefab;
    private ShootingRedDot m_redDot;
    public ShootingRedDot redDot
    {
        get
        {
            return m_redDot;
        }
    }
    public ShootingBullet bulletPrefab;

    [Header("Camera")]
    [SerializeField]
    private Camera m_mainCamera;
    public Camera mainCamera
    {
        get
        {
            return m_mainCamera;
        }
    }

    [SerializeField]
    private Camera m_gunCamera;
    public Camera gunCamera
    {
        get
        {
            return m_gunCamera;
        }
    }

    [Header("Audio")]
    public AudioSource breatheAudio;
    /// <summary>
    /// Unzoomed field of view for both cameras. The zoom tweens start from it and ResetPlayer
    /// restores it.
    /// </summary>
    private float standardField = 45;
    /// <summary>
    /// Lower limit for the scope zoom's field of view, and the value forced when useMaxZoom is set.
    /// </summary>
    private float maxZoom = 2;
    /// <summary>
    /// Bullet returned by the gun's Fire. BulletFly polls its isHit and follows its position, so it
    /// must be set before that state is entered.
    /// </summary>
    private ShootingBullet currentFireBullet;

    private FireData m_fireData;
    public FireData fireData
    {
        get
        {
            return m_fireData;
        }
    }

    /// <summary>
    /// Fraction of the human aim window still left: 1 when Aim starts, 0.75 after 5 of the 20
    /// seconds, and 0 when Update forces the shot.
    /// </summary>
    public float getAimValue
    {
        get
        {
            float value = (Time.time - aimStartTime) / aimTime;
            return 1 - value;
        }
    }

    private float aimStartTime;
    /// <summary>
    /// Seconds a human may stay in Aim before the shot fires by itself.
    /// </summary>
    private float aimTime = 20;
    /// <summary>
    /// Seconds the AI stays in Aim; AIAim replaces it with a random value between 2 and 7.
    /// </summary>
    private float aiAimTime = 5;
    /// <summary>
    /// Mouse position at the previous drag frame. changeValue accumulates the scaled drag deltas
    /// and acts as the rotation speed.
    /// </summary>
    private Vector3 inputMousePosition = Vector3.zero;
    private Vector3 changeValue = Vector3.zero;
    private Transform cameraView;
    private Transform gunRoot;
    /// <summary>
    /// Yaw and pitch built up by RotateView and kept within its clamps.
    /// </summary>
    private float rotateViewX;
    private float rotateViewY;

    private bool m_isAIControl;
    public bool isAIControl
    {
        get
        {
            return m_isAIControl;
        }
    }
    /// <summary>
    /// True only while a drag that began off the UI is in progress. Fire and ResetPlayer clear it,
    /// so a held button stops turning the view.
    /// </summary>
    private bool isRotateView;
    private Vector3 mainCameraStartPosition;

    /// <summary>
    /// Covers the same three states in which Update runs RotateView.
    /// </summary>
    public bool isPlayerControlStatus
    {
        get
        {
            if (gamingStatus == PlayerGamingStatus.Wait || gamingStatus == PlayerGamingStatus.ToAim || gamingStatus == PlayerGamingStatus.Aim)
            {
                return true;
            }
            return false;
        }
    }
    private bool m_useClearWind;
    public bool useClearWind
    {
        get
        {
            return m_useClearWind;
        }
        set
        {
            m_useClearWind = value;
        }
    }
    private bool m_useMaxZoom;
    public bool useMaxZoom
    {
        get
        {
            return m_useMaxZoom;
        }
        set
        {
            m_useMaxZoom = value;
        }
    }
    private bool m_useScoreBouns;
    public bool useScoreBouns
    {
        get
        {
            return m_useScoreBouns;
        }
        set
        {
            m_useScoreBouns = value;
        }
    }

    /// <summary>
    /// SetInstance runs first. GameController's static prefabs, when set, replace the inspector
    /// ones before anything is instantiated. The gun is spawned under CameraView/Gun with a zero
    /// local pose, the red dot under the gun's redDotPosition, and the gun receives the bullet
    /// prefab.
    /// </summary>
    void Start()
    {
        SetInstance(this);
        mainCameraStartPosition = mainCamera.transform.localPosition;
        cameraView = transform.Find("CameraView");
        if (cameraView!=null)
        {
            gunRoot = cameraView.Find("Gun");
        }
        if (GameController.gunPrefab!=null)
        {
            gunControllerPrefab = GameController.gunPrefab;
        }
        if (GameController.redDotPrefab!=null)
        {
            redDotPrefab = GameController.redDotPrefab;
        }
        if (GameController.bulletPrefab!=null)
        {
            bulletPrefab = GameController.bulletPrefab;
        }
        // Without the Gun child the object disables itself and returns before ResetPlayer, which
        // needs gunRoot, the gun and the red dot.
        if (gunRoot!=null)
        {
            GameObject go= GameObject.Instantiate(gunControllerPrefab.gameObject, gunRoot);
            go.transform.localPosition = Vector3.zero;
            go.transform.localEulerAngles = Vector3.zero;
            m_gunController = go.GetComponent<ShootingGun>();
            GameObject reddotGO= GameObject.Instantiate(redDotPrefab.gameObject, m_gunController.redDotPosition);
            reddotGO.transform.localPosition = Vector3.zero;
            reddotGO.transform.localEulerAngles = Vector3.zero;
            m_redDot = reddotGO.GetComponent<ShootingRedDot>();
            m_gunController.bullet = bulletPrefab;
        }
        else
        {
            gameObject.SetActive(false);
            Debug.LogError("Can't find GunRoot");
            return;
        }
        ResetPlayer();
    }

    /// <summary>
    /// Stores the new state first, then runs only the entry effects listed below. Load, Aim and
    /// LoadBullet have no entry effect here.
    /// </summary>
    public void SetGamingStatus(PlayerGamingStatus setStatus)
    {
        m_gamingStatus = setStatus;
        switch (setStatus)
        {
            case PlayerGamingStatus.Wait:
                // Entering Wait always goes through ResetPlayer, which also stops any running
                // ToAim or ShowHitPosition coroutine.
                ResetPlayer();
                break;
            case PlayerGamingStatus.ToAim:
                // The breathing loop plays only for a human aim.
                if (!isAIControl)
                {
                    breatheAudio.Play();
                }
                break;
            case PlayerGamingStatus.Fire:
                breatheAudio.Stop();
                break;
            case PlayerGamingStatus.BulletFly:
                // Hides the gun and drops time to 1% speed. Update then raises it toward a 5% cap
                // while the camera follows the bullet.
                gunRoot.gameObject.SetActive(false);
                Time.timeScale = 0.01f;
                Vector3 firePosition = m_gunController.firePosition.position;
                // Counts the bullets left in the level. When some remain, or the level is
                // time-limited, the camera starts just behind and left of the muzzle; for the
                // final bullet of a bullet-limited level it starts further left, up and ahead. The
                // offsets use world axes, not the gun's.
                int bulletCount = GameController.instance.gameLevel.bulletLimit - GameController.instance.gamingData.fireCount;
                Vector3 bulletTrackingPosition = new Vector3(firePosition.x, firePosition.y, firePosition.z) + Vector3.left * 0.6f + Vector3.forward * 1f + Vector3.up * 0.6f;
                if (bulletCount > 0 || GameController.instance.gameLevel.limitType == ShootingGameLimitType.Time)
                {
                    bulletTrackingPosition = new Vector3(firePosition.x, firePosition.y, firePosition.z) + Vector3.left * 0.3f + Vector3.up * 0.3f - Vector3.forward * 0.4f;
                }
                mainCamera.transform.position = bulletTrackingPosition;
                mainCamera.fieldOfView = standardField;
                break;
            case PlayerGamingStatus.ShowHitPos:
                // Places the camera 3 units from the last recorded target, along the current
                // camera-to-target line; on a miss the camera stays where the chase left it. Time
                // returns to normal before the 2-second hold, so the shake and the wait run at
                // full speed.
                if (fireData.targets.Count>0)
                {
                    Transform hitTargetTran = fireData.targets[fireData.targets.Count - 1].transform;
                    mainCamera.transform.position = hitTargetTran.position + (mainCamera.transform.position - hitTargetTran.position).normalized * 3;
                }
                Time.timeScale = 1f;
                StartCoroutine(ShowHitPosition(2f));
                break;
        }
        if (onPlayerGamingStatusChange != null)
        {
            onPlayerGamingStatusChange(setStatus);
        }
    }

    void Update()
    {
        // A time scale of exactly 0 counts as paused. The BulletFly slow motion stays above 0
        // because it only grows from 0.01.
        if (Time.timeScale == 0)
        {
            return;
        }
        switch (gamingStatus)
        {
            case PlayerGamingStatus.Load:
                SetGamingStatus(PlayerGamingStatus.Wait);
                break;
            case PlayerGamingStatus.Wait:
                // A press off the UI starts a human aim. Aim() does nothing while the AI is in
                // control.
                if (Input.GetMouseButtonDown(0))
                {
                    if (!PointerOverUI())
                    {
                        Aim();
                    }
                }
                break;
            case PlayerGamingStatus.ToAim:
                // Releasing early, or moving onto UI during the aim-in animation, cancels it.
                // Going to Wait resets the player and stops the ToAim coroutine.
                if (Input.GetMouseButtonUp(0))
                {
                    SetGamingStatus(PlayerGamingStatus.Wait);
                }
                if (PointerOverUI())
                {
                    SetGamingStatus(PlayerGamingStatus.Wait);
                }
                break;
            case PlayerGamingStatus.Aim:
                if (!isAIControl)
                {
                    // Human aim: releasing the button fires, and after aimTime seconds the shot
                    // fires anyway. fireData is recomputed every frame, so the public fireData
                    // tracks the current aim.
                    if (Time.time - aimStartTime < aimTime)
                    {
                        if (Input.GetMouseButtonUp(0))
                        {
                            SetGamingStatus(PlayerGamingStatus.Fire);
                        }
                        m_fireData = GetFireData();
                    }
                    else
                    {
                        SetGamingStatus(PlayerGamingStatus.Fire);
                    }
                }
                else
                {
                    // AI aim: the gun keeps looking at the moving target transform until the
                    // random aiAimTime has passed.
                    if (Time.time - aimStartTime >= aiAimTime)
                    {
                        SetGamingStatus(PlayerGamingStatus.Fire);
                    }
                    else
                    {
                        Transform moveTran = GameController.instance.targetSetting.moveTran;
                        if (moveTran != null)
                        {
                            gunController.transform.LookAt(moveTran);
                        }
                    }
                }
                break;
            case PlayerGamingStatus.Fire:
                // The shot is built and launched in this single frame, then BulletFly's entry
                // effects run.
                if (!isAIControl)
                {
                    Fire();
                }
                else
                {
                    AIFire();
                }
                SetGamingStatus(PlayerGamingStatus.BulletFly);
                break;
            case PlayerGamingStatus.BulletFly:
                // Grows the time scale by 5% of itself each frame and caps it at 0.05. From 0.01
                // it goes 0.0105, 0.0110 and so on, reaching the cap after about 33 frames.
                Time.timeScale += 0.05f * Time.timeScale;
                Time.timeScale = Time.timeScale > 0.05f ? 0.05f : Time.timeScale;
                if (currentFireBullet.isHit)
                {
                    SetGamingStatus(PlayerGamingStatus.ShowHitPos);
                }
                else
                {
                    Vector3 tran = currentFireBullet.transform.position;
                    float mainToPlayer= (mainCamera.transform.position - transform.position).magnitude;
                    float bulletToPlayer= (tran - transform.position).magnitude;
                    // The camera only chases once the bullet is farther from the player than the
                    // camera is. Its goal is one unit back from the bullet toward the player,
                    // lifted 0.3 and shifted 0.2 left. Time.deltaTime is scaled, so at the 0.05
                    // cap with a 1/60 s frame the camera closes about 3% of the gap per frame.
                    if (mainToPlayer< bulletToPlayer)
                    {
                        Vector3 toPosition = (transform.position - tran).normalized + tran + Vector3.up * 0.3f + Vector3.left * 0.2f;
                        mainCamera.transform.position += (toPosition - mainCamera.transform.position) * Time.deltaTime * 40;
                    }
                    mainCamera.transform.LookAt(tran);
                }
                break;
            case PlayerGamingStatus.ShowHitPos:
                // Keeps facing the last recorded target while ShowHitPosition's timer runs; a miss
                // leaves the camera as it was.
                if (fireData.targets.Count>0)
                {
                    Transform hitTargetTran = fireData.targets[fireData.targets.Count - 1].transform;
                    mainCamera.transform.LookAt(hitTargetTran);
                    break;
                }
                break;
            case PlayerGamingStatus.LoadBullet:
                // ResetPlayer runs inside SetGamingStatus(Wait) and again here, so onResetPlayer
                // is raised twice before GameController.NextRound.
                SetGamingStatus(PlayerGamingStatus.Wait);
                ResetPlayer();
                GameController.instance.NextRound();
                break;
        }
        // RotateView returns at once for the AI.
        if (gamingStatus== PlayerGamingStatus.Wait|| gamingStatus == PlayerGamingStatus.ToAim|| gamingStatus == PlayerGamingStatus.Aim)
        {
            RotateView();
        }
        // During an AI turn, the main camera keeps facing the moving target in every state except
        // the bullet chase and the hit display.
        if (isAIControl && gamingStatus != PlayerGamingStatus.BulletFly && gamingStatus != PlayerGamingStatus.ShowHitPos)
        {
            Transform moveTran = GameController.instance.targetSetting.moveTran;
            mainCamera.transform.LookAt(moveTran);
        }
    }

    private bool PointerOverUI()
    {
        // With no EventSystem in the scene nothing counts as UI, so clicks always reach the game.
        if (EventSystem.current == null)
        {
            return false;
        }
        if (EventSystem.current.IsPointerOverGameObject())
        {
            return true;
        }
        return false;
    }

    private void AIFire()
    {
        // AI shots take their FireData from GetBattleFireData instead of a raycast.
        m_fireData = GetBattleFireData();
        currentFireBullet = m_gunController.Fire(fireData);
        if (onFire!=null)
        {
            onFire(fireData);
        }
    }

    private void Fire()
    {
        m_fireData = GetFireData();
        currentFireBullet = m_gunController.Fire(fireData);
        // Stops the drag rotation so the view no longer turns during the shot.
        isRotateView = false;
        if (onFire != null)
        {
            onFire(fireData);
        }
    }

    /// <summary>
    /// Builds a human shot from the main camera's view. The ray points along the camera's forward
    /// vector scaled to 200, plus the wind reduced by the bullet prefab's windResistance
    /// percentage: with resistance 30, 70% of the wind is added. Because the wind is added to a
    /// length-200 vector, it bends the ray rather than replacing it.
    /// </summary>
    private FireData GetFireData()
    {
        m_fireData = new FireData();
        fireData.firePlayer = this;
        fireData.firePosition = m_gunController.firePosition.position;
        ShootingWind gameWind = GameController.instance.gameWind;
        Vector3 fireDirection = mainCamera.transform.forward * 200;
        if (gameWind!=null)
        {
            Vector3 wind= gameWind.direction * gameWind.intensity;
            wind *= 1 - bulletPrefab.windResistance.value / 100;
            fireDirection += wind;
        }
        Ray ray = new Ray(mainCamera.transform.position, fireDirection);
        // RaycastAll returns hits in no guaranteed order, so they are insertion-sorted by distance
        // from the camera, nearest first.
        RaycastHit[] raycastHits = Physics.RaycastAll(ray);
        if (raycastHits.Length>0)
        {
            List<RaycastHit> hitList = new List<RaycastHit>();
            for (int i=0;i< raycastHits.Length; i++)
            {
                RaycastHit hit = raycastHits[i];
                if (hitList.Count<=0)
                {
                    hitList.Add(hit);
                }
                else
                {
                    float distance = Vector3.Distance(hit.point, mainCamera.transform.position);
                    // Inserts before the first farther hit, or appends after the last one; equal
                    // distances keep their arrival order.
                    for (int j=0;j< hitList.Count;j++)
                    {
                        RaycastHit listHit = hitList[j];
                        float hitToCamera = Vector3.Distance(listHit.point, mainCamera.transform.position);
                        if (distance< hitToCamera)
                        {
                            hitList.Insert(j, hit);
                            break;
                        }
                        else if(j == hitList.Count - 1)
                        {
                            hitList.Add(hit);
                            break;
                        }
                    }
                }
            }
            raycastHits = hitList.ToArray();
            bool isHitTarget = false;
            // Walks the sorted hits. Each target adds itself, its hit point in its own local space
            // and its ring score. A target whose isPuncture is false stops the walk, while a
            // puncturable one lets the ray reach targets behind it.
            for (int i=0;i< raycastHits.Length;i++)
            {
                RaycastHit raycastHit = raycastHits[i];
                ShootingTarget target = raycastHit.collider.GetComponent<ShootingTarget>();
                if (target != null)
                {
                    isHitTarget = true;
                    fireData.targets.Add(target);
                    fireData.targetPositions.Add(target.transform.InverseTransformPoint(raycastHit.point));
                    fireData.ring+= target.GetRing(raycastHit.point);
                    if (target.isPuncture== false)
                    {
                        break;
                    }
                }
                else
                {
                    // A non-target collider ends the shot only when it is the first thing hit, and
                    // that point is recorded as a miss. Once a target is recorded, later
                    // non-target colliders are skipped.
                    if (fireData.targetPositions.Count<=0)
                    {
                        Vector3 hitPosition = raycastHit.point;
                        // Miss points farther than 50 units are pulled back to 50 along the same
                        // line: a hit 80 units away becomes the point 50 units from the camera
                        // toward it.
                        if ((raycastHit.point- mainCamera.transform.position).magnitude>50)
                        {
                            hitPosition = (raycastHit.point - mainCamera.transform.position).normalized * 50;
                            hitPosition += mainCamera.transform.position;
                        }
                        fireData.targetPositions.Add(hitPosition);
                        return fireData;
                    }
                }
            }
            if (isHitTarget)
            {
                return fireData;
            }
        }
        // Reached only when the ray hit nothing at all. The miss point is 50 units along the
        // camera's forward axis, without the wind offset.
        Vector3 targetPositions = mainCamera.transform.position + mainCamera.transform.forward * 50;
        fireData.targetPositions.Add(targetPositions);
        return fireData;
    }

    /// <summary>
    /// Builds an AI shot without a ray. A ring is drawn once, and the first target under
    /// targetSetting whose GetRingPosition returns something other than Vector3.zero receives it,
    /// with the point stored in that target's local space. If every target returns Vector3.zero,
    /// the FireData has no target and no point, so isMiss is true and GetHitPosition(0) gives
    /// Vector3.zero.
    /// </summary>
    private FireData GetBattleFireData()
    {
        m_fireData = new FireData();
        fireData.firePlayer = this;
        fireData.firePosition = m_gunController.firePosition.position;
        ShootingTarget[] targets = GameController.instance.targetSetting.GetComponentsInChildren<ShootingTarget>();
        int fireRing = GetAIFireRing();
        if (targets.Length>0)
        {
            for (int i=0;i< targets.Length; i++)
            {
                ShootingTarget target = targets[i];
                Vector3 position = target.GetRingPosition(fireRing);
                Debug.Log("AIFireRing:" + fireRing);
                if (position != Vector3.zero)
                {
                    fireData.targets.Add(target);
                    fireData.targetPositions.Add(target.transform.InverseTransformPoint(position));
                    fireData.ring = fireRing;
                    break;
                }
            }
        }
        return fireData;
    }

    /// <summary>
    /// 获取启示的环数
    /// </summary>
    private int GetAIFireRing()
    {
        // ring1 to ring4 weight the returned rings 8, 9, 10 and 12. The first three shrink with
        // the square of levelID, and ring4 grows with it. At level 1 they are about 0.889, 1.125,
        // 1.429 and 0.833 (total 4.276), so 12 comes up about 20% of the time; at level 3 they are
        // 0.471, 0.563, 0.667 and 1.167, giving 12 about 41%.
        float level = GameController.instance.gameLevel.levelID;
        float ring1 = 8 / (level * level + 8);
        float ring2 = 9 / (level * level + 7);
        float ring3 = 10 / (level * level + 6);
        float ring4 = (level * 2 + 8) / 12;
        float total = ring1 + ring2 + ring3 + ring4;
        float pro = UnityEngine.Random.Range(0, total);
        Debug.Log("Total:" + total + "  Pro:" + pro);
        // The draw in [0, total] is read from the top down: the highest ring4-sized band gives 12,
        // then the ring3, ring2 and ring1 bands give 10, 9 and 8. 7 is returned only when the draw
        // is not above zero.
        if (pro> total-ring4)
        {
            return 12;
        }
        else if (pro>total-ring4-ring3)
        {
            return 10;
        }else if(pro>total-ring4 - ring3- ring2)
        {
            return 9;
        }else if(pro>total-ring4 - ring3- ring2- ring1)
        {
            return 8;
        }
        else
        {
            return 7;
        }
    }

    /// <summary>
    /// Turns the view from mouse drags for a human player: yaw goes on this transform and pitch on
    /// CameraView.
    /// </summary>
    private void RotateView()
    {
        if (isAIControl)
        {
            return;
        }
        if (Input.GetMouseButtonDown(0))
        {
            if (!PointerOverUI())
            {
                inputMousePosition = Input.mousePosition;
                changeValue = Vector3.zero;
                isRotateView = true;
            }
        }
        float xMax = -60;
        float xMin = 60;
        float yMin = -50;
        float yMax = 20;
        if (Input.GetMouseButton(0) && isRotateView)
        {
            // Drag deltas are normalized to a 512-pixel-wide screen, halved, then added to
            // changeValue. The turn speed therefore builds up as the drag continues, and holding
            // the mouse still keeps turning at that speed. On a 1024-pixel-wide screen, a
            // 100-pixel move adds 25 to changeValue.x.
            float percent = 512f / Screen.width;
            changeValue += (Input.mousePosition - inputMousePosition) * percent * 0.5f;
            inputMousePosition = Input.mousePosition;
            rotateViewX += changeValue.x * Time.deltaTime * 0.3f;
            rotateViewY -= changeValue.y * Time.deltaTime * 0.3f;
            // xMax (-60) is the lower yaw bound and xMin (60) the upper one; pitch stays within
            // [-50, 20].
            rotateViewX = rotateViewX > xMin ? xMin : rotateViewX;
            rotateViewX = rotateViewX < xMax ? xMax : rotateViewX;
            rotateViewY = rotateViewY > yMax ? yMax : rotateViewY;
            rotateViewY = rotateViewY < yMin ? yMin : rotateViewY;
            cameraView.localEulerAngles = new Vector3(rotateViewY, 0, 0);
            transform.localEulerAngles = new Vector3(0, rotateViewX, 0);
        }
        // Release ends the drag and zeroes the accumulated speed.
        if (Input.GetMouseButtonUp(0))
        {
            changeValue = Vector3.zero;
            inputMousePosition = Vector3.zero;
            isRotateView = false;
        }
    }

    /// <summary>
    /// Starts an AI turn with a random aim time of 2 to 7 seconds. The state is not set to ToAim
    /// here, so the status stays as it is until the coroutine switches to Aim. m_isAIControl
    /// becomes true as soon as the coroutine starts, which blocks Aim() and RotateView.
    /// </summary>
    public void AIAim()
    {
        aiAimTime = UnityEngine.Random.Range(2f, 7f);
        StartCoroutine(ToAim(true));
        isRotateView = false;
    }

    /// <summary>
    /// Enters ToAim, which starts the breathing audio, and then runs the aim-in sequence.
    /// </summary>
    public void Aim()
    {
        if (isAIControl)
        {
            return;
        }
        SetGamingStatus(PlayerGamingStatus.ToAim);
        StartCoroutine(ToAim(false));
    }

    /// <summary>
    /// A human gets the gun tween and the lens mask animation at once; the AI waits 0.4 s and plays
    /// the gun tween with its extra flag. After the load sound and 0.7 s, a human also zooms both
    /// cameras over another 0.7 s. Aim therefore starts about 1.4 s after the press for a human,
    /// and 1.1 s after AIAim for the AI.
    /// </summary>
    IEnumerator ToAim(bool isAI)
    {
        m_isAIControl = isAI;
        if (isAI==false)
        {
            m_gunController.GetComponent<GunToAimTween>().Play(0.7f, gunCamera, m_redDot.lens.transform);
            m_redDot.lensMast.GetComponent<Cyvotor_TweenRuntime>().Play();
        }
        else
        {
            yield return new WaitForSeconds(0.4f);
            m_gunController.GetComponent<GunToAimTween>().Play(0.7f, gunCamera, m_redDot.lens.transform,true);
        }
        Cyvotor_AudioManager.inter.Play(m_gunController.loadBulletAudio);
        yield return new WaitForSeconds(0.7f);

        if (isAI == false)
        {
            // Maps the red dot's zoom value, from 0 to 100, onto a field of view from 45 down to
            // 14, never below maxZoom. For example, zoom 50 gives 31 × 0.5 + 14 = 29.5. useMaxZoom
            // overrides this with maxZoom.
            float zoomValue = (standardField - 14) * (1 - m_redDot.zoom.value / 100) + 14;
            zoomValue = zoomValue < maxZoom ? maxZoom : zoomValue;
            if (useMaxZoom)
            {
                zoomValue = maxZoom;
            }
            mainCamera.GetComponent<Cyvotor_TweenRuntime>().animationTime = 0.7f;
            mainCamera.GetComponent<Cyvotor_TweenRuntime>().SetFirstTweenValue(standardField, zoomValue);
            mainCamera.GetComponent<Cyvotor_TweenRuntime>().Play();

            // The gun camera's field of view follows the screen aspect: 1080 / 1920 × 13.5 ≈ 7.6.
            float toField = Screen.height * 1f / Screen.width * 13.5f;
            m_gunCamera.GetComponent<Cyvotor_TweenRuntime>().SetFirstTweenValue(standardField, toField);
            m_gunCamera.GetComponent<Cyvotor_TweenRuntime>().Play();
            yield return new WaitForSeconds(0.7f);
        }
        SetGamingStatus(PlayerGamingStatus.Aim);
        // Both the human aimTime limit and the AI's aiAimTime count from this moment.
        aimStartTime = Time.time;
    }

    IEnumerator ShowHitPosition(float waitTime)
    {
        // Time scale is back at 1 here, so waitTime is full-speed seconds of shake before
        // LoadBullet.
        mainCamera.GetComponent<CameraShake>().ToShake();
        yield return new WaitForSeconds(waitTime);
        SetGamingStatus(PlayerGamingStatus.LoadBullet);
    }

    /// <summary>
    /// Returns the player to the pre-shot state. It stops this component's coroutines, restores
    /// normal time, disables the camera and lens tweens, puts the fields of view, camera pose and
    /// gun back, and clears the AI and drag flags.
    /// </summary>
    public void ResetPlayer()
    {
        StopAllCoroutines();
        Time.timeScale = 1;
        this.mainCamera.GetComponent<Cyvotor_TweenRuntime>().enabled = false;
        mainCamera.fieldOfView = standardField;
        mainCamera.transform.localPosition = mainCameraStartPosition;
        mainCamera.transform.localEulerAngles = Vector3.zero;
        gunRoot.gameObject.SetActive(true);
        m_redDot.lensMast.GetComponent<Cyvotor_TweenRuntime>().enabled = false;
        // Rewinds the disabled lens mask tween to its first frame.
        m_redDot.lensMast.GetComponent<Cyvotor_TweenRuntime>().PlayAtTime(0);
        m_gunCamera.GetComponent<Cyvotor_TweenRuntime>().enabled = false;
        m_gunCamera.fieldOfView = standardField;
        m_gunController.transform.parent = gunRoot;
        m_gunController.GetComponent<GunToAimTween>().ResetPoses();
        breatheAudio.Stop();
        m_isAIControl = false;
        isRotateView = false;
        // Sets Wait directly rather than through SetGamingStatus, which would call ResetPlayer
        // again; no status-change event is raised here.
        if (gamingStatus !=PlayerGamingStatus.Wait)
        {
            m_gamingStatus = PlayerGamingStatus.Wait;
        }
        if (onResetPlayer != null)
        {
            onResetPlayer();
        }
    }
}
