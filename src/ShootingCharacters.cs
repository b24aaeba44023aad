/*
 * Drives a NavMesh character that wanders between random points of its live areas, flees to a hide
 * area when Run is called, and dies when any of its child ShootingTarget hit zones is struck.
 * Start subscribes to each child target's onHited delegate and seeds the wander timer, and Update
 * then acts on the current status each frame. Idle movement takes its points from
 * ShootingCharactersArea's static lookup. A death is reported to the GameController with the organ
 * that was hit, and then every hit zone is switched off.
 */
using UnityEngine;
using UnityEngine.AI;

/// <summary>
/// 场景射击游戏角色
/// </summary>
public class ShootingCharacters : MonoBehaviour
{
    /// <summary>
    /// 角色移动状态
    /// </summary>
    public enum CharactersStatus
    {
        Idle,
        Alert,
        Run,
        RunOut,
        Attack,
        Dead
    }

    /// <summary>
    /// 角色类型
    /// </summary>
    public enum CharactersType
    {
        Terrestrial,//陆地
        Flying,//飞行
    }

    NavMeshAgent navMeshAgent;
    Animator animator;
    public CharactersType charactersType;
    public bool isDanger;

    public float walkSpeed = 0.4f, runSpeed = 2f;
    public CharactersStatus m_status;
    private int m_life = 100;

    /// <summary>
    /// Seconds to linger at a reached point before picking the next one; ResetWaitWalkTime rerolls
    /// it.
    /// </summary>
    private float walkWaitTime;
    /// <summary>
    /// Time.time stamp shared by two states: in Idle it marks the last frame the agent was still
    /// moving, and in Run it marks when Run was called.
    /// </summary>
    private float walkTime;
    ShootingTarget[] targets;

    public CharactersStatus status
    {
        get
        {
            return m_status;
        }

        set
        {
            m_status = value;
        }
    }

    public int life
    {
        get
        {
            return m_life;
        }
    }

    public bool isRunOut
    {
        get
        {
            if (status == CharactersStatus.RunOut)
                return true;
            else
                return false;
        }
    }

    /// <summary>
    /// Current NavMesh destination. Idle re-sends it every frame, and on death it is pinned to the
    /// character's own position.
    /// </summary>
    Vector3 targetPosition;

    private void Start()
    {
        navMeshAgent = GetComponent<NavMeshAgent>();
        animator = GetComponent<Animator>();

        // The hit zones are collected once. This same array is later used to deactivate them all
        // on death, so zones added after Start are not covered.
        targets = transform.GetComponentsInChildren<ShootingTarget>();
        for (int i = 0; i < targets.Length; i++)
        {
            targets[i].onHited += Handle_OnHited;
        }

        // Starting at its own position makes the first Idle frames count as already arrived, so
        // the first wander waits a full walkWaitTime after Start.
        targetPosition = transform.position;
        ResetWaitWalkTime();

        walkTime = Time.time;
    }

    private void Update()
    {
        if (navMeshAgent == null)
            return;

        //待机
        if (status == CharactersStatus.Idle)
        {
            // Arrival test with a 0.1 margin above stoppingDistance. Example: with walkWaitTime 5
            // and arrival at t = 10, a new point is chosen on the first frame with Time.time >=
            // 15, because walkTime stops being refreshed once the agent arrives.
            if (navMeshAgent.remainingDistance <= navMeshAgent.stoppingDistance + 0.1f)
            {
                animator.SetFloat("Speed", 0);
                if (Time.time - walkTime >= walkWaitTime)
                {
                    //寻找新的移动点
                    SetRandomLivePoint();
                    ResetWaitWalkTime();
                }
            }
            else
            {
                animator.SetFloat("Speed", 1);
                walkTime = Time.time;
            }

            // The destination is sent every frame, so a new targetPosition from SetRandomLivePoint
            // takes effect on the same frame.
            navMeshAgent.speed = 1;
            navMeshAgent.SetDestination(targetPosition);
        }
        //报警
        else if (status == CharactersStatus.Alert)
        {

        }
        //跑
        else if (status == CharactersStatus.Run)
        {
            //完成跑步行
            if (navMeshAgent.remainingDistance <= navMeshAgent.stoppingDistance + 0.1f && Time.time - walkTime > 1f)
            {
                // Reached when the agent is within the arrival margin and more than one second has
                // passed since Run. The delay keeps the check from firing before the agent has
                // started along its new path. RunOut then stays until Run, Alert or a fatal hit
                // changes it.
                status = CharactersStatus.RunOut;
            }
        }
        //攻击
        else if (status == CharactersStatus.Attack)
        {

        }
        //死亡
        else if (status == CharactersStatus.Dead)
        {

        }
    }
    /// <summary>
    /// 随机设置区域内的点
    /// </summary>
    void SetRandomLivePoint()
    {
        //在可活动区域中获得一个随机点
        targetPosition = ShootingCharactersArea.GetRandomPoint(ShootingCharactersArea.AreaType.Live, charactersType);
        if (targetPosition == Vector3.zero)
            return;
    }
    /// <summary>
    /// 重置等待等待时间
    /// </summary>
    void ResetWaitWalkTime()
    {
        // Random.Range with float bounds, so the wait can be any value from 3 to 20 seconds.
        walkWaitTime = Random.Range(3f, 20f);
    }

    /// <summary>
    /// 目标被击中
    /// </summary>
    void Handle_OnHited(ShootingTarget target)
    {
        // Hits after death are ignored, so a kill is reported only once even if several zones are
        // struck.
        if (status == CharactersStatus.Dead)
            return;
        //根据击中的部位判断减少生命值
        switch (target.organTargetType)
        {
            case ShootingOrganTargetType.Head:
                break;
            case ShootingOrganTargetType.Neck:
                break;
            case ShootingOrganTargetType.Heart:
                break;
            case ShootingOrganTargetType.Lung:
                break;
            case ShootingOrganTargetType.Body:
                break;
            case ShootingOrganTargetType.LeftArm:
                break;
            case ShootingOrganTargetType.RightArm:
                break;
            case ShootingOrganTargetType.LeftLeg:
                break;
            case ShootingOrganTargetType.RightLeg:
                break;
        }
        // Life drops to zero on every hit, whatever organ was struck, so each accepted hit takes
        // the death branch below.
        m_life = 0;
        if (m_life <= 0)
        {
            status = CharactersStatus.Dead;
            animator.SetTrigger("Dead");
            // Stopping the agent and pinning targetPosition keeps a dead character from walking
            // on.
            navMeshAgent.isStopped = true;
            targetPosition = transform.position;
        }
        if (status == CharactersStatus.Dead)
        {
            //告诉游戏控制器目标被杀死
            Cyvotor_ComponentSingletonObject<GameController>.instance.KillTarget(this, target.organTargetType);
            //关闭角色被击中的状态
            for (int i = 0; i < targets.Length; i++)
            {
                // Deactivating every hit zone stops further bullets from registering on the body.
                targets[i].gameObject.SetActive(false);
            }
        }
        else
        {
            if (isDanger)
                status = CharactersStatus.Attack;
            else
                status = CharactersStatus.Run;
        }
    }

    /// <summary>
    /// 警告
    /// </summary>
    public void Alert()
    {
        if (status == CharactersStatus.Dead)
            return;
        status = CharactersStatus.Alert;

        animator.SetFloat("Speed", 0);
        animator.SetTrigger("Alert");
        // The agent stays stopped. Of the methods here, only Run clears isStopped, so an alerted
        // character does not move again until Run is called.
        navMeshAgent.isStopped = true;
    }
    /// <summary>
    /// 跑
    /// </summary>
    public void Run()
    {
        if (status == CharactersStatus.Dead)
            return;
        //设置跑步目标点
        Vector3 pos = ShootingCharactersArea.GetRandomPoint(ShootingCharactersArea.AreaType.Hide, charactersType);
        NavMeshHit sampledNavPosition = new NavMeshHit();
        // The hide point is snapped to the NavMesh within 10 units. GetRandomPoint has already
        // sampled within 30, and it returns zero when no Hide area matches this character type.
        NavMesh.SamplePosition(pos, out sampledNavPosition, 10, NavMesh.AllAreas);
        targetPosition = sampledNavPosition.position;

        navMeshAgent.isStopped = false;
        // Speed 4 here and 1 in Idle are set directly on the agent, while the Animator Speed
        // parameter uses 0, 1 and 2 for standing, walking and running.
        navMeshAgent.speed = 4;
        navMeshAgent.SetDestination(targetPosition);
        // Stamps the start of the run for the one-second guard in Update.
        walkTime = Time.time;
        status = CharactersStatus.Run;

        animator.SetFloat("Speed", 2);
    }
}
