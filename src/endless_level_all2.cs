/*
 * Instance lazily creates one shared reader under a double-checked lock, and only the call that
 * creates it loads the "endless_level_all2" CSV resource; later calls return it unchanged.
 */
using UnityEngine;

public class endless_level_all2 : CSVReader
{
    private static volatile endless_level_all2 _instance = null;
    private static readonly object lockHelper = new object();
    public static endless_level_all2 Instance()
    {
        // 如果类的实例不存在则创建，否则直接返回
        if (_instance == null)
        {
            lock (lockHelper)
            {
                if (_instance == null)
                {
                    _instance = new endless_level_all2();
                    _instance.Load("endless_level_all2");
                }
              
            }
        }
        return _instance;
    }
}
