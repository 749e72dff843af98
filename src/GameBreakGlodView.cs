/*
 * A MonoBehaviour whose Start and Update methods are both empty, so it does nothing at runtime.
 */
using UnityEngine;

public class GameBreakGlodView : MonoBehaviour
{
    void Start()
    {
        
    }
    void Update()
    {
        
    }

}
