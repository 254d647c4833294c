/*
 * Stage lifecycle contract: enter, per-frame update, leave, GUI and level-loaded callbacks.
 */
using UnityEngine;

public interface IStage
{
    void OnEnter();
    void OnUpdate();
    void OnLeave();
    void OnGUI();
    void OnLevelLoaded();
}
