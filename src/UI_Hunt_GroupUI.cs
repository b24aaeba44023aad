/*
 * Holds the index of one group button on the hunt screen; UI_HuntUI sets it on each Show and reads
 * it back on click.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_Hunt_GroupUI : MonoBehaviour
{    
    private int m_id;
    public int groupID
    {
        get
        {
            return m_id;
        }
    }


    private void Start()
    {

    }

    private void Update()
    {

    }

    public void SetGroupID(int id)
    {
        m_id = id;
    }
}
