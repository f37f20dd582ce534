/*
 * Keeps one shared wpn_parts: the first call creates it under a lock, rechecking null so only one
 * is made, and calls Load("wpn_parts") on it; later calls just return it.
 */
using UnityEngine;

public class wpn_parts : CSVReader
{
    private static volatile wpn_parts _instance = null;
    private static readonly object lockHelper = new object();
    public static wpn_parts Instance()
    {
        // 如果类的实例不存在则创建，否则直接返回
        if (_instance == null)
        {
            lock (lockHelper)
            {
                if (_instance == null)
                {
                    _instance = new wpn_parts();
                }
                _instance.Load("wpn_parts");
            }
        }
        return _instance;
    }
}
