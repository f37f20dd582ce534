/// <summary>
/// The hero at one level, from the hero table (ID = level), with the current exp.
/// </summary>
public class HeroData
{
    public int m_level;
    public float hero_cur_EXP;
    public float hero_MaxEXP;
    public float hero_total_HP;
    public float hero_cur_HP;
    public float hero_total_def;
    public float hero_total_speed;
    public float hero_Energy_max;
    /// <summary>Share of the defence that covers a hit on the head, the body or the limbs.</summary>
    public float hero_cur_def_head;
    public float hero_cur_def_body;
    public float hero_cur_def_limbs;

    public HeroData(int level)
    {
        string id = level.ToString();
        hero t = hero.Instance();
        m_level = level;
        hero_MaxEXP = t.getFloatById(id, "hero_exp");
        hero_total_HP = t.getFloatById(id, "hero_hp");
        hero_cur_HP = hero_total_HP;
        hero_total_def = t.getFloatById(id, "hero_def");
        hero_total_speed = t.getFloatById(id, "hero_speed");
        hero_Energy_max = t.getFloatById(id, "hero_energy");
        hero_cur_def_head = t.getFloatById(id, "def_head");
        hero_cur_def_body = t.getFloatById(id, "def_body");
        hero_cur_def_limbs = t.getFloatById(id, "def_limbs");
    }
}
