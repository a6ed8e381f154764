/*
 * Its OnTriggerEnter2D check returns true on every call, with no condition.
 */
using UnityEngine;

public class EdgeDetector : MonoBehaviour
{
    void Start()
    {
        
    }

    void Update()
    {
        
    }

    public bool OnTriggerEnter2D()
    {
        return true;
    }
}
