/*
 * Instance lazily creates one shared reader under a lock and loads the "language" CSV resource
 * into it; once set, it is returned without loading again.
 */
using UnityEngine;

public class language : CSVReader
{
    private static volatile language _instance = null;
    private static readonly object lockHelper = new object();
    public static language Instance()
    {
        // 如果类的实例不存在则创建，否则直接返回
        if (_instance == null)
        {
            lock (lockHelper)
            {
                if (_instance == null)
                {
                    _instance = new language();
                }
                _instance.Load("language");
            }
        }
        return _instance;
    }
}
