/*
 * Passes a dropped material ID straight on to the ForgeStage singleton to forge it.
 */
using UnityEngine;

public class ForgeDragDropSurface : MonoBehaviour
{
    public void Forge(int MaterialID)
    {
        ForgeStage.GetInstance().Forge(MaterialID);
    }
}
