/*
 * Instance lazily creates one shared reader under a lock and loads the "Factory_7" CSV resource
 * into it; once set, it is returned without loading again.
 */
using UnityEngine;

public class Factory_7 : CSVReader
{
    private static volatile Factory_7 _instance = null;
    private static readonly object lockHelper = new object();
    public static Factory_7 Instance()
    {
        // 如果类的实例不存在则创建，否则直接返回
        if (_instance == null)
        {
            lock (lockHelper)
            {
                if (_instance == null)
                {
                    _instance = new Factory_7();
                }
                _instance.Load("Factory_7");
            }
        }
        return _instance;
    }
}
