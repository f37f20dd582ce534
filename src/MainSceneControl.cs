/*
 * Creates the main scene's UI panels on demand from assigned prefabs and exposes itself through
 * the static Instance set in Awake. Each Instantiate method builds its panel once, caches it and
 * returns the cached object on later calls. Unity's null check treats a destroyed object as null,
 * so a panel is rebuilt after it has been destroyed. OnDestroy clears the prefab references and
 * Instance.
 */
using UnityEngine;
public class MainSceneControl : MonoBehaviour {

    public Camera MainCamera;
    public GameObject ShopPrefab;
    public GameObject MissionPrefab;
    public GameObject RankPrefab;
    public GameObject ItemPrefab;
    public GameObject EquipPrefab;
    public GameObject WeaponPrefab;
    public GameObject RolePrefab;
    public GameObject LevelPrefab;

    private GameObject shopUI = null;
    private GameObject missionUI = null;
    private GameObject rankUI = null;
    private GameObject itemUI = null;
    private GameObject equipUI = null;
    private GameObject weaponUI = null;
    private GameObject roleUI = null;
    private GameObject levelUI = null;

    /// <summary>
    /// Set to the last object that ran Awake, and cleared on destroy.
    /// </summary>
    public static MainSceneControl Instance;

    void OnDestroy()
    {
        Instance.MainCamera = null;
        Instance.ShopPrefab = null;
        Instance.MissionPrefab = null;
        Instance.RankPrefab = null;
        Instance.ItemPrefab = null;
        Instance.EquipPrefab = null;
        Instance.WeaponPrefab = null;
        Instance.RolePrefab = null;
        Instance.LevelPrefab = null;

        Instance = null;
    }

    void Awake()
    {
        Instance = this;
    }

    public GameObject InstantiateShop()
    {
        // A null result from InstantiatePrefab is cached as null, so the next call tries again.
        if (shopUI == null)
        {
            shopUI = InstantiatePrefab(ShopPrefab);
        }

        return shopUI;
    }

    public GameObject InstantiateMission()
    {
        if (missionUI == null)
        {
            missionUI = InstantiatePrefab(MissionPrefab);
        }

        return missionUI;
    }

    public GameObject InstantiateRank()
    {
        if (rankUI == null)
        {
            rankUI = InstantiatePrefab(RankPrefab);
        }

        return rankUI;
    }

    public GameObject InstantiateItem()
    {
        if (itemUI == null)
        {
            itemUI = InstantiatePrefab(ItemPrefab);
        }

        return itemUI;
    }

    public GameObject InstantiateEquip()
    {
        if (equipUI == null)
        {
            equipUI = InstantiatePrefab(EquipPrefab);
        }

        return equipUI;
    }

    public GameObject InstantiateWeapon()
    {
        if (weaponUI == null)
        {
            weaponUI = InstantiatePrefab(WeaponPrefab);
        }

        return weaponUI;
    }

    public GameObject InstantiateRole()
    {
        if (roleUI == null)
        {
            roleUI = InstantiatePrefab(RolePrefab);
        }

        return roleUI;
    }

    public GameObject InstantiateLevel()
    {
        if (levelUI == null)
        {
            levelUI = InstantiatePrefab(LevelPrefab);
        }

        return levelUI;
    }

    private GameObject InstantiatePrefab(GameObject prefab)
    {
        if (prefab != null)
        {
            GameObject obj = Instantiate(prefab) as GameObject;
            // The prefab root must carry a Canvas; its worldCamera is set to MainCamera so the
            // canvas renders with the scene camera.
            obj.GetComponent<Canvas>().worldCamera = MainCamera;
            return obj;
        }

        // An unassigned prefab yields null instead of an error.
        return null;
    }
}
