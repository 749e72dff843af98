/*
 * A static event hub. Game code adds handlers to these delegates and raises them when currency,
 * unlocks, tool drags, levels or red-point badges change.
 */
using UnityEngine;
using System;

public class GameActionLibrary
{
    /// <summary>
    /// Starts as an empty lambda, so it can be invoked with no null check; the bool tells whether
    /// the amount went up.
    /// </summary>
    public static Action<bool> OnChangeGlod = (bool isUp) => { };
    public static Action<bool> OnChangeGem = (bool isUp) => { };
    public static Action<bool> OnChangeHeart = (bool isUp) => { };

    public static Action<int> OnUnlockItem = (int id) => { };

    /// <summary>
    /// Fields with no initial value stay null until a handler is added, so raise them with
    /// ?.Invoke. Assigning with = replaces every existing handler.
    /// </summary>
    public static Action OnMixtureToolViewClickUp;

    public static Action<MixtureToolView> OnMixtureToolViewDragStart;

    public static Action<MixtureToolView, Vector3> OnMixtureToolViewDragEnd = (MixtureToolView toolView , Vector3 pos) => { };

    public static Action OnSelectToolChange;

    public static Action OnMaxLevelChange;

    public static Action OnChangeMinSpeedGlod;

    public static Action OnCompleteRateUpdate;


    public static Action OnChangeBreakItemLabelBtnRedPoint;

    public static Action OnChangeCheckInLabelRedPoint;

    public static Action OnChangeDailyLabelRedPoint;

    public static Action OnChangeAchievementLabelRedPoint;
}
