/*
 * Destroys its game object m_DestroyTime seconds after the object starts.
 */
using UnityEngine;

public class DestroyScript : MonoBehaviour {
    
    public float m_DestroyTime = 1.0f;

    void Start ()
    {
        Destroy(gameObject, m_DestroyTime);
    }
}
