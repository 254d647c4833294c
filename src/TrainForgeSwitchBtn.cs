/*
 * When the button receives OnClick it calls TrainManager.Instance.EnableTrain with true and 201;
 * Start is empty.
 */
using UnityEngine;

public class TrainForgeSwitchBtn : MonoBehaviour
{
    //----------------------------------------------------
    // Log
    //----------------------------------------------------
    const string LOG_SCOPE = "TrainForgeSwitchBtn:";

    //----------------------------------------------------
    // method
    //----------------------------------------------------
    //　インスタンス生成時に呼ばれる
    void Start()
    {
    }

    //　左クリック
    void OnClick()
    {
        TrainManager.Instance.EnableTrain(true, 201);
    }
}
