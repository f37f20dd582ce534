/// <summary>The weapon table (enemy.wpn_all_ID and the player's weapon ids point into it).</summary>
public class wpn_all : CSVReader
{
    private static wpn_all _instance;
    public static wpn_all Instance()
    {
        if (_instance == null)
        {
            _instance = new wpn_all();
            _instance.Load("wpn_all");
        }
        return _instance;
    }
}
