/*
 * Blends the object from a rest pose toward an aiming pose. Play computes the parent-space offset
 * from setPoint to a fixed viewport spot in front of the camera, and Update moves toward that
 * offset and zero rotation over playTime seconds. The rest position comes from startPosition,
 * recomputed on every read. ResetPoses snaps back to rest and stops the blend.
 */
using UnityEngine;

public class GunToAimTween : MonoBehaviour {

    public Vector3 startPosition
    {
        get
        {
            Camera cam = Cyvotor_Tools.GetGameObjectCamera(gameObject);
            if (cam != null && transform.parent != null)
            {
                Vector3[] corners = Cyvotor_Tools.GetCorners(cam, m_startDistance);
                for (int i = 0; i < corners.Length; i++)
                {
                    corners[i] = transform.parent.InverseTransformPoint(corners[i]);
                }

                // Anchored at corners[3] of the camera corners from Cyvotor_Tools at
                // m_startDistance, converted into parent space. m_startPosition only supplies a
                // direction here; its length is replaced by the corners[2]–corners[3] distance
                // times m_positionSize.
                return corners[3] + m_startPosition.normalized * (Vector3.Distance(corners[2], corners[3]) * m_positionSize);
            }
            
            // Without a camera or parent, m_startPosition is used as a plain local position.
            return m_startPosition;
        }
    }

    private Camera mainCamera;
    private Transform point;

    [SerializeField, HideInInspector]
    private Vector3 m_startPosition;
    [SerializeField, HideInInspector]
    private float m_startDistance;
    [SerializeField, HideInInspector]
    private float m_positionSize;
    [SerializeField, HideInInspector]
    private Vector3 m_startAngle;

    private Vector3 targetPosition;
	private Vector3 targetAngle;
    private float time;

    private bool isPlaying;

    private float playTime = 0.8f;

    void Update () {
		if(isPlaying)
        {
            float rate = (Time.time - time) / playTime;
            rate = rate > 1 ? 1 : rate;

            // Euler angles are blended component by component from m_startAngle to targetAngle
            // (zero), with no wrapping at 360.
            transform.localEulerAngles = (targetAngle - m_startAngle) * rate + m_startAngle;

            // startPosition is recomputed every frame, so the rest anchor follows camera changes
            // during the blend.
            transform.localPosition = startPosition + targetPosition * rate;

            if(rate >= 1)
            {
                transform.localEulerAngles = targetAngle;
                transform.localPosition = startPosition + targetPosition;
                isPlaying = false;
            }
        }
	}

    public void Play(float setPlayTime, Camera setCamera, Transform setPoint, bool isAi = false)
    {
        isPlaying = true;
        time = Time.time;

        playTime = setPlayTime;
        mainCamera = setCamera;
        point = setPoint;

		targetAngle = new Vector3 (0f, 0f, 0f);
		transform.localEulerAngles = targetAngle;

		float distance =  Vector3.Distance(point.position, mainCamera.transform.position);
        Vector2 position = new Vector2(0.5f, 0.5f);
        if(isAi)
        {
            // With isAi the spot moves from the centre (0.5, 0.5) to viewport (0.8, 0.25), right
            // of centre and low.
            position = new Vector2(0.8f, 0.25f);
        }
        // The spot sits at the same camera distance as setPoint, then is pulled 0.11 units back
        // toward the camera along its view axis.
        Vector3 p2 = mainCamera.ViewportToWorldPoint(new Vector3(position.x, position.y, distance)) + mainCamera.transform.forward * -0.11f;
		// Both points go through the parent's InverseTransformPoint, so Play needs a parent and
		// targetPosition is a parent-local offset.
		targetPosition = transform.parent.InverseTransformPoint(p2) - transform.parent.InverseTransformPoint(point.position);

		// Overrides the zero angle set above, so the blend starts from m_startAngle.
		transform.localEulerAngles = m_startAngle;
    }

    public void ResetPoses()
    {
        transform.localPosition = startPosition;
        transform.localEulerAngles = m_startAngle;
        isPlaying = false;
    }
}
