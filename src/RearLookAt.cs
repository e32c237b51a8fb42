/*
 * Each frame, turns this object to face along the offset from the target's local position.
 */
using UnityEngine;

public class RearLookAt : MonoBehaviour
{
    public Transform target;
    
    void Update()
    {
        Vector3 relativePos = transform.localPosition - target.localPosition;
        
        
        Quaternion rotation = Quaternion.LookRotation(relativePos);
        transform.localRotation = rotation;
    }
}
