/*
 * One shared reader of the "level_title" table, built and loaded on the first Instance call.
 */
using UnityEngine;

public class level_title : CSVReader
{
    private static volatile level_title _instance = null;
    private static readonly object lockHelper = new object();
    public static level_title Instance()
    {
        // 如果类的实例不存在则创建，否则直接返回
        if (_instance == null)
        {
            // The lock and second null check keep two first callers on different threads from each
            // building an instance.
            lock (lockHelper)
            {
                if (_instance == null)
                {
                    _instance = new level_title();
                }
                _instance.Load("level_title");
            }
        }
        return _instance;
    }
}
