/*
 * Instance lazily creates one shared reader under a lock and loads the "item_shop" CSV resource
 * into it; once set, it is returned without loading again.
 */
using UnityEngine;

public class item_shop : CSVReader
{
    private static volatile item_shop _instance = null;
    private static readonly object lockHelper = new object();
    public static item_shop Instance()
    {
        // 如果类的实例不存在则创建，否则直接返回
        if (_instance == null)
        {
            lock (lockHelper)
            {
                if (_instance == null)
                {
                    _instance = new item_shop();
                }
                _instance.Load("item_shop");
            }
        }
        return _instance;
    }
}
