/*
 * Empty component: Start and Update contain no code.
 */
using UnityEngine;
using UnityEngine.UI;

public class MergeGameToolViewMoveImage : MonoBehaviour
{

    void Start()
    {
        
    }

    void Update()
    {
        
    }
}
