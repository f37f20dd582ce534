/*
 * Instance lazily creates one shared reader under a lock and loads the "goods" CSV resource into
 * it; once set, it is returned without loading again.
 */
using UnityEngine;

public class goods : CSVReader
{
    private static volatile goods _instance = null;
    private static readonly object lockHelper = new object();
    public static goods Instance()
    {
        // 如果类的实例不存在则创建，否则直接返回
        if (_instance == null)
        {
            lock (lockHelper)
            {
                if (_instance == null)
                {
                    _instance = new goods();
                }
                _instance.Load("goods");
            }
        }
        return _instance;
    }
}
