/*
 * Base for moving items: Init stores a z threshold, and Update deletes the item once its z
 * position passes it. Contact with an object tagged Player, by trigger or by collision, goes
 * through overridable hooks that report the item's type via ItemTriggerEnter. DeleteObj runs only
 * once, and DestoryedAction is raised from OnDestroy.
 */
using UnityEngine;
using System;
using Zalvivia;

public class GameItemBase : MonoBehaviour
{


    protected GameControl m_GameControl;
    float m_StartPos;


    [SerializeField] protected ItemType m_CurItemType;


    public void Init(GameControl control,float startPos)
    {
        m_StartPos = startPos;
        m_GameControl = control;

    }


    bool m_Destoryed = false;
    public Action<GameItemBase> DestoryedAction;
    public Action<ItemType> ItemTriggerEnter;

    // Update is called once per frame
    void Update()
    {
        if (m_Destoryed)
            return;

        // Before Init the threshold is 0, so any item with positive z is removed on its first
        // frame.
        if (transform.position.z > m_StartPos)
        {
            DeleteObj();
        }
    }

    private void OnTriggerEnter(Collider collider)
    {
        if (collider.CompareTag("Player"))
        {
            TriggerEnter(collider);
        }
    }

    private void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.CompareTag("Player"))
        {
            CollisionEnter(collision);
        }
    }
    protected virtual void CollisionEnter(Collision collision)
    {
        if (ItemTriggerEnter != null)
            ItemTriggerEnter(m_CurItemType);
    }

    protected virtual void TriggerEnter(Collider collider)
    {
        if (ItemTriggerEnter != null)
            ItemTriggerEnter(m_CurItemType);
    }

    public void DeleteObj()
    {
        if (m_Destoryed)
            return;
        m_Destoryed = true;
        Destroy(this.gameObject);
    }

    /// <summary>
    /// Unity calls OnDestroy for every destruction, including scene unload, not only through
    /// DeleteObj.
    /// </summary>
    private void OnDestroy()
    {
        if (DestoryedAction != null)
            DestoryedAction(this);
    }
    
    protected void ProcessHaptic()
    {
        if (GameRecordData.Instantiate.HapticOn)
        {
            // The pattern {0, 30} is passed with the default index -1; nothing is sent when
            // haptics are off in the saved record.
            long[] ls = new long[] { 0, 30L };
            GameExtensions.SetVibratorAndroid(gameObject.name, ls);
        }
    }

    
}
