/*
 * Polls touch and mouse input every frame and turns a press and release of the first pointer into
 * the static OnTouchStart and OnTouchEnd callbacks, which GameControl assigns. The static
 * m_CanTouch flag gates all of it, so one switch blocks play input for the whole scene. Presses
 * and releases that land on interface elements are dropped by raycasting through the current
 * EventSystem.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

public class GameTouchEventControl : MonoBehaviour
{
    public static Action OnTouchStart;
    public static Action OnTouchEnd;

    /// <summary>
    /// Changes only when a callback actually runs, so it keeps its value while no handler is
    /// assigned.
    /// </summary>
    public static bool m_IsTouching;

    public static bool m_CanTouch;
    private void Update()
    {
        if (!m_CanTouch)
        {
            return;
        }
        if (Input.touchCount > 0)
        {
            // Only the first touch is read; extra fingers neither start nor end a break.
            if (Input.GetTouch(0).phase == TouchPhase.Began)
            {
                // Returning here also skips the mouse checks for this frame.
                if (PointOverGui(Input.touches[0].position))
                    return;
                if (OnTouchStart != null)
                {
                    OnTouchStart.Invoke();
                    m_IsTouching = true;
                }
            }

            if (Input.GetTouch(0).phase == TouchPhase.Ended || Input.GetTouch(0).phase == TouchPhase.Canceled)
            {
                if (PointOverGui(Input.touches[0].position))
                    return;
                if (OnTouchEnd != null)
                {
                    OnTouchEnd.Invoke();
                    m_IsTouching = false;
                }
            }
            // A touch is also reported as mouse button 0, so the mouse checks are skipped.
            return;
        }

        // Mouse button 0 drives the same callbacks, so clicks start and stop breaking as a touch
        // does.
        if (Input.GetMouseButtonDown(0))
        {
            if (PointOverGui(Input.mousePosition))
                return;

            if (OnTouchStart != null)
            {
                OnTouchStart.Invoke();
                m_IsTouching = true;
            }
        }

        if (Input.GetMouseButtonUp(0))
        {
            if (PointOverGui(Input.mousePosition))
                return;

            if (OnTouchEnd != null)
            {
                OnTouchEnd.Invoke();
                m_IsTouching = false;
            }
        }
    }

    /// <summary>
    /// Reused on every call so raycasts do not allocate; RaycastGui returns this same list, so a
    /// caller's results are overwritten by the next call.
    /// </summary>
    List<RaycastResult> tempRaycastResults = new List<RaycastResult>(10);
    EventSystem tempEventSystem;
    PointerEventData tempPointerEventData;

    /// <summary>
    /// Determines if there is a Canvas UI GameObject at the given Camera Space position
    /// </summary>
    public bool PointOverGui(Vector2 screenPosition)
    {
        // The mask clears bit 2, so hits on objects in layer 2, Unity's Ignore Raycast layer, are
        // not counted.
        return RaycastGui(screenPosition, ~(1 << 2)).Count > 0;
    }

    /// <summary>
    /// 获取Gui Hit列表，先取Render Order较大值，再取Camera Depth较大值
    /// </summary>
    public List<RaycastResult> RaycastGui(Vector2 screenPosition, LayerMask layerMask)
    {
        tempRaycastResults.Clear();

        var eventSys = EventSystem.current;
        if (eventSys != null)
        {
            // The event data is created once and reset only when the current EventSystem changes,
            // so state left by another EventSystem is cleared.
            if (eventSys != tempEventSystem)
            {
                tempEventSystem = eventSys;
                if (tempPointerEventData == null)
                {
                    tempPointerEventData = new PointerEventData(tempEventSystem);
                }
                else
                {
                    tempPointerEventData.Reset();
                }
            }

            tempPointerEventData.position = screenPosition;
            eventSys.RaycastAll(tempPointerEventData, tempRaycastResults);

            // Walking from the end lets RemoveAt drop entries without shifting the ones still to
            // be checked.
            if (tempRaycastResults.Count > 0)
            {
                //用layermask移除非需要记录的节点, 由界面上的RaycastTarget的值获取，该层不添加处理
                for (int i = tempRaycastResults.Count - 1; i >= 0; i--)
                {
                    var ugui = tempRaycastResults[i];
                    // A hit stays only if its layer bit is set in the mask; with ~(1 << 2), a hit
                    // on layer 5 stays and one on layer 2 is removed.
                    if (((1 << ugui.gameObject.layer) & layerMask) == 0)
                    {
                        tempRaycastResults.RemoveAt(i);
                    }
                }
            }
        }
        else
        {
            Debug.LogError("Failed to RaycastGui because your scene doesn't have an event system! To add one, go to: GameObject/UI/EventSystem");
        }

        return tempRaycastResults;
    }
}
