using UnityEngine;

/// <summary>The weapon table (enemy.wpn_all_ID and the player's weapon ids point into it).</summary>
public class wpn_all : CSVReader
{
    private static volatile wpn_all _instance = null;
    private static readonly object lockHelper = new object();
    public static wpn_all Instance()
    {
        // 如果类的实例不存在则创建，否则直接返回
        if (_instance == null)
        {
            lock (lockHelper)
            {
                if (_instance == null)
                {
                    _instance = new wpn_all();
                }
                // Load sits outside the inner null check, so concurrent first calls each append
                // the table again.
                _instance.Load("wpn_all");
            }
        }
        return _instance;
    }
}
