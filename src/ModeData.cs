using UnityEngine;

/// <summary>
/// One mode's saved levels: LevelStates (0 locked, 1 open, 2 cleared) and LevelStars, level n at
/// index n - 1; a new save opens level 1.
/// </summary>
public class ModeData
{
    public int[] LevelStates;
    public int[] LevelStars;
    EN_MODETYPE m_mode;

    public ModeData(EN_MODETYPE mode, int levelCount)
    {
        m_mode = mode;
        LevelStates = new int[levelCount];
        LevelStars = new int[levelCount];
        for (int i = 0; i < levelCount; i++)
        {
            LevelStates[i] = PlayerPrefs.GetInt(Key("LevelState", i), i == 0 ? 1 : 0);
            LevelStars[i] = PlayerPrefs.GetInt(Key("LevelStar", i), 0);
        }
    }

    string Key(string name, int index)
    {
        return name + "_" + (int)m_mode + "_" + index;
    }

    public void Save()
    {
        for (int i = 0; i < LevelStates.Length; i++)
        {
            PlayerPrefs.SetInt(Key("LevelState", i), LevelStates[i]);
            PlayerPrefs.SetInt(Key("LevelStar", i), LevelStars[i]);
        }
    }

    /// <summary>
    /// The stars of a chapter's five levels (chapter 1 holds levels 1-5).
    /// </summary>
    public int GetPassLevelStars(int chapter)
    {
        int stars = 0;
        for (int i = (chapter - 1) * 5; i < chapter * 5 && i < LevelStars.Length; i++)
        {
            if (i >= 0)
            {
                stars += LevelStars[i];
            }
        }
        return stars;
    }
}
