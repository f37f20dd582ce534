/*
 * Instance lazily creates one shared reader under a lock and loads the "boss_skill" CSV resource
 * into it; once set, it is returned without loading again.
 */
using UnityEngine;

public class boss_skill : CSVReader
{
    private static volatile boss_skill _instance = null;
    private static readonly object lockHelper = new object();
    public static boss_skill Instance()
    {
        // 如果类的实例不存在则创建，否则直接返回
        if (_instance == null)
        {
            lock (lockHelper)
            {
                if (_instance == null)
                {
                    _instance = new boss_skill();
                }
                _instance.Load("boss_skill");
            }
        }
        return _instance;
    }
}
