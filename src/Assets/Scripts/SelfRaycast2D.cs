/*
 * Reports whether Physics2D's pick at this object's position is its own collider.
 */
using UnityEngine;

public class SelfRaycast2D : MonoBehaviour
{
    Collider2D  itsCollider;


    void    Awake()
    {
        itsCollider = GetComponent<Collider2D>();
    }


    public bool Test()
    {
        return Physics2D.OverlapPoint(transform.position) == itsCollider;
    }
}
