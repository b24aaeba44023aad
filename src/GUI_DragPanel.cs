/*
 * Scrolls a content transform vertically by dragging: drag events set a speed from pointer
 * movement, and Update decays that speed, eases each step toward it and moves the content while it
 * is inside the limits from SetMaxMin, which default to zero.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class GUI_DragPanel : MonoBehaviour,IBeginDragHandler,IEndDragHandler,IDragHandler
{
    public OnDraging onDraging;

    public delegate void OnDraging();

    public bool isMove
    {
        get
        {
            if (zMoveSpeed != 0)
            {
                return true;
            }
            return false;
        }
    }

    public virtual void OnBeginDrag(PointerEventData eventData)
    {
        mousePosition = eventData.position;
    }

    public virtual void OnDrag(PointerEventData eventData)
    {
        // Previous minus current pointer y, so dragging down 20 pixels gives 20, which moves the
        // content down.
        zMoveSpeed = mousePosition.y-Input.mousePosition.y;
        mousePosition = eventData.position;
        if(onDraging!=null)
        {
            onDraging();
        }
    }

    public virtual void OnEndDrag(PointerEventData eventData)
    {
        
    }


    void Start()
    {
        
    }

    void Update()
    {
        if(moveContent==null)
        {
            return;
        }
        if (moveContent.localPosition.y <= maxZ && moveContent.localPosition.y >=minZ)
        {
            if (zMoveSpeed != 0)
            {
                // Speed loses 4×deltaTime of itself each frame, e.g. 20 at 60 fps drops by about
                // 1.3.
                zMoveSpeed +=    (0- zMoveSpeed) * Time.deltaTime * 4;
            }
            float changeValue = -zMoveSpeed * 100 * Time.deltaTime;
            // changeV eases toward the target step, which smooths sudden drags.
            changeV += (changeValue - changeV) * Time.deltaTime * 10;
            Vector3 newPosition = moveContent.localPosition + new Vector3(0, changeV, 0);
            // A step that would cross a limit is skipped, so content stops short of the edge.
            if (newPosition.y <= maxZ && newPosition.y >= minZ)
            {
                moveContent.localPosition = newPosition;
            }
        }else
        {
            // Content found outside the limits, e.g. after CenterOn, snaps to the nearest limit
            // with x reset to zero, and speed is cleared.
            if (moveContent.localPosition.y > maxZ)
            {
                moveContent.localPosition = new Vector3(0, maxZ, 0);
            }

            if (moveContent.localPosition.y < minZ)
            {
                moveContent.localPosition = new Vector3(0, minZ, 0);
            }
            zMoveSpeed = 0;
        }
       
    }

    public void SetMaxMin(float setMinZ, float setMaxZ)
    {
        maxZ = setMaxZ;
        minZ = setMinZ;
    }


    public void CenterOn(Transform obj)
    {
		moveContent.localPosition = new Vector3 (0, -obj.transform.localPosition.y, 0);
    }


    //缓存
    public Transform moveContent;
    float maxZ;
    float minZ;
    Vector2 mousePosition;
    float zMoveSpeed = 0;
    float changeV;


}
