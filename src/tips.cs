/*
 * Gives one shared reader of the "tips" table: the first Instance call creates it and loads the
 * table, and later calls return it.
 */
using UnityEngine;

public class tips : CSVReader
{
    private static volatile tips _instance = null;
    private static readonly object lockHelper = new object();
    public static tips Instance()
    {
        // 如果类的实例不存在则创建，否则直接返回
        if (_instance == null)
        {
            lock (lockHelper)
            {
                if (_instance == null)
                {
                    _instance = new tips();
                }
                _instance.Load("tips");
            }
        }
        return _instance;
    }
}
