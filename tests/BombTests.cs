using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class BombTests
{
    static ResoucesLoading Pool { get { return ResoucesLoading.Instance; } }

    static PlayerData Player()
    {
        Host.Execute("open actor/player/Player");
        return GameObject.Find("Player").GetComponent<PlayerData>();
    }

    // An enemy from the table, placed and brought in as the battle does.
    static EnemyModel Enemy(string id, Vector3 at)
    {
        Host.Execute("open actor/enemy/Enemy");
        EnemyModel enemy = GameObject.Find("Enemy").GetComponent<EnemyModel>();
        enemy.transform.position = at;
        enemy.CreateEnemy(id);
        enemy.Loaded = true;
        return enemy;
    }

    static ItemUseData Item(string id)
    {
        var data = new ItemUseData();
        data.LoadDataById(id);
        return data;
    }

    static List<float> PlayerHps()
    {
        var hps = new List<float>();
        vp_GlobalEvent<float>.Register(EventName.UPDATEPROGRESS, hps.Add);
        return hps;
    }

    // A player's grenade lands on the enemy after 1.2 s, blows up 0.1 s later with the item's damage (no defence for blasts),
    // GRENADERBOOM goes out and the grenade goes back to the pool; thrown again far away it hurts nobody.
    [Fact]
    public void PlayerGrenadeBlowsUpOnTheEnemy()
    {
        EngineLoop.Reset();
        PlayerPrefs.DeleteAll();
        Player();
        EnemyModel enemy = Enemy("1001", new Vector3(8, 0, 0));
        var hand = new GameObject("hand");
        hand.transform.position = Vector3.up;
        int booms = 0;
        vp_GlobalEvent.Register(EventName.GRENADERBOOM, () => booms++);
        GameObject g = Pool.Instantiate("bomb/grenade", Vector3.zero, Quaternion.identity);
        Grenades grenade = g.GetComponent<Grenades>();
        grenade.initGrenades(hand, DamageInfo.DamageType.PlayerExplosion, Item("3001"));
        EngineLoop.Frames(2);
        Assert.Equal(hand.transform.position - 0.11f * Vector3.up, g.transform.position);
        float hp = enemy.Enemy_CurrentHp;
        grenade.ThrowGrenades(enemy.transform.position);
        Assert.True(g.GetComponentInChildren<GrenadesTail>() != null);
        EngineLoop.Frames(37);
        Assert.Equal(enemy.transform.position, g.transform.position);
        Assert.Equal(hp, enemy.Enemy_CurrentHp);
        EngineLoop.Frames(3);
        Assert.InRange(hp - enemy.Enemy_CurrentHp, 40, 60);
        Assert.Equal(1, booms);
        Assert.False(g.activeSelf);

        hp = enemy.Enemy_CurrentHp;
        Assert.Same(g, Pool.Instantiate("bomb/grenade", Vector3.zero, Quaternion.identity));
        var otherHand = new GameObject("otherHand");
        grenade.initGrenades(otherHand, DamageInfo.DamageType.PlayerExplosion, Item("3001"));
        EngineLoop.Frames(2);
        Assert.Equal(-0.11f * Vector3.up, g.transform.position);
        grenade.ThrowGrenades(new Vector3(-20, 0, 0));
        EngineLoop.Frames(45);
        Assert.Equal(2, booms);
        Assert.Equal(hp, enemy.Enemy_CurrentHp);
    }

    // An enemy's grenade shows the red ring where it lands, blows up 2 s later on the player only (not the enemy beside
    // it, and with no GRENADERBOOM), and the ring goes back with it.
    [Fact]
    public void EnemyGrenadeWarnsThenHitsOnlyThePlayer()
    {
        EngineLoop.Reset();
        PlayerPrefs.DeleteAll();
        PlayerData player = Player();
        EnemyModel enemy = Enemy("1001", new Vector3(2, 0, 0));
        List<float> hps = PlayerHps();
        int booms = 0;
        vp_GlobalEvent.Register(EventName.GRENADERBOOM, () => booms++);
        GameObject g = Pool.Instantiate("bomb/grenade", enemy.transform.position, Quaternion.identity);
        Grenades grenade = g.GetComponent<Grenades>();
        grenade.initGrenades(enemy.gameObject, DamageInfo.DamageType.EnemyExplosion, enemy.ItemData);
        EngineLoop.Frames(1);
        float hp = player.Hero_CurHP, enemyHp = enemy.Enemy_CurrentHp;
        grenade.ThrowGrenades(Vector3.zero);
        EngineLoop.Frames(37);
        GameObject ring = GameObject.Find("ef_grenade_warning_red(Clone)");
        Assert.InRange(Vector3.Distance(Vector3.zero, ring.transform.position), 0, 0.1f);
        EngineLoop.Frames(58);
        Assert.Empty(hps);
        EngineLoop.Frames(3);
        Assert.InRange(hp - player.Hero_CurHP, 60, 90);
        Assert.Equal(new[] { player.Hero_CurHP }, hps);
        Assert.Equal(enemyHp, enemy.Enemy_CurrentHp);
        Assert.Equal(0, booms);
        Assert.False(g.activeSelf);
        Assert.False(ring.activeSelf);
    }

    // An enemy's fire bomb lands after its flight time and leaves burning ground that hurts the player every Shot_gap
    // (1 s) for Shot_time (5 s); then the ground and the bomb go back to the pool.
    [Fact]
    public void FireBombBurnsThePlayerWhileTheGroundBurns()
    {
        EngineLoop.Reset();
        PlayerPrefs.DeleteAll();
        PlayerData player = Player();
        player.Hero_CurHP = 1000;
        var hand = new GameObject("hand");
        hand.transform.position = new Vector3(6, 1, 0);
        var times = new List<float>();
        vp_GlobalEvent<float>.Register(EventName.UPDATEPROGRESS, hp => times.Add(Time.time));
        GameObject b = Pool.Instantiate("bomb/firebomb", hand.transform.position, Quaternion.identity);
        FireBomb bomb = b.GetComponent<FireBomb>();
        bomb.initFireBomb(hand, DamageInfo.DamageType.EnemyFireGround, Item("3002"), 0.9f);
        EngineLoop.Frames(1);
        Assert.Same(hand.transform, b.transform.parent);
        bomb.ThrowFireBomb(Vector3.zero);
        EngineLoop.Frames(26);
        Assert.Null(GameObject.Find("ef_enemy_fireground(Clone)"));
        EngineLoop.Frames(2);
        GameObject ground = GameObject.Find("ef_enemy_fireground(Clone)");
        Assert.Equal(Vector3.zero, ground.transform.position);
        EngineLoop.Frames(180);
        Assert.Equal(5, times.Count);
        for (int i = 1; i < times.Count; i++)
        {
            Assert.InRange(times[i] - times[i - 1], 1f, 1.1f);
        }
        Assert.InRange(1000 - player.Hero_CurHP, 150, 250);
        Assert.False(ground.activeSelf);
        Assert.False(b.activeSelf);

        // Reused for another thrower: in his hand; landing, it leaves alone the ground another bomb has taken since.
        Assert.Same(b, Pool.Instantiate("bomb/firebomb", hand.transform.position, Quaternion.identity));
        FireBomb other = Pool.Instantiate("bomb/firebomb", hand.transform.position, Quaternion.identity).GetComponent<FireBomb>();
        other.initFireBomb(hand, DamageInfo.DamageType.EnemyFireGround, Item("3002"), 0.9f);
        other.ThrowFireBomb(Vector3.zero);
        EngineLoop.Frames(28);
        Assert.True(ground.activeSelf);
        var otherHand = new GameObject("otherHand");
        bomb.initFireBomb(otherHand, DamageInfo.DamageType.EnemyFireGround, Item("3002"), 0.9f);
        Assert.Same(otherHand.transform, b.transform.parent);
        bomb.ThrowFireBomb(new Vector3(50, 0, 0));
        EngineLoop.Frames(28);
        Assert.True(ground.activeSelf);
        Assert.Equal(Vector3.zero, ground.transform.position);
    }

    // ZOMBIEEXPLOSION_CREATE moves the bomb to the point and hurts the player there once; the bomb goes back after 3.5 s.
    [Fact]
    public void ZombieBombBlowsUpOnceWhereItIsSent()
    {
        EngineLoop.Reset();
        PlayerPrefs.DeleteAll();
        PlayerData player = Player();
        List<float> hps = PlayerHps();
        EngineLoop.Frames(1);
        GameObject bomb = Pool.Instantiate("bomb/zombiebomb", new Vector3(30, 0, 0), Quaternion.identity);
        vp_TargetEvent<Vector3, DamageInfo.DamageType, ItemUseData>.Send(bomb, EventName.ZOMBIEEXPLOSION_CREATE,
            Vector3.right, DamageInfo.DamageType.ZombieExplosion, Item("3002"));
        Assert.Equal(Vector3.right, bomb.transform.position);
        Assert.Single(hps);
        EngineLoop.Frames(104);
        Assert.Single(hps);
        Assert.True(bomb.activeSelf);
        EngineLoop.Frames(2);
        Assert.False(bomb.activeSelf);
    }

    // The flash shows, then the blast kills everything within 100 (player and enemies), NO_REBORN goes out, and a second
    // later GAMEFAIL_MODE with the bomber.
    [Fact]
    public void SuicideBombKillsAllAndFailsTheGameASecondLater()
    {
        EngineLoop.Reset();
        PlayerPrefs.DeleteAll();
        PlayerData player = Player();
        EnemyModel bomber = Enemy("1001", new Vector3(3, 0, 0));
        Host.Execute("open bomb/suicidebomb");
        GameObject bomb = GameObject.Find("suicidebomb");
        bomb.transform.position = bomber.transform.position;
        bomb.GetComponent<BombModel>().SetModel(bomber);
        int noReborn = 0;
        EnemyModel failed = null;
        vp_GlobalEvent.Register(EventName.NO_REBORN, () => noReborn++);
        vp_GlobalEvent<EnemyModel>.Register(EventName.GAMEFAIL_MODE, m => failed = m);
        EngineLoop.Frames(1);
        Host.Execute("call suicidebomb BombModel.OpenFlash");
        Assert.True(bomb.transform.Find("Flash").gameObject.activeSelf);
        Host.Execute("call suicidebomb BombModel.OpenExplode");
        Assert.False(bomb.transform.Find("Flash").gameObject.activeSelf);
        Assert.Equal(1, noReborn);
        Assert.Equal(0, player.Hero_CurHP);
        Assert.Equal(0, bomber.Enemy_CurrentHp);
        Host.Execute("frames 29");
        Assert.Null(failed);
        Host.Execute("frames 1");
        Assert.Same(bomber, failed);
    }

    // Effects come from the pool by path; the sixth effect kept hands the oldest back (hidden, at the top of the scene)
    // and it is the next one made; an unknown path makes nothing.
    [Fact]
    public void PooledEffects()
    {
        EngineLoop.Reset();
        PlayerPrefs.DeleteAll();
        DecalManager.Instance.Clear();
        var hit = new GameObject("hit");
        var effects = new List<GameObject>();
        for (int i = 0; i < 6; i++)
        {
            GameObject e = Pool.Instantiate(ResoucesLoading.GRENADE_WARNING_RED, Vector3.one * i, Quaternion.identity);
            e.transform.parent = hit.transform;
            DecalManager.Instance.AddEffect(e);
            effects.Add(e);
        }
        Assert.False(effects[0].activeSelf);
        Assert.Null(effects[0].transform.parent);
        Assert.True(effects[1].activeSelf);
        Assert.Same(effects[0], Pool.Instantiate(ResoucesLoading.GRENADE_WARNING_RED, Vector3.up, Quaternion.identity));
        Assert.True(effects[0].activeSelf);
        Assert.Equal(Vector3.up, effects[0].transform.position);
        Assert.Null(Pool.Instantiate("effect/none", Vector3.zero, Quaternion.identity));
    }
}
