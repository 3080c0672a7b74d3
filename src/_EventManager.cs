/*
 * Persistent singleton that holds global event delegates and a win counter; each delegate starts
 * as an empty lambda, so invoking one with no subscribers does not throw.
 */
using UnityEngine;
using System;
using _CustomUtilities;
public class _EventManager: PersistentSingleton<_EventManager>
{

    #region GAME_PROGRESS_EVENTS

    public static Action<bool> OnGamePaused=(bool a)=>{};
    public static Action OnLevelPassed = () => { };
    public static Action OnLevelFailed = () => { };
    public static Action OnCheckpointAchieved = () => { };
    public static Action<bool> OnEnemyTargetLocated=(bool a)=>{};

    #endregion
    #region INGAME_EVENTS

    public int _winCounter;
    #endregion
}
