/*
 * Writes device startup step numbers to the Unity log through one shared static instance.
 */
using UnityEngine;

namespace DYLog
{
    /// <summary>
    /// 设备启动步骤日志
    /// </summary>
    public class DevieceLogManager
    {
        public static DevieceLogManager instance = new DevieceLogManager();

        public void sendStepLog(int step)
        {
            Debug.Log("step log: " + step);
        }
    }
}
