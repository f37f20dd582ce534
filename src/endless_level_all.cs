/*
 * Instance lazily creates one shared reader under a lock and loads the "endless_level_all" CSV
 * resource into it; once set, it is returned without loading again.
 */
using UnityEngine;

public class endless_level_all : CSVReader
{
    private static volatile endless_level_all _instance = null;
    private static readonly object lockHelper = new object();
    public static endless_level_all Instance()
    {
        // 如果类的实例不存在则创建，否则直接返回
        if (_instance == null)
        {
            lock (lockHelper)
            {
                if (_instance == null)
                {
                    _instance = new endless_level_all();
                }
                _instance.Load("endless_level_all");
            }
        }
        return _instance;
    }
}
