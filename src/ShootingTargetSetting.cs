/*
 * Controls a group of moving targets in one of two modes. In both modes it gathers the child
 * Cyvotor_TweenRuntime components at Start, disables them when ShootingPlayerController fires, and
 * enables them when the player resets. SpawnTarget mode also drops new targets from height 20 at
 * random intervals. Finished targets go into a hidden pool through OnFinishing, and
 * GetNewSpawnTarget reuses the most recently stored one before instantiating a prefab.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class ShootingTargetSetting : MonoBehaviour {

    /// <summary>
    /// 目标设置类型
    /// </summary>
    public enum TargetSettingType
    {
        Standard = 0,//标准
        SpawnTarget,//刷新目标
    }
    public ShootingTargetSetting.TargetSettingType type = TargetSettingType.Standard;

    public GameObject[] spawnTarget;
    private float spawnTimeNote = 0;
    public float moveTime = 18;

    public Transform moveTran
    {
        get
        {
            // Returns null when Start found no child tweens or has not run yet.
            if(tweenRuntimes.Count > 0)
            {
                return tweenRuntimes[0].transform;
            }
            return null;
        }
    }

    /// <summary>
    /// 动画组建列表
    /// </summary>
    private List<Cyvotor_TweenRuntime> tweenRuntimes = new List<Cyvotor_TweenRuntime>();


    /// <summary>
    /// Pool of finished spawned targets: OnFinishing adds to it and GetNewSpawnTarget takes from
    /// its end.
    /// </summary>
    private List<GameObject> hideTarget = new List<GameObject>();

    // Use this for initialization
    void Start () {
        
        // Collected once, before any spawn. Spawned targets are created without a parent, so they
        // are never in this list and Stop and Play leave them alone.
        tweenRuntimes.AddRange(GetComponentsInChildren<Cyvotor_TweenRuntime>());

        //根据目标初始化目标
        switch (type)
        {
            case TargetSettingType.Standard:
                break;
            case TargetSettingType.SpawnTarget:
                var go = SpawnTarget();

                Vector3 pos = go.transform.position;
                // The first target's tween start is then set to y = 12, below the 20 that
                // SpawnTarget used.
                go.GetComponent<Cyvotor_PositionTween>().fromVector = new Vector3(pos.x,12, pos.z);
                break;
        }

        // With the interval at 0, the first Update after Start with Time.time above 0 spawns a
        // second target; later gaps are 5 to 8 seconds.
        spawnTimeInterval = 0;

        //添加玩家开始射击的监听
        if(Cyvotor_ComponentSingletonObject<ShootingPlayerController>.instance != null)
        {
            Cyvotor_ComponentSingletonObject<ShootingPlayerController>.instance.onFire += OnPlayerFire;
            Cyvotor_ComponentSingletonObject<ShootingPlayerController>.instance.onResetPlayer += OnResetPlayer;
        }
    }

    private void OnDestroy()
    {
        //移除玩家开始射击的监听
        if(Cyvotor_ComponentSingletonObject<ShootingPlayerController>.instance != null)
        {
            // Removes the same handlers so the controller keeps no reference to this destroyed
            // object.
            Cyvotor_ComponentSingletonObject<ShootingPlayerController>.instance.onFire -= OnPlayerFire;
            Cyvotor_ComponentSingletonObject<ShootingPlayerController>.instance.onResetPlayer -= OnResetPlayer;
        }
    }

    private float spawnTimeInterval = 2;
    // Update is called once per frame
    void Update () {
        
        switch (type)
        {
            case TargetSettingType.Standard:
                break;
            case TargetSettingType.SpawnTarget:
                if(Time.time - spawnTimeNote > spawnTimeInterval)
                {
                    //刷新
                    spawnTimeNote = Time.time;
                    spawnTimeInterval = UnityEngine.Random.Range(5f, 8f);
                    SpawnTarget();
                }
                break;
        }
	}

    private GameObject SpawnTarget()
    {
        GameObject go = GetNewSpawnTarget();

        // Random x in [-3, 3], fixed height 20, z within 2 units of this object's z.
        Vector3 pos = new Vector3(UnityEngine.Random.Range(-3f, 3f), 20, UnityEngine.Random.Range(transform.position.z - 2, transform.position.z + 2));
        go.transform.position = pos;
        Cyvotor_PositionTween positionTween = go.GetComponent<Cyvotor_PositionTween>();
        positionTween.fromVector = pos;
        // Falls straight down to y = -1, with animationTime set to moveTime (18 by default).
        positionTween.toVector = new Vector3(pos.x, -1, pos.z);
        positionTween.animationTime = moveTime;
        positionTween.Play();

        return go;
    }

    private GameObject GetNewSpawnTarget()
    {
        GameObject go = null;
        if(hideTarget.Count > 0)
        {
            // Takes the last pooled object; Remove deletes its first occurrence in the list.
            go = hideTarget[hideTarget.Count - 1];
            hideTarget.Remove(go);
            go.SetActive(true);
        }

        if(go == null)
        {
            // A new target comes from a random prefab and gets its Cyvotor_PositionTween and
            // OnFinishing handler only here, so pooled objects keep both. spawnTarget must be
            // non-empty: Random.Range(0, 0) returns 0, and indexing an empty array throws.
            go = Instantiate(spawnTarget[UnityEngine.Random.Range(0, spawnTarget.Length)], null);
            Cyvotor_PositionTween positionTween = go.AddComponent<Cyvotor_PositionTween>();
            positionTween.onFinishing += OnFinishing;
        }
        
        return go;
    }
    //暂停移动
    public void Stop()
    {
        foreach (Cyvotor_TweenRuntime tweenRuntime in tweenRuntimes)
        {
            tweenRuntime.enabled = false;
        }
    }

    //播放移动
    public void Play()
    {
        if(tweenRuntimes != null)
        {
            foreach (Cyvotor_TweenRuntime tweenRuntime in tweenRuntimes)
            {
                tweenRuntime.enabled = true;
            }
        }
    }

   
    //玩家射击时调用
    private void OnPlayerFire(FireData fireData)
    {
        // Any shot pauses the collected tweens regardless of fireData; they stay paused until the
        // player resets.
        Stop();
    }

    //玩家换弹时调用
    private void OnResetPlayer()
    {
        Play();
    }

    private void OnFinishing(GameObject go)
    {
        // Deactivating the target and adding it to hideTarget lets GetNewSpawnTarget reuse it.
        go.SetActive(false);
        hideTarget.Add(go);
    }
}
