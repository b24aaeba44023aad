/*
 * Moves a bullet along the hit points of a FireData, one straight leg at a time, and reports the
 * shot once the last point is reached. Fire sets the data and the start time. Update then
 * interpolates from the fire position to the first hit point and from each hit point to the next,
 * and calls BulletHit on each target it reaches. After the last leg it hands the FireData to
 * GameController.Fired, hides the object and destroys it one second later.
 */
using UnityEngine;

public class ShootingBullet : ShootingItem
{
    [Header("BulletSetting")]
    //Current Hit
    private FireData currentFireData; //this fire data has the hit point of target
    /// <summary>
    /// Becomes true only after every hit point has been reached and the shot has been reported.
    /// </summary>
    private bool _isHit = false;
    
    //wind setting
    public ShootingPropertyValue windResistance = new ShootingPropertyValue(); //the wind resistance of this bullet
    
    [Header("AudioSetting")]
    //sound setting
    public Cyvotor_AudioSetting hitAudio; //hit audio
    public Cyvotor_AudioSetting flyAudio; //flying audio
    
    [Header("EffectSetting")]
    //Effect Setting
    public GameObject flyEffect;
    /// <summary>
    /// Index of the leg being flown, which also equals the number of hit points already reached.
    /// </summary>
    private int hitID; //the hit id copy from the firedata hit point

    /// <summary>
    /// Time.time when the current leg started. It is reset by Fire and on each arrival.
    /// </summary>
    private float flyTime;

    //From position and to position calculator per hit action
    public Vector3 fromPos = Vector3.zero;
    public Vector3 toPos = Vector3.zero;

    public bool isHit
    {
        get { return _isHit; }
    }

    void Start()
    {
        
    }
	
	// Update is called once per frame
	void Update ()
    {
        //the fire data is null, do nothing
        if (currentFireData == null)
            return;

        //if not hit yet
        if(hitID < currentFireData.targetPositions.Count)
        {   
            //Get the from vector
            if(hitID == 0) //Get the first hit, it will be the firePosition
            {
                fromPos = currentFireData.firePosition;
                toPos = currentFireData.GetHitPosition(0); //first hit
            }
            else if(hitID < currentFireData.targetPositions.Count) //Next hit position
            {
                //the next hit position will be last hit position
                fromPos = currentFireData.GetHitPosition(hitID - 1);
                //get current hit position
                toPos = currentFireData.GetHitPosition(hitID); 
            }
        }
        else //hit all targets
        {
            //Fire and get game score
            Cyvotor_ComponentSingletonObject<GameController>.instance.Fired(currentFireData);

            //Remove bullet
            _isHit = true;
            gameObject.SetActive(false);
            GameObject.Destroy(gameObject, 1f);
            // Clearing the data skips the movement step below in this frame and makes every later
            // Update return at once.
            currentFireData = null; //reset fire data
        }

        //not arrive end point
        if(transform.position != toPos && currentFireData != null)
        {

            // A leg lasts its length divided by 360, in seconds, so a 72-unit leg takes 0.2 s.
            // lerpValue reaches 1 once that much time has passed since flyTime.
            float flyDis = (Vector3.Distance(fromPos, toPos)) / 360;
            float lerpValue = (Time.time - flyTime) / flyDis;
            lerpValue = lerpValue >= 1 ? 1 : lerpValue; //no more than 1
            Vector3 nextPos = (toPos - fromPos) * lerpValue + fromPos;
            transform.position = nextPos;
            
            if(lerpValue >= 1) //arrive next point
            {
                //effect to hit the target
                if (hitID < currentFireData.targets.Count)
                    ShowBulletHoles(currentFireData.targets[hitID], toPos);
             
                // Restarting the clock here makes the next leg's timing begin at this arrival.
                flyTime = Time.time; //setup the start fly time
                hitID += 1; //go see next one
            }
        }
    }

    //Fire to the target
    public void Fire(FireData fireData)
    {
        // Resetting hitID lets the same bullet object be fired again with new data.
        hitID = 0; //reset hitid

        currentFireData = fireData; //get this fireData
        this.transform.position = fireData.firePosition; //set bullet position to this fire position

        //show flying effect
        if (flyEffect != null)
            GameObject.Instantiate(flyEffect, transform);

        flyTime = Time.time;

        Cyvotor_AudioManager.inter.Play(flyAudio);
    }

    //show bullet holes
    void ShowBulletHoles(ShootingTarget thisTarget, Vector3 hitPosition)
    {
        if (thisTarget != null)
        {
            thisTarget.BulletHit(hitPosition);
        }
    }
}
