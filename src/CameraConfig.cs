/*
 * Instance lazily creates one shared reader under a lock and loads the "CameraConfig" CSV resource
 * into it; once set, it is returned without loading again.
 */
using UnityEngine;

public class CameraConfig : CSVReader
{
    private static volatile CameraConfig _instance = null;
    private static readonly object lockHelper = new object();
    public static CameraConfig Instance()
    {
        // 如果类的实例不存在则创建，否则直接返回
        if (_instance == null)
        {
            lock (lockHelper)
            {
                if (_instance == null)
                {
                    _instance = new CameraConfig();
                }
                _instance.Load("CameraConfig");
            }
        }
        return _instance;
    }
}
