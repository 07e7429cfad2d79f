/*
 * Holds one emoticon item's cached parts. InitItemActionEmoticon must run first; SetEnable then
 * turns the collider on while hiding the lock sprite, or turns it off while showing the lock.
 */
using UnityEngine;

public class Item_ActionEmoticon : MonoBehaviour
{
    public void InitItemActionEmoticon()
    {
        m_Tf = transform;
        // The GameObject name must be an integer, otherwise int.Parse throws.
        m_nIndex = int.Parse( gameObject.name );
        m_colliser = m_Tf.GetComponent<BoxCollider> ();
        m_sLock = m_Tf.Find("Panel_Depth/spr_Lock").GetComponent<UISprite> ();
    }

    public void SetEnable( bool isEnable )
    {
        m_colliser.enabled = isEnable;
        m_sLock.gameObject.SetActive( !isEnable );
    }
    public int GetIndex()
    {
        return m_nIndex;
    }

    public Transform GetTF()
    {
        return m_Tf;
    }

    private int	            m_nIndex;
    private Transform       m_Tf;
    private BoxCollider     m_colliser;
    private UISprite        m_sLock;
}
