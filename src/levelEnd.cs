/*
 * Instance lazily creates one shared reader under a lock and loads the "levelEnd" CSV resource
 * into it; once set, it is returned without loading again.
 */
using UnityEngine;

public class levelEnd : CSVReader
{
    private static volatile levelEnd _instance = null;
    private static readonly object lockHelper = new object();
    public static levelEnd Instance()
    {
        // 如果类的实例不存在则创建，否则直接返回
        if (_instance == null)
        {
            lock (lockHelper)
            {
                if (_instance == null)
                {
                    _instance = new levelEnd();
                }
                _instance.Load("levelEnd");
            }
        }
        return _instance;
    }
}
