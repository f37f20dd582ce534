/*
 * Instance lazily creates one shared reader under a lock and loads the "guide_skip" CSV resource
 * into it; once set, it is returned without loading again.
 */
using UnityEngine;

public class guide_skip : CSVReader
{
    private static volatile guide_skip _instance = null;
    private static readonly object lockHelper = new object();
    public static guide_skip Instance()
    {
        // 如果类的实例不存在则创建，否则直接返回
        if (_instance == null)
        {
            lock (lockHelper)
            {
                if (_instance == null)
                {
                    _instance = new guide_skip();
                }
                _instance.Load("guide_skip");
            }
        }
        return _instance;
    }
}
