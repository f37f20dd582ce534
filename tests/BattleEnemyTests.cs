using System.Collections.Generic;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The battle's enemies and player (views actor/enemy/Enemy, actor/player/Player), driven as the battle's controllers do.
public class BattleEnemyTests
{
    static PlayerData NewBattle()
    {
        EngineLoop.Reset();
        PlayerPrefs.DeleteAll();
        GameStatistics.ResetData();
        PlayerData p = ((GameObject)Object.Instantiate(Resources.Load("actor/player/Player"))).GetComponent<PlayerData>();
        EngineLoop.Frame(1f / 30);
        return p;
    }

    static EnemyModel Body(Vector3 at = default)
    {
        return ((GameObject)Object.Instantiate(Resources.Load("actor/enemy/Enemy"), at, Quaternion.identity)).GetComponent<EnemyModel>();
    }

    // As the spawner does: an enemy body gets its table id and is switched on.
    static EnemyModel Spawn(string id, Vector3 at = default)
    {
        EnemyModel e = Body(at);
        e.CreateEnemy(id);
        e.Loaded = true;
        return e;
    }

    // A hit on a part of a body, as a bullet or blow reports it.
    static void Hit(Component body, string part, object source, DamageInfo.DamageType type = DamageInfo.DamageType.PlayerBullet)
    {
        var d = new DamageInfo(source, type, new GameObject("bullet").transform, 0);
        d.Hit = new Hit { hit = System.Array.Find(body.GetComponentsInChildren<Collider>(), c => c.name == part) };
        d.Hit.hit_pos = d.Hit.hit.transform.position;
        vp_TargetEvent<DamageInfo>.Register(d.AttackItem, EventName.SHOW_BULLETEFFECT, x => { });
        vp_TargetEvent<DamageInfo>.Send(body.gameObject, EventName.DAMAGE, d);
    }

    static object Var(EnemyModel e, string name)
    {
        return e.BehaviorTree.GetVariable(name).GetValue();
    }

    [Fact]
    public void EnemyComesUpFromItsTables()
    {
        NewBattle();
        EnemyModel e = Spawn("1001");
        Assert.Equal(new object[] { 1, 150f, 150f, 20f, 20f, 5f, "AK47", 60f, 90f }, new object[] { e.enemy_type, e.enemy_HP, e.Enemy_CurrentHp,
            e.enemy_atk, e.atk_distance, e.Enemy_def_head, e.WeaponData.wpn_model, (float)e.ItemData.Item_damage_lower, (float)e.ItemData.Item_damage_upper });
        Assert.Contains((e.EDropItem.itemId, e.EDropItem.itemCount), new[] { (9999, 50), (3001, 1) });
        Assert.Equal((6001, 1), (e.EDropLuckyBag.itemId, e.EDropLuckyBag.itemCount));
        Assert.Equal("EnemyAI_1", e.BehaviorTree.ExternalBehavior.name);
        Assert.True(e.GetComponent<HandAttack>() && e.GetComponent<HitHand>() && e.MuzzleFlashOwer);
        Assert.NotNull(e.Rhand.transform.Find("AK47(Clone)"));
        Assert.False(e.RpgGun.gameObject.activeSelf);
        Assert.False(e.LaserOwner.transform.GetChild(0).gameObject.activeSelf);
        EngineLoop.Frame(1f / 30);
        Assert.Equal("步兵 Lv.1", e.transform.Find("EnemyPlate(Clone)/Name").GetComponent<Text>().text);
    }

    // Snipers: red alert, laser; RPG men: yellow alert, rocket launcher, no gun model. Drops: a weight of 0 is never
    // picked, a count below 0 gives 0, drop_ID -1 gives nothing.
    [Fact]
    public void TypesGetTheirAlertsGunsAndDrops()
    {
        NewBattle();
        EnemyModel sniper = Spawn("1002");
        EnemyModel rpg = Spawn("1003");
        EnemyModel zombie = Spawn("1020");
        Assert.NotNull(sniper.BodyPoint[0].transform.Find("ef_direnyujing_hong(Clone)"));
        Assert.True(sniper.LaserOwner.transform.GetChild(0).gameObject.activeSelf);
        Assert.True(rpg.RpgGun.gameObject.activeSelf);
        Assert.Equal(3, rpg.Rhand.transform.childCount); // its shot effect, gun fire and RPG gun: no gun model
        rpg.PlayAlert();
        Assert.True(rpg.BodyPoint[0].transform.Find("ef_direnyujing_huang(Clone)").GetComponent<ParticleSystem>().isPlaying);
        Assert.Equal((9999, 100), (sniper.EDropItem.itemId, sniper.EDropItem.itemCount));
        Assert.Equal((3001, 0), (rpg.EDropItem.itemId, rpg.EDropItem.itemCount));
        Assert.Equal((9999, 0), (zombie.EDropItem.itemId, zombie.EDropItem.itemCount));
    }

    [Fact]
    public void DamageIsAttackLessThePartsDefence()
    {
        PlayerData p = NewBattle();
        EnemyModel e = Spawn("1001");
        float shown = 0;
        vp_TargetEvent<float>.Register(e.gameObject, EventName.CHANGEENEMYHP, v => shown = v);
        // M4A1 40 against def 10: head x0.5, body x1, limbs x0.8; bullets add 0-2.
        foreach (var (part, dmg) in new[] { ("Head", 35f), ("Body", 30f), ("Legs", 32f) })
        {
            float before = e.Enemy_CurrentHp;
            Hit(e, part, p);
            Assert.InRange(before - e.Enemy_CurrentHp, dmg, dmg + 2);
        }
        Assert.Equal(e.Enemy_CurrentHp, shown);
        float left = e.Enemy_CurrentHp;
        e.State = EnemyModel.E_ENEMY_STATE.Invincible;
        Hit(e, "Head", p);
        e.State = EnemyModel.E_ENEMY_STATE.Normal;
        e.Loaded = false;
        Hit(e, "Head", p);
        Assert.Equal(left, e.Enemy_CurrentHp);
        e.Loaded = true;
        p.WeaponData.wpn_atk = 3;
        Hit(e, "Body", p);
        Assert.InRange(left - e.Enemy_CurrentHp, 1, 3);

        // A pooled body loaded again as 1002 (def 6, head 3) after a head hit as 1003 (def 12, head 6).
        p.WeaponData.wpn_atk = 40;
        EnemyModel pooled = Spawn("1003");
        Hit(pooled, "Head", p);
        pooled.SetData("1002");
        Hit(pooled, "Head", p);
        Assert.InRange(100 - pooled.Enemy_CurrentHp, 37, 39);

        // A person (People layer, given before the table data) is hurt as an enemy is.
        EnemyModel person = Body();
        foreach (Transform t in person.GetComponentsInChildren<Transform>()) t.gameObject.layer = Layers.People;
        person.CreateEnemy("1001");
        Hit(person, "Body", p);
        Assert.InRange(150 - person.Enemy_CurrentHp, 30, 32);
    }

    // The player takes the enemy's attack less the hero's part defence: none in god mode, after game over, or from
    // the zombie storm while crouching; the HP goes out in UPDATEPROGRESS.
    [Fact]
    public void PlayerDamageRules()
    {
        PlayerData p = NewBattle();
        EnemyModel e = Spawn("1001");
        float shown = 0;
        vp_GlobalEvent<float>.Register(EventName.UPDATEPROGRESS, v => shown = v);
        Hit(p, "Head", e, DamageInfo.DamageType.EnemyBullet);
        Assert.InRange(p.Hero_CurHP, 83, 85);
        Assert.Equal(p.Hero_CurHP, shown);
        float hp = p.Hero_CurHP;
        PlayerDataManager m = PlayerDataManager.GetInstance();
        m.m_gameState = GameDefine.E_GameState.E_God;
        Hit(p, "Body", e, DamageInfo.DamageType.EnemyBullet);
        m.m_gameState = GameDefine.E_GameState.E_Normal;
        m.m_IsGameOver = true;
        Hit(p, "Body", e, DamageInfo.DamageType.EnemyBullet);
        m.m_IsGameOver = false;
        var role = GameDefine.RoleActionType.E_Crouch;
        vp_GlobalEventReturn<GameDefine.RoleActionType>.Register(EventName.ROLESTATE, () => role);
        Hit(p, "Body", e, DamageInfo.DamageType.ZombieStorm);
        Assert.Equal(hp, p.Hero_CurHP);
        role = GameDefine.RoleActionType.E_Stand;
        Hit(p, "Body", e, DamageInfo.DamageType.ZombieStorm);
        Assert.Equal(hp - 1, p.Hero_CurHP);
    }

    // The player's fall opens the revive window (once the blow is done); a suicide bomb's blast (NO_REBORN) opens none.
    [Fact]
    public void PlayersFallOpensTheReviveWindowUnlessNoReborn()
    {
        PlayerData p = NewBattle();
        p.Hero_CurHP = 1;
        Hit(p, "Body", Spawn("1001"), DamageInfo.DamageType.EnemyBullet);
        EngineLoop.Frame(1f / 30);
        GameObject window = GameObject.Find("ReBornPresent(Clone)");
        Assert.NotNull(window);
        PopUiManager.GetInstance().RemovePopUI(window);
        p = NewBattle();
        ((GameObject)Object.Instantiate(Resources.Load("bomb/suicidebomb"))).GetComponent<BombModel>().OpenExplode();
        EngineLoop.Frame(1f / 30);
        Assert.Equal(0, p.Hero_CurHP);
        Assert.Null(GameObject.Find("ReBornPresent(Clone)"));
    }

    // A revive (the window's global RESURGENCE) fills the fallen player's health up: it is hurt again.
    [Fact]
    public void RevivedPlayerIsHurtAgain()
    {
        PlayerData p = NewBattle();
        EnemyModel e = Spawn("1001");
        p.Hero_CurHP = 1;
        Hit(p, "Body", e, DamageInfo.DamageType.EnemyBullet);
        vp_GlobalEvent.Send(EventName.RESURGENCE);
        Hit(p, "Body", e, DamageInfo.DamageType.EnemyBullet);
        Assert.InRange(p.Hero_CurHP, 88, 90);
    }

    // Killed by headshots: stopped, ragdoll pushed, plate hidden, kill counted (battle, save, day, activities), drop and
    // headshot item sent, guide events, off the target list, gone after 4 s.
    [Fact]
    public void DeathCountsTheKillAndDrops()
    {
        PlayerData p = NewBattle();
        GuideManager.Instance();
        EnemyModel e = Spawn("1001");
        e.Killed = "8";
        e.NextTarget = new Vector3(1, 2, 3);
        var targets = ((SharedVec3List)GlobalVariables.Instance.GetVariable("m_allNextTarget")).Value;
        targets.Add(e.NextTarget);
        var drops = new List<DropItem>();
        vp_GlobalEvent<DropItem>.Register(EventName.DROPITEM, drops.Add);
        EngineLoop.Frame(1f / 30);
        for (int i = 0; i < 10 && e.Enemy_CurrentHp > 0; i++) Hit(e, "Head", p);
        Assert.Equal(0, e.Enemy_CurrentHp);
        Assert.False(e.transform.Find("EnemyPlate(Clone)").gameObject.activeSelf);
        Assert.False(e.Loaded || e.BodyPoint[0].rigidbody.isKinematic);
        Assert.NotEqual(Vector3.zero, e.BodyPoint[0].rigidbody.velocity);
        Assert.Equal((int)AIState.Dead, Var(e, "m_aiState"));
        Assert.Equal(new[] { 1, 1, 1, 1 }, new[] { GameStatistics.GetKillEnemyCount(), PlayerPrefs.GetInt("KillNum"),
            SaveManager.Instance.loadDailyDataByType(GameDefine.DailyDataType.e_killNum), UDActMgr.GetStatistics(EN_CDTYPE.KillEnemy) });
        Assert.Equal(new[] { e.EDropItem.itemId, 5002 }, drops.ConvertAll(d => d.itemId));
        Assert.Empty(targets);
        EngineLoop.Frames(6);
        Assert.True(GuideManager.Instance().isGuide() && GuideManager.Instance().GetCurrentID() == 8);
        EngineLoop.Frames(115);
        Assert.Equal(Vector3.one * -255, e.transform.position);
        Assert.False(e.Animator.gameObject.activeSelf);
    }

    // A suicide-bomb zombie's death goes to its tree alone; a self-death is no kill; an escape fails the mission once.
    [Fact]
    public void ZombieSelfDeathAndEscape()
    {
        PlayerData p = NewBattle();
        EnemyModel zombie = Spawn("1020");
        EnemyModel e = Spawn("1001");
        var dead = new List<EnemyModel>();
        var failed = new List<EnemyModel>();
        vp_GlobalEvent<EnemyModel>.Register(EventName.ENEMYDEAD, dead.Add);
        vp_GlobalEvent<EnemyModel>.Register(EventName.GAMEFAIL_MODE, failed.Add);
        Hit(zombie, "Head", p);
        Hit(zombie, "Head", p);
        Assert.Equal(new object[] { 0f, (int)AIState.Dead, true },
            new object[] { zombie.Enemy_CurrentHp, Var(zombie, "m_aiState"), zombie.BodyPoint[0].rigidbody.isKinematic });
        e.SelfDead();
        Assert.Equal(new[] { e }, dead);
        Assert.Equal(0, GameStatistics.GetKillEnemyCount());
        e.EscapeSucess();
        e.EscapeSucess();
        Assert.Equal(new[] { e }, failed);
    }

    // HAND_ATTACK hits the player's nearest part (the legs: def 10 x 0.8) within 3 units.
    [Fact]
    public void MeleeHitsThePlayerWithinThreeUnits()
    {
        PlayerData p = NewBattle();
        EnemyModel near = Spawn("1001", new Vector3(0, 0, 2));
        EnemyModel far = Spawn("1001", new Vector3(0, 0, 6));
        vp_TargetEvent<object>.Send(far.gameObject, EventName.HAND_ATTACK, far);
        EngineLoop.Frames(2);
        Assert.Equal(100, p.Hero_CurHP);
        vp_TargetEvent<object>.Send(near.gameObject, EventName.HAND_ATTACK, near);
        EngineLoop.Frames(2);
        Assert.Equal(100 - (20 - 8), p.Hero_CurHP);
    }

    // Level 1's goal texts and rewards; goals met from the battle's statistics (headshots by enemy kind, no time
    // recorded is no timed win, one-weapon needs the flag and the weapon's type, a type with no rule is never met).
    [Fact]
    public void MissionGoals()
    {
        NewBattle();
        Assert.Equal(new[] { "消灭所有敌人", "爆头3个敌人", "血量50%以上通关" },
            new[] { MissionInfo.GetMissionInfo(1, 1), MissionInfo.GetMissionInfo(1, 2), MissionInfo.GetMissionInfo(1, 3) });
        Assert.Equal(new[] { 500f, 100f, 0f }, new[] { MissionInfo.GetMissionAward(1, 1), MissionInfo.GetMissionAward(1, 2), MissionInfo.GetMissionAward(1, 3) });
        Assert.False(MissionInfo.isFinishMission(1, 0));
        GameStatistics.SetKillAllEnemy();
        GameStatistics.addHitHeadCount(2, 1);
        Assert.False(MissionInfo.isFinishMission(3, 3));
        GameStatistics.addHitHeadCount(1, 4);
        Assert.True(MissionInfo.isFinishMission(1, 0) && MissionInfo.isFinishMission(3, 3) && MissionInfo.isFinishMission(5, 1));
        Assert.False(MissionInfo.isFinishMission(6, 1));
        Assert.Equal(3, PlayerPrefs.GetInt("HeadShootNum"));
        Assert.False(MissionInfo.isFinishMission(8, 120));
        GameStatistics.setCostTime(100);
        GameStatistics.setMaxCommboCount(5);
        GameStatistics.setMaxCommboCount(2);
        GameStatistics.setHpPercent(60);
        Assert.True(MissionInfo.isFinishMission(8, 120) && MissionInfo.isFinishMission(2, 5) && MissionInfo.isFinishMission(7, 50));
        Assert.False(MissionInfo.isFinishMission(9, 1));
        GameStatistics.setOnlyUseWeapon(true);
        Assert.True(MissionInfo.isFinishMission(9, 1));
        Assert.False(MissionInfo.isFinishMission(9, 2) || MissionInfo.isFinishMission(15, 0));
    }

    // Level 1's shield boss: below blood1 % its guide runs; below 10 % once that guide is done, it turns invincible
    // once and casts skill 1304 through its own tree's variables.
    [Fact]
    public void LevelOneBossGuideAndSpecialSkill()
    {
        PlayerData p = NewBattle();
        GlobalData.levelNum = 1;
        EnemyModel e = Body();
        LevelBoosAk boss = e.gameObject.AddComponent<LevelBoosAk>();
        e.CreateEnemy("1013");
        e.Loaded = true;
        EnemyModel other = Spawn("1013");
        boss.setBlood(30, 101);
        int downs = 0;
        vp_GlobalEvent.Register(EventName.PLAYER_DOWN_ACTION, () => downs++);
        e.Enemy_CurrentHp = 250;
        EngineLoop.Frame(1f / 30);
        Assert.Equal(101, GuideManager.Instance().GetCurrentID());
        e.Enemy_CurrentHp = 50;
        EngineLoop.Frame(1f / 30);
        Assert.Equal(EnemyModel.E_ENEMY_STATE.Normal, e.State);
        vp_GlobalEvent<int>.Send("GUIDE_FINISH", 101);
        EngineLoop.Frames(3);
        Assert.Equal(new object[] { false, EnemyModel.E_ENEMY_STATE.Invincible, "1304", 1, 1 },
            new object[] { GuideManager.Instance().isGuide(), e.State, Var(e, "m_curSkillId"), Var(e, "m_guidspecial"), downs });
        Assert.Equal(Time.time - 2f / 30, ((Dictionary<string, float>)Var(e, "m_skillCdTime"))["1304"], 3);
        Assert.False(((Dictionary<string, float>)Var(other, "m_skillCdTime")).ContainsKey("1304"));
        Hit(e, "Head", p);
        Assert.Equal(50, e.Enemy_CurrentHp);
    }

    // Level 15's boss below half HP pauses the game with the M4A1 prompt; its button resumes, sends the award and closes it.
    [Fact]
    public void LevelFifteenBossPromptPausesUntilItsButton()
    {
        NewBattle();
        EnemyModel e = Body();
        e.gameObject.AddComponent<Level15BoosAk>();
        e.CreateEnemy("1013");
        var awards = new List<int>();
        vp_GlobalEvent<int>.Register(EventName.SENDGUIDEAWARD, awards.Add);
        EngineLoop.Frame(1f / 30);
        Assert.Null(GameObject.Find("TipButton"));
        e.Enemy_CurrentHp = 499;
        EngineLoop.Frame(1f / 30);
        Assert.Equal(0, Time.timeScale);
        Assert.Equal("BOSS太强，体验下M4A1吧！", GameObject.Find("boardText").GetComponent<Text>().text);
        Host.Execute("click TipButton");
        EngineLoop.Frame(1f / 30);
        Assert.Equal(1, Time.timeScale);
        Assert.Equal(new[] { 2 }, awards);
        Assert.Null(GameObject.Find("TipButton"));
    }

    // FixRotation, run by the tree of a bust enemy, turns it to face its last attack point's cover.
    [Fact]
    public void FixRotationFacesTheCover()
    {
        NewBattle();
        EnemyModel e = Spawn("1001");
        e.attack_pos = new[] { "1", "3" };
        Transform cover = new GameObject("blindage_3").transform;
        cover.rotation = Quaternion.Euler(0, 90, 0);
        var task = new BehaviorDesigner.Runtime.Tasks.Enemy.FixRotation { gameObject = e.gameObject };
        task.OnAwake();
        Assert.Equal(TaskStatus.Success, task.OnUpdate());
        Assert.Equal(cover.rotation, e.transform.rotation);
    }
}
