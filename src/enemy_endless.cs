/*
 * Instance lazily creates one shared reader under a lock and loads the "enemy_endless" CSV
 * resource into it; once set, it is returned without loading again.
 */
using UnityEngine;

public class enemy_endless : CSVReader
{
    private static volatile enemy_endless _instance = null;
    private static readonly object lockHelper = new object();
    public static enemy_endless Instance()
    {
        // 如果类的实例不存在则创建，否则直接返回
        if (_instance == null)
        {
            lock (lockHelper)
            {
                if (_instance == null)
                {
                    _instance = new enemy_endless();
                }
                _instance.Load("enemy_endless");
            }
        }
        return _instance;
    }
}
