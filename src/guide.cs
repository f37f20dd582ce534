/*
 * Instance lazily creates one shared reader under a lock and loads the "guide" CSV resource into
 * it; once set, it is returned without loading again.
 */
using UnityEngine;

public class guide : CSVReader
{
    private static volatile guide _instance = null;
    private static readonly object lockHelper = new object();
    public static guide Instance()
    {
        // 如果类的实例不存在则创建，否则直接返回
        if (_instance == null)
        {
            lock (lockHelper)
            {
                if (_instance == null)
                {
                    _instance = new guide();
                }
                _instance.Load("guide");
            }
        }
        return _instance;
    }
}
