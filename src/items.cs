/*
 * Instance lazily creates one shared reader under a lock and loads the "items" CSV resource into
 * it; once set, it is returned without loading again.
 */
using UnityEngine;

public class items : CSVReader
{
    private static volatile items _instance = null;
    private static readonly object lockHelper = new object();
    public static items Instance()
    {
        // 如果类的实例不存在则创建，否则直接返回
        if (_instance == null)
        {
            lock (lockHelper)
            {
                if (_instance == null)
                {
                    _instance = new items();
                }
                _instance.Load("items");
            }
        }
        return _instance;
    }
}
