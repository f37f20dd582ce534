/*
 * Instance lazily creates one shared reader under a lock and loads the "initial_info" CSV resource
 * into it; once set, it is returned without loading again.
 */
using UnityEngine;

public class initial_info : CSVReader
{
    private static volatile initial_info _instance = null;
    private static readonly object lockHelper = new object();
    public static initial_info Instance()
    {
        // 如果类的实例不存在则创建，否则直接返回
        if (_instance == null)
        {
            lock (lockHelper)
            {
                if (_instance == null)
                {
                    _instance = new initial_info();
                }
                _instance.Load("initial_info");
            }
        }
        return _instance;
    }
}
