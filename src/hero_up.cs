/*
 * Instance lazily creates one shared reader under a lock and loads the "hero_up" CSV resource into
 * it; once set, it is returned without loading again.
 */
using UnityEngine;

public class hero_up : CSVReader
{
    private static volatile hero_up _instance = null;
    private static readonly object lockHelper = new object();
    public static hero_up Instance()
    {
        // 如果类的实例不存在则创建，否则直接返回
        if (_instance == null)
        {
            lock (lockHelper)
            {
                if (_instance == null)
                {
                    _instance = new hero_up();
                }
                _instance.Load("hero_up");
            }
        }
        return _instance;
    }
}
