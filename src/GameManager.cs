/*
 * Holds the game's shared static state and the string keys under which progress, store items and
 * per-round values are kept in ObscuredPrefs, and seeds those keys with defaults. initBasicData
 * seeds first-launch data through initStoreData and its four group initializers, each of which
 * writes an item only while that item's base key is still empty; it then resets per-round values
 * on every call. Lives are tied to a stored time reference and GetDeviceRunningTime:
 * CalculateLifeByTime adds one life per 600 elapsed seconds, up to DEFAULT_LIFE_COUT, and updates
 * AddLifeLeftTime. IsHasEnoughLifeOrCoins and ReduceOneLife then check and spend either a life or
 * 500 coins. The remaining helpers map revive counts to coin prices and store keys to payment
 * codes.
 */
using System;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;


/// <summary>
/// A static class, so every field here is one process-wide value shared by all callers; fields not
/// written to ObscuredPrefs start from their initializers again on each launch.
/// </summary>
public static class GameManager
{
    //最高速度
    public const float RUSHSPEED = 2400.0f;

    // 记住 游戏是背景不动 角色速度变换 。位移角色向右前进，位移变换

    public static float speed, bgMovespeed, lastSpeed, lastBgMovespeed;

    public static float progressValue;

    public static bool IsGoStoreFromLevelMap = false;

    public static int defaultGoStoreTabIndex = 0;

    public static GameStatus gameStatus;

    /// <summary>
    /// Serves as both the starting life count seeded in initAbilityGroup and the ceiling that
    /// CalculateLifeByTime refills to; GetAddLiftSeconds also treats a count at or above it as
    /// full.
    /// </summary>
    public const int DEFAULT_LIFE_COUT = 5;

    //设备ID
    public const string DeviceId = "DEVICES_ID";
    //设备开机时间
    public const string DeviceRunningTime = "DEVICES_RUNNING_TIME";
    //设备IS信息
    public const string DeviceSIMInfo = "DEVICES_SIM";

    /// <summary>
    /// Key names for per-round values; initBasicData resets GameSceneIndex and ReviveCount to 0 on
    /// every call, not only on first launch.
    /// </summary>
    public const string GameRoundBGSpeed = "gameRoundBGSpeed";
    public const string GameRoundSpeed = "gameRoundSpeed";
    public const string ReviveCount = "ReviveCount";
    public const string GameSceneIndex = "GameSceneIndex";

    //游戏中场景对应的背景enum
    public enum SceneIndex
    {
        /// <summary>
        /// Values are implicit and sequential: Dinning 0, trainsition01 1, Yard 2, trainsition02 3,
        /// Street 4, trainsition03 5, SuperDinning 6, so inserting a member shifts every later
        /// number stored as an int.
        /// </summary>
        Dinning = 0,
        trainsition01,
        Yard,
        trainsition02,
        Street,
        trainsition03,

        SuperDinning
    }

    private const string HighScoreKey = "HIGH_SCORE_KEY";
    private const string PlayerCoinKey = "PLAYER_COIN_KEY";

    //背景音乐开关
    public const string BackgroundMuiscMute = "BackgroundMuiscMute";
    //死亡界面需要随机显示的图
    public const string DeadIconNameKey = "DEAD_ICON_NAME";
    //当前最佳记录
    public const string BestDistanceKey = "BEST_DISTANCE";
    //总金币
    public const string TotalCoinsKey = "TOTAL_COINS";
    //本轮吃的豆子
    public const string RoundBeansKey = "ROUND_BEANS";
    //本轮吃的金币
    public const string RoundCoinsKey = "ROUND_COINS";
    //本轮跑的距离
    public const string RoundDistanceKey = "ROUND_DISTANCE";
    //选中时显示的角色
    public const string TofuEquipRoleKey = "EQUIP_TOFU_KEY";
    //TofuRoleKey的key
    public const string TofuRoleKey_Native = "Item_Role_Native";
    /// <summary>
    /// Each role key does two jobs: its own value marks the role as seeded, and it is the prefix
    /// for the role's detail keys, e.g. TofuRoleKey_Rabbit + TofuPriceKey gives
    /// "Item_Role_RabbitTOFU_PRICE_KEY".
    /// </summary>
    public const string TofuRoleKey_Rabbit = "Item_Role_Rabbit";
    public const string TofuRoleKey_Chicken = "Item_Role_Chicken";
    public const string TofuRoleKey_Samurai = "Item_Role_Samurai";
    public const string TofuRoleKey_Viking = "Item_Role_Viking";
    public const string TofuRoleKey_Magician = "Item_Role_Magician";

    /// <summary>
    /// Suffixes appended to a role key; TofuDescriptionKey is also appended to ability, usage and
    /// capsule keys in initAbilityGroup.
    /// </summary>
    public const string TofuNameKey = "TOFU_NAME_KEY";
    public const string TofuPriceKey = "TOFU_PRICE_KEY";
    public const string TofuDescriptionKey = "TOFU_DES_KEY";
    public const string TofuIconNameKey = "TOFU_ICON_KEY";
    public const string TofuStausKey = "TOFU_STATUS_KEY";
    /// <summary>
    /// Set to 3 in two places: initBasicData on every call and initTofuRole when the Viking role is
    /// first seeded.
    /// </summary>
    public const string TofuRoleKeyVikingProtecCount = "VIKING_TOFU_PROTECT_COUNT_KEY";

    //商店 7大类T
    //能力类3C
    public const string TofuAbilityRushKey = "Item_Upgrade_Rush_";
    /// <summary>
    /// Concatenation is literal, so "Item_Upgrade_Rush_" + TofuAbilityIconKey gives
    /// "Item_Upgrade_Rush__ICON_KEY" with two underscores; any reader of these values must build
    /// the key the same way.
    /// </summary>
    public const string TofuAbilityAttactKey = "Item_Upgrade_Magnet_";
    public const string TofuAbilityProtectKey = "Item_Upgrade_Protect_";
    //使用类UT
    public const string TofuAbilityDoubleCoinKey = "Item_Usage_Double_Coin";
    /// <summary>
    /// Usage items store a remaining count under key + TofuSpecialAbilityCountKey, seeded to 0.
    /// </summary>
    public const string TofuAbilityReviveKey = "Item_Usage_Revive";

    //道具剩余数量
    public const string TofuSpecialAbilityCountKey = "TOFU_SPECIAL_ABILITY_COUNT_KEY";

    //双倍金币能力是否生效
    public const string TofuAbilityDoubleCoinActiveKey = "TOFU_ABILITY_DOUBLE_ACTIVE_KEY";

    //系统复活能力 这个不用页面关闭就清除了
    public const string TofuAbilityRoundReviveKey = "Item_Usage_ROUND_REVIVE_KEY";

    //胶囊类4CL
    public const string TofuCapsuleRushKey = "Item_Usage_Headstart";
    /// <summary>
    /// TofuLifeKey + TofuSpecialAbilityCountKey holds the current life count that every life method
    /// reads and writes.
    /// </summary>
    public const string TofuCapsuleAttactKey = "Item_Usage_Magnet";
    public const string TofuCapsuleProtectKey = "Item_Usage_Protect";
    public const string TofuLifeKey = "Item_Usage_Battery";


    /// <summary>
    /// Suffixes shared by the upgrade, usage and capsule groups.
    /// </summary>
    public const string TofuAbilityIconKey = "_ICON_KEY";
    public const string TofuAbilityLevelKey = "_LEVEL_KEY";


    /// <summary>
    /// The constants are numbered 01 to 04, but their values are "02" to "05". Upgrade abilities
    /// store all four prices; usage, capsule and life items store only PriceKey01.
    /// </summary>
    public const string TofuAbilityPriceKey01 = "02_PRICE_KEY";
    public const string TofuAbilityPriceKey02 = "03_PRICE_KEY";
    public const string TofuAbilityPriceKey03 = "04_PRICE_KEY";
    public const string TofuAbilityPriceKey04 = "05_PRICE_KEY";

    //币值类4CO
    public const string CoinsKey01 = "Item_Coins_2000";
    /// <summary>
    /// The coin amount granted is read from CoinsKeyCount, not from the number in the key's name;
    /// for example, CoinsKey01 stores 6000.
    /// </summary>
    public const string CoinsKey02 = "Item_Coins_5500";
    public const string CoinsKey03 = "Item_Coins_12000";
    public const string CoinsKey04 = "Item_Coins_28000";
    public const string CoinsKey05 = "Item_Coins_80000";


    /// <summary>
    /// Suffixes for coin packs; CoinsKeyPrice is reused by the package group. Prices are stored as
    /// strings, not ints.
    /// </summary>
    public const string CoinsKeyName = "COINS_NAME";
    public const string CoinsKeyIcon = "COINS_ICON";
    public const string CoinsKeyCount = "COINS_COUNT";
    public const string CoinsKeyPrice = "COINS_PRICE";

    //礼包包类8P
    public const string TofuPackage01Key = "Item_Package_Startup";
    /// <summary>
    /// GetMMPayKey maps every package key here except TofuPackage06Key to a code.
    /// </summary>
    public const string TofuPackage02Key = "Item_Package_Startup_Deluxe";
    public const string TofuPackage03Key = "Item_Package_Items";
    public const string TofuPackage04Key = "Item_Package_Battery";
    public const string TofuPackage05Key = "Item_Package_Role";
    public const string TofuPackage06Key = "Item_Package_Free";
    public const string TofuPackage07Key = "Item_Package_Valuable";
    public const string TofuPackage08Key = "Item_Package_Deluxe";

    /// <summary>
    /// Package suffixes; the limit count is seeded as either 1 or -1.
    /// </summary>
    public const string TofuPackageItemBGKey = "TOFU_PACKAGE_ITEM_BG_KEY";
    public const string TofuPackageLimitCount = "TOFU_PACKAGE_LIMIT_COUNT";

    //公用key

    //游戏模式判断
    public const string GameModeKey = "GAME_MODE";

    //大关卡
    public const string BigLevleKey = "BIG_LEVEL";

    //Small Level can play
    public const string PlaySmallLevleKey = "PLAY_SMALL_LEVEL";
    /// <summary>
    /// Both level keys are seeded to 1 on first launch by initBasicData.
    /// </summary>
    public const string CanPlaySmallLevleKey = "CAN_PLAY_SMALL_LEVEL";

    //主角是否展示引导
    public const string IsGuideShown = "GUIDE_HAS_SHOW";

    //是否第一次在10元礼包 20局免费道具用
    //是否已经购买了小费 判断有3所用
    public const string IsFristShowCookerPackage = "IsFristShowCookerPackage";

    //System Date
    public const string SystemDate = "SystemDate";

    public const string ShowFreePackageCount = "ShowFreePackageCount";

    //用于爱游戏SDK计费
    public static bool ISFORAIYOUXI = false;


    #region 逻辑

    //游戏初始化数据 第一次安装的时候
    public static void initBasicData()
    {
        // An empty DeadIconNameKey value is the first-launch test; once it is set below, the whole
        // seeding block is skipped on later launches.
        string iconname = ObscuredPrefs.GetString(DeadIconNameKey);
        if (iconname.Equals(string.Empty))
        {
            ObscuredPrefs.SetString(DeadIconNameKey, "over_dead_10");
            ObscuredPrefs.SetInt(BestDistanceKey, 0);//best score
            // New installs start with 5000 coins and the Native role equipped.
            ObscuredPrefs.SetInt(TotalCoinsKey, 5000);//gold coins
            ObscuredPrefs.SetInt(IsFristShowCookerPackage, 0);
            ObscuredPrefs.SetInt(BackgroundMuiscMute, 0);
            ObscuredPrefs.SetString(TofuEquipRoleKey, TofuRoleKey_Native);
            ObscuredPrefs.SetInt(GameModeKey, 0);
            ObscuredPrefs.SetInt(BigLevleKey, 1);
            ObscuredPrefs.SetInt(PlaySmallLevleKey, 1);//最新关卡的小编号，需要判断是否是最新关卡首次去下一个大关开启
            ObscuredPrefs.SetInt(CanPlaySmallLevleKey, 1);//禁闭的关卡小编号
            // Seeds the store only on first launch here. Each group checks its own keys, so items
            // added to a group later are still seeded when that group runs on an existing install.
            initStoreData();
        }

        // These per-round values are reset on every call, whether or not this is the first launch.
        ObscuredPrefs.SetInt(GameSceneIndex, 0);
        ObscuredPrefs.SetInt(ReviveCount, 0);
        ObscuredPrefs.SetInt(RoundBeansKey, 0);
        ObscuredPrefs.SetInt(RoundCoinsKey, 0);
        ObscuredPrefs.SetInt(RoundDistanceKey, 0);
        ObscuredPrefs.SetInt(TofuAbilityDoubleCoinActiveKey, 0);
        ObscuredPrefs.SetInt(TofuRoleKeyVikingProtecCount, 3);
        // Writes all values set above to storage; the store groups already save on their own.
        ObscuredPrefs.Save();

        
    }

    //初始化商店
    public static void initStoreData()
    {
        // The groups write disjoint keys, so their order does not change the stored result, and
        // each one calls Save itself.
        initTofuRole();
        initAbilityGroup();
        initCoinsGroup();
        initPackageGroup();
    }

    //角色类2RO 5类6个 (本地的初始化)
    public static void initTofuRole()
    {
        // An empty value means the role has never been seeded; only then are its name, price, icon
        // and status written, so an existing purchase status is never overwritten.
        string roleorderkeynative = ObscuredPrefs.GetString(TofuRoleKey_Native, string.Empty);

        if (roleorderkeynative.Equals(string.Empty))
        {
            //Native
            ObscuredPrefs.SetString(TofuRoleKey_Native, "Native");
            // Detail keys are the role key plus a suffix, e.g. "Item_Role_Native" + TofuNameKey.
            ObscuredPrefs.SetString(TofuRoleKey_Native + TofuNameKey, "yuanshengdoufu");
            ObscuredPrefs.SetString(TofuRoleKey_Native + TofuDescriptionKey, "yuanshengdoufu_jieshao");
            ObscuredPrefs.SetInt(TofuRoleKey_Native + TofuPriceKey, 0);
            ObscuredPrefs.SetString(TofuRoleKey_Native + TofuIconNameKey, "store_item_chara_default");
            // Native is the only role seeded as equipped, at price 0, which matches
            // TofuEquipRoleKey being set to TofuRoleKey_Native in initBasicData.
            ObscuredPrefs.SetInt(TofuRoleKey_Native + TofuStausKey, (int)eStoreItemStatus.STATUS_EQUIPPED);
        }


        // Each role has its own guard, so an install that already has some roles seeded gets only
        // the missing ones.
        string roleorderkeyrabbit = ObscuredPrefs.GetString(TofuRoleKey_Rabbit, string.Empty);
        if (roleorderkeyrabbit.Equals(string.Empty))
        {
            //Rabbit
            ObscuredPrefs.SetString(TofuRoleKey_Rabbit, "Rabbit");
            ObscuredPrefs.SetString(TofuRoleKey_Rabbit + TofuNameKey, "tuzi");
            ObscuredPrefs.SetString(TofuRoleKey_Rabbit + TofuDescriptionKey, "tuzi_jieshao");
            ObscuredPrefs.SetInt(TofuRoleKey_Rabbit + TofuPriceKey, 5000);
            ObscuredPrefs.SetString(TofuRoleKey_Rabbit + TofuIconNameKey, "store_item_chara_rabbit");
            ObscuredPrefs.SetInt(TofuRoleKey_Rabbit + TofuStausKey, (int)eStoreItemStatus.STATUS_DEFAULT);
        }

        string roleorderkeychick = ObscuredPrefs.GetString(TofuRoleKey_Chicken, string.Empty);
        if (roleorderkeychick.Equals(string.Empty))
        {
            //Chike
            ObscuredPrefs.SetString(TofuRoleKey_Chicken, "Chicken");
            ObscuredPrefs.SetString(TofuRoleKey_Chicken + TofuNameKey, "xiaoji");
            ObscuredPrefs.SetString(TofuRoleKey_Chicken + TofuDescriptionKey, "xiaoji_jieshao");
            ObscuredPrefs.SetInt(TofuRoleKey_Chicken + TofuPriceKey, 2000);
            ObscuredPrefs.SetString(TofuRoleKey_Chicken + TofuIconNameKey, "store_item_chara_chicken");
            ObscuredPrefs.SetInt(TofuRoleKey_Chicken + TofuStausKey, (int)eStoreItemStatus.STATUS_DEFAULT);
        }

        string roleordersamurai = ObscuredPrefs.GetString(TofuRoleKey_Samurai, string.Empty);
        if (roleordersamurai.Equals(string.Empty))
        {
            //Samurai
            ObscuredPrefs.SetString(TofuRoleKey_Samurai, "Samurai");
            ObscuredPrefs.SetString(TofuRoleKey_Samurai + TofuNameKey, "wushi");
            ObscuredPrefs.SetString(TofuRoleKey_Samurai + TofuDescriptionKey, "wushi_jieshao");
            ObscuredPrefs.SetInt(TofuRoleKey_Samurai + TofuPriceKey, 10000);
            ObscuredPrefs.SetString(TofuRoleKey_Samurai + TofuIconNameKey, "store_item_chara_samurai");
            ObscuredPrefs.SetInt(TofuRoleKey_Samurai + TofuStausKey, (int)eStoreItemStatus.STATUS_DEFAULT);
        }

        string roleorderviking = ObscuredPrefs.GetString(TofuRoleKey_Viking, string.Empty);
        if (roleorderviking.Equals(string.Empty))
        {
            //Viking
            ObscuredPrefs.SetString(TofuRoleKey_Viking, "Viking");
            ObscuredPrefs.SetString(TofuRoleKey_Viking + TofuNameKey, "viking");
            ObscuredPrefs.SetString(TofuRoleKey_Viking + TofuDescriptionKey, "viking_jieshao");
            ObscuredPrefs.SetInt(TofuRoleKey_Viking + TofuPriceKey, 12000);
            ObscuredPrefs.SetString(TofuRoleKey_Viking + TofuIconNameKey, "store_item_chara_viking");
            ObscuredPrefs.SetInt(TofuRoleKey_Viking + TofuStausKey, (int)eStoreItemStatus.STATUS_DEFAULT);
            // Viking alone seeds an extra value: its protect count of 3.
            ObscuredPrefs.SetInt(TofuRoleKeyVikingProtecCount, 3);
        }

        string roleorderkeymagic = ObscuredPrefs.GetString(TofuRoleKey_Magician, string.Empty);
        if (roleorderkeymagic.Equals(string.Empty))
        {
            //Magic
            ObscuredPrefs.SetString(TofuRoleKey_Magician, "Magician");
            ObscuredPrefs.SetString(TofuRoleKey_Magician + TofuNameKey, "magician");
            ObscuredPrefs.SetString(TofuRoleKey_Magician + TofuDescriptionKey, "magician_jieshao");
            ObscuredPrefs.SetInt(TofuRoleKey_Magician + TofuPriceKey, 10000);
            ObscuredPrefs.SetString(TofuRoleKey_Magician + TofuIconNameKey, "store_item_chara_magician");
            ObscuredPrefs.SetInt(TofuRoleKey_Magician + TofuStausKey, (int)eStoreItemStatus.STATUS_DEFAULT);
        }
        // Saves once after all role blocks have run.
        ObscuredPrefs.Save();
    }

    //币值类4CO
    public static void initCoinsGroup()
    {
        // Same guard pattern as the roles: a pack is seeded only while its base key is empty.
        string roleorderkeyone = ObscuredPrefs.GetString(CoinsKey01, string.Empty);

        if (roleorderkeyone.Equals(string.Empty))
        {
            ObscuredPrefs.SetString(CoinsKey01, "CoinsKey01");
            ObscuredPrefs.SetString(CoinsKey01 + CoinsKeyName, "yiluojinbi");
            ObscuredPrefs.SetString(CoinsKey01 + CoinsKeyIcon, "store_item_coin_element_01");
            // This count is the number of coins the pack grants.
            ObscuredPrefs.SetInt(CoinsKey01 + CoinsKeyCount, 6000);
            // The price is stored as a string, so readers parse it rather than using GetInt.
            ObscuredPrefs.SetString(CoinsKey01 + CoinsKeyPrice, "6");
        }

        string roleorderkeytwo = ObscuredPrefs.GetString(CoinsKey02, string.Empty);

        if (roleorderkeytwo.Equals(string.Empty))
        {
            ObscuredPrefs.SetString(CoinsKey02, "CoinsKey02");
            ObscuredPrefs.SetString(CoinsKey02 + CoinsKeyName, "xiaotduijinbi");
            ObscuredPrefs.SetString(CoinsKey02 + CoinsKeyIcon, "store_item_coin_element_02");
            ObscuredPrefs.SetInt(CoinsKey02 + CoinsKeyCount, 15000);
            ObscuredPrefs.SetString(CoinsKey02 + CoinsKeyPrice, "12");
        }

        string roleorderkeythree = ObscuredPrefs.GetString(CoinsKey03, string.Empty);

        if (roleorderkeythree.Equals(string.Empty))
        {
            ObscuredPrefs.SetString(CoinsKey03, "CoinsKey03");
            ObscuredPrefs.SetString(CoinsKey03 + CoinsKeyName, "xiangzijinbi");
            ObscuredPrefs.SetString(CoinsKey03 + CoinsKeyIcon, "store_item_coin_element_03");
            ObscuredPrefs.SetInt(CoinsKey03 + CoinsKeyCount, 25000);
            ObscuredPrefs.SetString(CoinsKey03 + CoinsKeyPrice, "18");
        }

        string roleorderkeyfour = ObscuredPrefs.GetString(CoinsKey04, string.Empty);

        if (roleorderkeyfour.Equals(string.Empty))
        {
            ObscuredPrefs.SetString(CoinsKey04, "CoinsKey04");
            ObscuredPrefs.SetString(CoinsKey04 + CoinsKeyName, "datuijinbi");
            ObscuredPrefs.SetString(CoinsKey04 + CoinsKeyIcon, "store_item_coin_element_04");
            ObscuredPrefs.SetInt(CoinsKey04 + CoinsKeyCount, 45000);
            ObscuredPrefs.SetString(CoinsKey04 + CoinsKeyPrice, "28");
        }

        string roleorderkeyfive = ObscuredPrefs.GetString(CoinsKey05, string.Empty);

        if (roleorderkeyfive.Equals(string.Empty))
        {
            ObscuredPrefs.SetString(CoinsKey05, "CoinsKey05");
            ObscuredPrefs.SetString(CoinsKey05 + CoinsKeyName, "yinhangjinku");
            ObscuredPrefs.SetString(CoinsKey05 + CoinsKeyIcon, "store_item_coin_element_05");
            ObscuredPrefs.SetInt(CoinsKey05 + CoinsKeyCount, 80000);
            ObscuredPrefs.SetString(CoinsKey05 + CoinsKeyPrice, "50");
        }
        // Saves once after all coin blocks have run.
        ObscuredPrefs.Save();
    }

    //礼包包类8P
    public static void initPackageGroup()
    {
        // Package guard; each package stores a background sprite name, a string price and a limit
        // count.
        string roleorderkeyone = ObscuredPrefs.GetString(TofuPackage01Key, string.Empty);

        if (roleorderkeyone.Equals(string.Empty))
        {
            ObscuredPrefs.SetString(TofuPackage01Key, "TofuPackage01Key");
            ObscuredPrefs.SetString(TofuPackage01Key + TofuPackageItemBGKey, "store_package_item_xinshou");
            // The flag is read only at first seeding. Changing ISFORAIYOUXI after this package is
            // stored does not change the saved price of "1" or "0.1".
            if (ISFORAIYOUXI)
            {
                ObscuredPrefs.SetString(TofuPackage01Key + CoinsKeyPrice, "1");
            }
            else
            {
                ObscuredPrefs.SetString(TofuPackage01Key + CoinsKeyPrice, "0.1");
            }
            // Packages 01, 02 and 05 get a limit of 1; the others get -1.
            ObscuredPrefs.SetInt(TofuPackage01Key + TofuPackageLimitCount, 1);
        }

        string roleorderkeytwo = ObscuredPrefs.GetString(TofuPackage02Key, string.Empty);

        if (roleorderkeytwo.Equals(string.Empty))
        {
            ObscuredPrefs.SetString(TofuPackage02Key, "TofuPackage02Key");
            ObscuredPrefs.SetString(TofuPackage02Key + TofuPackageItemBGKey, "store_package_item_xinshou_haohua");
            ObscuredPrefs.SetString(TofuPackage02Key + CoinsKeyPrice, "2");
            ObscuredPrefs.SetInt(TofuPackage02Key + TofuPackageLimitCount, 1);
        }

        string roleorderkeythree = ObscuredPrefs.GetString(TofuPackage03Key, string.Empty);

        if (roleorderkeythree.Equals(string.Empty))
        {
            ObscuredPrefs.SetString(TofuPackage03Key, "TofuPackage03Key");
            ObscuredPrefs.SetString(TofuPackage03Key + TofuPackageItemBGKey, "store_package_item_daoju");
            ObscuredPrefs.SetString(TofuPackage03Key + CoinsKeyPrice, "6");
            ObscuredPrefs.SetInt(TofuPackage03Key + TofuPackageLimitCount, -1);
        }

        string roleorderkeyfour = ObscuredPrefs.GetString(TofuPackage04Key, string.Empty);

        if (roleorderkeyfour.Equals(string.Empty))
        {
            ObscuredPrefs.SetString(TofuPackage04Key, "TofuPackage04Key");
            ObscuredPrefs.SetString(TofuPackage04Key + TofuPackageItemBGKey, "store_package_item_tili");
            ObscuredPrefs.SetString(TofuPackage04Key + CoinsKeyPrice, "6");
            ObscuredPrefs.SetInt(TofuPackage04Key + TofuPackageLimitCount, -1);
        }

        string roleorderkeyfive = ObscuredPrefs.GetString(TofuPackage05Key, string.Empty);

        if (roleorderkeyfive.Equals(string.Empty))
        {
            ObscuredPrefs.SetString(TofuPackage05Key, "TofuPackage05Key");
            ObscuredPrefs.SetString(TofuPackage05Key + TofuPackageItemBGKey, "store_package_item_juese");
            ObscuredPrefs.SetString(TofuPackage05Key + CoinsKeyPrice, "12");
            ObscuredPrefs.SetInt(TofuPackage05Key + TofuPackageLimitCount, 1);
        }


        string roleorKeyxinShou = ObscuredPrefs.GetString(TofuPackage06Key, string.Empty);

        if (roleorKeyxinShou.Equals(string.Empty))
        {
            ObscuredPrefs.SetString(TofuPackage06Key, "TofuPackage06Key");
            ObscuredPrefs.SetString(TofuPackage06Key + TofuPackageItemBGKey, "store_package_item_luck");
            // TofuPackage06Key is seeded with price "0", and GetMMPayKey returns no code for it.
            ObscuredPrefs.SetString(TofuPackage06Key + CoinsKeyPrice, "0");
            ObscuredPrefs.SetInt(TofuPackage06Key + TofuPackageLimitCount, -1);
        }

        //Valuable
        string roleValuable = ObscuredPrefs.GetString(TofuPackage07Key, string.Empty);

        if (roleValuable.Equals(string.Empty))
        {
            ObscuredPrefs.SetString(TofuPackage07Key, "TofuPackage07Key");
            ObscuredPrefs.SetString(TofuPackage07Key + TofuPackageItemBGKey, "store_package_item_chaozhi");
            ObscuredPrefs.SetString(TofuPackage07Key + CoinsKeyPrice, "19");
            ObscuredPrefs.SetInt(TofuPackage07Key + TofuPackageLimitCount, -1);
        }

        string roleDeluxe = ObscuredPrefs.GetString(TofuPackage08Key, string.Empty);

        if (roleDeluxe.Equals(string.Empty))
        {
            ObscuredPrefs.SetString(TofuPackage08Key, "TofuPackage08Key");
            ObscuredPrefs.SetString(TofuPackage08Key + TofuPackageItemBGKey, "store_package_item_haohua");
            ObscuredPrefs.SetString(TofuPackage08Key + CoinsKeyPrice, "30");
            ObscuredPrefs.SetInt(TofuPackage08Key + TofuPackageLimitCount, -1);
        }
        // Saves once after all package blocks have run.
        ObscuredPrefs.Save();
    }

    //能力类3C
    public static void initAbilityGroup()
    {
        // The three upgrade abilities each store an icon, a starting level of 1, four prices and a
        // description key.
        string roleorderkeychongci = ObscuredPrefs.GetString(TofuAbilityRushKey, string.Empty);

        if (roleorderkeychongci.Equals(string.Empty))
        {
            ObscuredPrefs.SetString(TofuAbilityRushKey, "chongci");
            ObscuredPrefs.SetString(TofuAbilityRushKey + TofuAbilityIconKey, "store_item_item_mustard");
            ObscuredPrefs.SetInt(TofuAbilityRushKey + TofuAbilityLevelKey, 1);
            // Prices double at each step: 500, 1000, 2000, 4000. Rush, Magnet and Protect all use
            // the same ladder.
            ObscuredPrefs.SetInt(TofuAbilityRushKey + TofuAbilityPriceKey01, 500);
            ObscuredPrefs.SetInt(TofuAbilityRushKey + TofuAbilityPriceKey02, 1000);
            ObscuredPrefs.SetInt(TofuAbilityRushKey + TofuAbilityPriceKey03, 2000);
            ObscuredPrefs.SetInt(TofuAbilityRushKey + TofuAbilityPriceKey04, 4000);
            ObscuredPrefs.SetString(TofuAbilityRushKey + TofuDescriptionKey, "chongci_des");
        }

        string roleorderkeycili = ObscuredPrefs.GetString(TofuAbilityAttactKey, string.Empty);

        if (roleorderkeycili.Equals(string.Empty))
        {
            ObscuredPrefs.SetString(TofuAbilityAttactKey, "cili");
            ObscuredPrefs.SetString(TofuAbilityAttactKey + TofuAbilityIconKey, "store_item_item_magnet");
            ObscuredPrefs.SetInt(TofuAbilityAttactKey + TofuAbilityLevelKey, 1);
            ObscuredPrefs.SetInt(TofuAbilityAttactKey + TofuAbilityPriceKey01, 500);
            ObscuredPrefs.SetInt(TofuAbilityAttactKey + TofuAbilityPriceKey02, 1000);
            ObscuredPrefs.SetInt(TofuAbilityAttactKey + TofuAbilityPriceKey03, 2000);
            ObscuredPrefs.SetInt(TofuAbilityAttactKey + TofuAbilityPriceKey04, 4000);
            ObscuredPrefs.SetString(TofuAbilityAttactKey + TofuDescriptionKey, "cili_des");
        }

        string roleorderkeybaohu = ObscuredPrefs.GetString(TofuAbilityProtectKey, string.Empty);

        if (roleorderkeybaohu.Equals(string.Empty))
        {
            ObscuredPrefs.SetString(TofuAbilityProtectKey, "baohu");
            ObscuredPrefs.SetString(TofuAbilityProtectKey + TofuAbilityIconKey, "store_item_item_lid");
            ObscuredPrefs.SetInt(TofuAbilityProtectKey + TofuAbilityLevelKey, 1);
            ObscuredPrefs.SetInt(TofuAbilityProtectKey + TofuAbilityPriceKey01, 500);
            ObscuredPrefs.SetInt(TofuAbilityProtectKey + TofuAbilityPriceKey02, 1000);
            ObscuredPrefs.SetInt(TofuAbilityProtectKey + TofuAbilityPriceKey03, 2000);
            ObscuredPrefs.SetInt(TofuAbilityProtectKey + TofuAbilityPriceKey04, 4000);
            ObscuredPrefs.SetString(TofuAbilityProtectKey + TofuDescriptionKey, "baohu_des");
        }

        //使用类UT
        string roleorderkeyshuangbei = ObscuredPrefs.GetString(TofuAbilityDoubleCoinKey, string.Empty);

        if (roleorderkeyshuangbei.Equals(string.Empty))
        {
            // Usage and capsule items have no level; each stores a single price under PriceKey01
            // and a count starting at 0.
            ObscuredPrefs.SetString(TofuAbilityDoubleCoinKey, "shuangbeijinbi");
            ObscuredPrefs.SetString(TofuAbilityDoubleCoinKey + TofuAbilityIconKey, "store_item_item_double");
            ObscuredPrefs.SetInt(TofuAbilityDoubleCoinKey + TofuAbilityPriceKey01, 500);
            ObscuredPrefs.SetInt(TofuAbilityDoubleCoinKey + TofuSpecialAbilityCountKey, 0);
            ObscuredPrefs.SetString(TofuAbilityDoubleCoinKey + TofuDescriptionKey, "doublecoins_des");
        }

        string roleorderkeyfuhuo = ObscuredPrefs.GetString(TofuAbilityReviveKey, string.Empty);

        if (roleorderkeyfuhuo.Equals(string.Empty))
        {
            ObscuredPrefs.SetString(TofuAbilityReviveKey, "fuhuo");
            ObscuredPrefs.SetString(TofuAbilityReviveKey + TofuAbilityIconKey, "store_item_item_revive");
            // The revive item costs 2000, four times the 500 of the other usage items.
            ObscuredPrefs.SetInt(TofuAbilityReviveKey + TofuAbilityPriceKey01, 2000);
            ObscuredPrefs.SetInt(TofuAbilityReviveKey + TofuSpecialAbilityCountKey, 0);
            ObscuredPrefs.SetString(TofuAbilityReviveKey + TofuDescriptionKey, "revive_des");
        }

        //胶囊类4CL
        string roleorderkeycapsulerush = ObscuredPrefs.GetString(TofuCapsuleRushKey, string.Empty);
        if (roleorderkeycapsulerush.Equals(string.Empty))
        {
            ObscuredPrefs.SetString(TofuCapsuleRushKey, "capsule_rush");
            ObscuredPrefs.SetString(TofuCapsuleRushKey + TofuAbilityIconKey, "store_item_item_capsule_rush");
            ObscuredPrefs.SetInt(TofuCapsuleRushKey + TofuAbilityPriceKey01, 500);
            ObscuredPrefs.SetInt(TofuCapsuleRushKey + TofuSpecialAbilityCountKey, 0);
            ObscuredPrefs.SetString(TofuCapsuleRushKey + TofuDescriptionKey, "capsule_rush_des");
        }

        string roleorderkeycapsulecili = ObscuredPrefs.GetString(TofuCapsuleAttactKey, string.Empty);

        if (roleorderkeycapsulecili.Equals(string.Empty))
        {
            ObscuredPrefs.SetString(TofuCapsuleAttactKey, "capsule_attact");
            ObscuredPrefs.SetString(TofuCapsuleAttactKey + TofuAbilityIconKey, "store_item_item_capsule_attact");
            ObscuredPrefs.SetInt(TofuCapsuleAttactKey + TofuAbilityPriceKey01, 500);
            ObscuredPrefs.SetInt(TofuCapsuleAttactKey + TofuSpecialAbilityCountKey, 0);
            ObscuredPrefs.SetString(TofuCapsuleAttactKey + TofuDescriptionKey, "capsule_attact_des");
        }

        string roleorderkeycapsulebaohu = ObscuredPrefs.GetString(TofuCapsuleProtectKey, string.Empty);

        if (roleorderkeycapsulebaohu.Equals(string.Empty))
        {
            ObscuredPrefs.SetString(TofuCapsuleProtectKey, "capsule_protect");
            ObscuredPrefs.SetString(TofuCapsuleProtectKey + TofuAbilityIconKey, "store_item_item_capsule_protect");
            ObscuredPrefs.SetInt(TofuCapsuleProtectKey + TofuAbilityPriceKey01, 500);
            ObscuredPrefs.SetInt(TofuCapsuleProtectKey + TofuSpecialAbilityCountKey, 0);
            ObscuredPrefs.SetString(TofuCapsuleProtectKey + TofuDescriptionKey, "capsule_protect_des");
        }

        //体力类4TI
        string roleorderkeytili = ObscuredPrefs.GetString(TofuLifeKey, string.Empty);

        if (roleorderkeytili.Equals(string.Empty))
        {
            ObscuredPrefs.SetString(TofuLifeKey, "life");
            ObscuredPrefs.SetString(TofuLifeKey + TofuAbilityIconKey, "store_item_item_capsule_life");
            ObscuredPrefs.SetInt(TofuLifeKey + TofuAbilityPriceKey01, 500);
            // Life is the one item whose count starts above 0: DEFAULT_LIFE_COUT, that is 5 lives
            // on a new install.
            ObscuredPrefs.SetInt(TofuLifeKey + TofuSpecialAbilityCountKey, DEFAULT_LIFE_COUT);
            ObscuredPrefs.SetString(TofuLifeKey + TofuDescriptionKey, "life_des");
        }

        // Seeded like a usage item, with price 10000 and count 0, under its own key.
        string roleorderkeyfuhuoround = ObscuredPrefs.GetString(TofuAbilityRoundReviveKey, string.Empty);

        if (roleorderkeyfuhuoround.Equals(string.Empty))
        {
            ObscuredPrefs.SetString(TofuAbilityRoundReviveKey, "round_revive");
            ObscuredPrefs.SetString(TofuAbilityRoundReviveKey + TofuAbilityIconKey, "store_item_item_round_revive");
            ObscuredPrefs.SetInt(TofuAbilityRoundReviveKey + TofuAbilityPriceKey01, 10000);
            ObscuredPrefs.SetInt(TofuAbilityRoundReviveKey + TofuSpecialAbilityCountKey, 0);
            ObscuredPrefs.SetString(TofuAbilityRoundReviveKey + TofuDescriptionKey, "round_revive_des");
        }
        // Saves once after all ability, usage, capsule and life blocks have run.
        ObscuredPrefs.Save();
    }

    #endregion

    #region 读取支付SDK需要配置的UMENGIDKEY

    /// <summary>
    /// Returns the key unchanged; callers receive their input back as the ID.
    /// </summary>
    public static string GetUmengIDByKey(string key)
    {
        return key;
    }

    #endregion

    #region 工具类和道具能力

    //判断是否有足够的体力和金币
    public static bool IsHasEnoughLifeOrCoins()
    {
        // Applies time-based regeneration first, so the life count read next includes any lives
        // earned since the last check.
        CalculateLifeByTime(-1);

        int count = ObscuredPrefs.GetInt(GameManager.TofuLifeKey + GameManager.TofuSpecialAbilityCountKey, 0);

        // A life in stock is enough. Otherwise 500 coins are required, which is the same amount
        // ReduceOneLife deducts.
        if (count > 0)
        {
            return true;
        }
        else if (ObscuredPrefs.GetInt(GameManager.TotalCoinsKey, 0) >= 500)
        {
            return true;
        }
        else 
        {
            return false;
        }
    }

    //消耗1点体力
    public static void ReduceOneLife()
    {
        // Spends a stored life if there is one, otherwise 500 coins. It does not run
        // CalculateLifeByTime itself, so calling IsHasEnoughLifeOrCoins first gives it the
        // refreshed count.
        int count = ObscuredPrefs.GetInt(GameManager.TofuLifeKey + GameManager.TofuSpecialAbilityCountKey, 0);

        if (count > 0)
        {
            ObscuredPrefs.SetInt(GameManager.TofuLifeKey + GameManager.TofuSpecialAbilityCountKey, (count - 1));
        }
        else
        {
            // When both the life count and the coins fall short, nothing is deducted.
            int myCoins = ObscuredPrefs.GetInt(GameManager.TotalCoinsKey, 0);
            if (myCoins >= 500)
            {
               
                ObscuredPrefs.SetInt(GameManager.TotalCoinsKey, myCoins - 500);
            }
        }
        // Saves even when nothing changed.
        ObscuredPrefs.Save();
    }

    //显示体力不足弹框 如果付钱成功需要调用需要调用的方法
    public static void ShowNoLifeNotifyDialog(GameObject parentView, bool is3DCamera, bool isShowCooker, GameObject mainObj)
    {
        // Picks the 3D or 2D dialog prefab by name from a Resources folder, depending on the
        // camera type.
        string prefabName = "BuyByMoneyDialog_2D";
        if (is3DCamera)
        {
            prefabName = "BuyByMoneyDialog_3D";
        }

        GameObject item = (GameObject)Resources.Load(prefabName);
        // NGUITools.AddChild creates an instance of the loaded prefab as a child of parentView.
        GameObject itemGobject = NGUITools.AddChild(parentView, item);
        BuyByMoneyDialogSprite script = itemGobject.GetComponent<BuyByMoneyDialogSprite>();
        // Offers the CoinsKey01 pack; the 6000 passed here equals the count initCoinsGroup stores
        // for that key.
        script.setBuyByMoneyInfo(GameManager.CoinsKey01, 6000, isShowCooker);
        // mainObj is handed to the dialog to be told when a purchase succeeds.
        script.setBuySucceedNotify(mainObj);
        // Frees assets that no longer have references now that the prefab instance exists.
        Resources.UnloadUnusedAssets();
    }

    //计算体力恢复时间
    public static void CalculateLifeByTime(long now)
    {
        // -1 is the sentinel for "read the current device time"; any other value is used as the
        // time, in milliseconds.
        if (now == -1)
        {
            now = GameManager.GetDeviceRunningTime();
        }

        // When no reference has been stored yet, the default is now itself, so elapsed time is 0
        // and no life is added.
        long reachTime = long.Parse(ObscuredPrefs.GetString(GameManager.DeviceRunningTime, now + string.Empty));
        int life = ObscuredPrefs.GetInt(GameManager.TofuLifeKey + GameManager.TofuSpecialAbilityCountKey, 0);
        // The reference restarts at now when life is already full or the clock value went below
        // the stored reference; the countdown then shows a full 600 seconds.
        if (now < reachTime || life >= DEFAULT_LIFE_COUT)
        {
            ObscuredPrefs.SetString(GameManager.DeviceRunningTime, now + string.Empty);
            AddLifeLeftTime = 600;
        }
        else
        {
            // Counts whole 600-second periods in milliseconds. For example, a reference of 0 and
            // now at 1,500,000 give 1,500,000 / 600,000 = 2 lives.
            int cout = (int)((now - reachTime) / (1000 * 600));
            if (cout > 0)
            {
                // The result is clamped so life never exceeds DEFAULT_LIFE_COUT; with 4 lives and
                // 2 periods it is stored as 5.
                if (life < DEFAULT_LIFE_COUT)
                {
                    if ((life + cout) > DEFAULT_LIFE_COUT)
                    {
                        ObscuredPrefs.SetInt(GameManager.TofuLifeKey + GameManager.TofuSpecialAbilityCountKey, DEFAULT_LIFE_COUT);
                    }
                    else
                    {
                        ObscuredPrefs.SetInt(GameManager.TofuLifeKey + GameManager.TofuSpecialAbilityCountKey, life + cout);
                    }
                }
                // Seconds left until the next life. In the example above, 1500 % 600 = 300, so 600
                // - 300 = 300.
                AddLifeLeftTime = 600 - ((now - reachTime) / 1000) % 600;

                // Moves the reference forward by whole periods only and keeps the partial one:
                // 1,500,000 - 300 × 1000 = 1,200,000, so the 300 seconds already elapsed still
                // count toward the next life.
                ObscuredPrefs.SetString(GameManager.DeviceRunningTime, (now - ((now - reachTime) / 1000) % 600 * 1000) + string.Empty);
            }
        }

        // When fewer than 600 seconds have passed, nothing above is written and AddLifeLeftTime
        // keeps its previous value.
        ObscuredPrefs.Save();
    }

    //获取设备开机时间
    public static long GetDeviceRunningTime()
    {
        // Every exception is caught, including a missing Java class or a result that cannot be
        // parsed, and each one ends in the 0 return below.
        try 
        {
            // On any platform other than Android this method returns 0. The life timer then sees
            // no elapsed time once the stored reference is also 0.
            if (Application.platform == RuntimePlatform.Android)
            {
                using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
                {
                    using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
                    {
                        // Reads the time through a static Java method that returns it as a string.
                        using (AndroidJavaClass jc1 = new AndroidJavaClass("com.ValvoDex.CrazyTofu.Unitls"))
                        if (jc1 != null)
                        { 
                            String result = jc1.CallStatic<String>("GetDeviceRunningTime");
                            return long.Parse(result);
                        }
                    }
                }
            }
        }
        catch (Exception)
        {
           
        }
        // 0 is the fallback time for non-Android platforms and for any failure.
        return 0;
    }

    /// <summary>
    /// Seconds until the next life is regenerated. CalculateLifeByTime and GetAddLiftSeconds update
    /// it, and both reset it to 600.
    /// </summary>
    public static long AddLifeLeftTime = 600;

    /// <summary>
    /// Returns the seconds elapsed since the stored life reference, or 0 when life is full. This
    /// method never adds lives itself.
    /// </summary>
    public static long GetAddLiftSeconds()
    {
        long now = GameManager.GetDeviceRunningTime();
        // With no stored reference, the default equals now, giving 0 elapsed seconds.
        long reachTime = long.Parse(ObscuredPrefs.GetString(GameManager.DeviceRunningTime, now + string.Empty));
        int life = ObscuredPrefs.GetInt(GameManager.TofuLifeKey + GameManager.TofuSpecialAbilityCountKey, 0);


        // At full life, the reference is reset to now and saved, so the countdown starts fresh
        // once a life is spent.
        if (life >= DEFAULT_LIFE_COUT)
        {
            ObscuredPrefs.SetString(GameManager.DeviceRunningTime, now + string.Empty);
            AddLifeLeftTime = 600;
            ObscuredPrefs.Save();
            return 0;
        }
        // A millisecond difference converted to seconds, e.g. a reference of 1,200,000 and now at
        // 1,290,000 give 90.
        return (now - reachTime) / 1000;
    }


    //根据当前计数得到复活需要的金币数
    public static int GetReviveNeedCoins(int reviceCount)
    {
        // Revive count 1 costs 1000 and count 2 costs 2000. Every other value, including 0,
        // negative counts and 3 or more, costs 6000.
        if (reviceCount == 1)
        {
            return 1000;
        }
        else if (reviceCount == 2) 
        {
            return 2000;//需求变更为2000
        }
        else
            return 6000;
    }

    #endregion

    #region 计费通用方法

    public static string GetMMPayKey(string baseKey)
    {
        // baseKey must not be null, because Equals is called on it. CoinsKey01 to 04 map to "0" to
        // "3", packages 01 to 05 map to "4" to "8", 07 maps to "9" and 08 maps to "10".
        // CoinsKey05, TofuPackage06Key and any other key return an empty string.
        if (baseKey.Equals(CoinsKey01))
        {
            return "0";
        }
        else if (baseKey.Equals(CoinsKey02))
        {
            return "1";
        }
        else if (baseKey.Equals(CoinsKey03))
        {
            return "2";
        }
        else if (baseKey.Equals(CoinsKey04))
        {
            return "3";
        }
        else if (baseKey.Equals(TofuPackage01Key))
        {
            return "4";
        }
        else if (baseKey.Equals(TofuPackage02Key))
        {
            return "5";
        }
        else if (baseKey.Equals(TofuPackage03Key))
        {
            return "6";
        }
        else if (baseKey.Equals(TofuPackage04Key))
        {
            return "7";
        }
        else if (baseKey.Equals(TofuPackage05Key))
        {
            return "8";
        }
        else if (baseKey.Equals(TofuPackage07Key))
        {
            return "9";
        }
        else if (baseKey.Equals(TofuPackage08Key))
        {
            return "10";
        }
        else { return string.Empty; }
    }


    /// <summary>
    /// Delegates directly to GetMMPayKey, so both methods return the same code for every key.
    /// </summary>
    public static string GetPayKey(string baseKey)
    {
        return GetMMPayKey(baseKey);
    }
    #endregion
}
