/*
 * Tracks a level's task progress against the targets that LevelDataConstants holds. SetLevelAnim
 * must run first: it zeroes the counters, has LevelDataConstants fill its fields for the level,
 * and gives each task key a zero count in otherAnimStatus. During play, Event increments those
 * counts and SetDistanceAndBeans stores the latest distance and coins. IsPassThisLevel,
 * IsPassedNextTask and IsFailedDetals then compare the stored values with the targets.
 * GiveUseItems and ResetGaveUseItems raise and lower stored item counts in ObscuredPrefs for
 * levels that require using an item.
 */
using System.Collections;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;

public static class LevelEventManager
{
    //完成动画列表时：4/0计数
    //不完成动画列表时：x/4计数
    static int passedTaskCount;
    //需要完成的跑酷距离
    static int distanceCount;
    //需要获得的金币数
    static int coinsCount;

    static Dictionary<string, int> _tempPlayerItems;
    static Dictionary<string, int> _tempPlayerPets;

    /// <summary>
    /// 其他需要完成的动作
    /// </summary>
    static Dictionary<string, int> otherAnimStatus = new Dictionary<string, int>();

    public static void SetLevelAnim(int level)
    {
        // The counters are zeroed before the new targets are loaded, so progress from an earlier
        // level does not carry over.
        passedTaskCount = 0;
        distanceCount = 0;
        coinsCount = 0;
        // The task keys are copied only after LevelDataConstants has been refilled for this level.
        // In the reverse order, the counts would be seeded from the previous level's keys.
        LevelDataConstants.SetAnimsAndNamesByLevel(level);
        if (otherAnimStatus.Count > 0)
            otherAnimStatus.Clear();
        foreach (string a in LevelDataConstants.otherAnim.Keys)
        {
            otherAnimStatus.Add(a, 0);
        }
    }

    /// <summary>
    /// 动作触发
    /// </summary>
    /// <param name="action"></param>
    public static void Event(string action)
    {
        // Counts are kept only when the stored GAME_MODE is not 0. When that key is unset it reads
        // as 0, and every event is dropped.
        if (ObscuredPrefs.GetInt("GAME_MODE", 0) == 0)
            return;
        // Actions that are not a task of this level are ignored, so callers may report every
        // action. Example: at level 1, three Event("jump") calls bring jump to 3, which meets its
        // target.
        if (otherAnimStatus.ContainsKey(action))
        {
            otherAnimStatus[action] = otherAnimStatus[action] + 1;
        }
    }

    public static int GetOtherAnimResultByKey(string key)
    {
        if (otherAnimStatus.ContainsKey(key))
        {
            return otherAnimStatus[key];
        }
        return 0;
    }
    /// <summary>
    /// 设置当前的跑酷距离和金币数
    /// </summary>
    public static void SetDistanceAndBeans(int dis, int beans)
    {
        // These values replace the stored ones rather than adding to them, so callers must pass
        // running totals.
        distanceCount = dis;
        coinsCount = beans;
    }

    /// <summary>
    /// 判断是否完成关卡通关 仅供不用购物车的模式
    /// </summary>
    /// <returns></returns>
    public static bool IsPassThisLevel()
    {
        bool isDistanceMet = false;
        bool isCoinsMet = false;
        bool isOthersMet = true;
        // A target of 0 is met by any count of 0 or more, so levels without a distance or coin
        // target pass on their other tasks alone.
        if (distanceCount >= LevelDataConstants.anim_distance)
        {
            isDistanceMet = true;
        }
        if (coinsCount >= LevelDataConstants.anim_coins)
        {
            isCoinsMet = true;
        }
        foreach (string otherAnimKey in LevelDataConstants.otherAnim.Keys)
        {
            //使用道具
            if (otherAnimKey.Contains("use_") && LevelDataConstants.otherAnim[otherAnimKey] == 0)
            {
                // For a do-not-use key, any count above 0 fails the level. Example at level 12:
                // one use_rush event makes this false even when 450 distance and 100 coins have
                // been reached.
                if (!otherAnimStatus.ContainsKey(otherAnimKey) || otherAnimStatus[otherAnimKey] > 0)
                {
                    isOthersMet = false;
                }
            }
            else
            {
                // Other keys need at least their target count. A key missing from the counts also
                // fails.
                if (!otherAnimStatus.ContainsKey(otherAnimKey) || otherAnimStatus[otherAnimKey] < LevelDataConstants.otherAnim[otherAnimKey])
                {
                    isOthersMet = false;
                }
            }
        }
        if (isDistanceMet && isCoinsMet && isOthersMet)
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// 判断是否完成新任务，如果完成，则返回是否是最后一个任务
    /// </summary>
    public static bool IsPassedNextTask()
    {
        // Once the whole level is passed this returns false, so meeting the final task is never
        // reported as new progress here.
        if (IsPassThisLevel())
            return false;
        // Distance is not counted as a task here. Only coins with a positive target and the
        // otherAnim tasks add to num.
        int num = 0;
        //金币
        if (LevelDataConstants.anim_coins > 0 && coinsCount >= LevelDataConstants.anim_coins)
        {
            num++;
        }
        //其他动画
        foreach (string otherAnimKey in LevelDataConstants.otherAnim.Keys)
        {
            //使用道具
            if (otherAnimKey.Contains("use_") && LevelDataConstants.otherAnim[otherAnimKey] == 0)
            {
                // A do-not-use key counts as met while its count is still 0, so on such a level
                // the very first call already finds tasks met. At level 12, num starts at 4.
                if (otherAnimStatus.ContainsKey(otherAnimKey) && otherAnimStatus[otherAnimKey] == 0)
                {
                    num++;
                }
            }
            else
            {
                if (otherAnimStatus.ContainsKey(otherAnimKey) && otherAnimStatus[otherAnimKey] >= LevelDataConstants.otherAnim[otherAnimKey])
                {
                    num++;
                }
            }
        }

        // passedTaskCount is a high-water mark: this returns true only when more tasks are met
        // than at any earlier call since SetLevelAnim. Example at level 17: reaching 500 coins
        // gives num 1, which is above 0, so it returns true. Later calls that still find 1 return
        // false until get_rush is also met.
        if (num > passedTaskCount)
        {
            passedTaskCount = num;
            return true;
        }
        return false;
    }

    /// <summary>
    /// 判断是否通关失败
    /// </summary>
    public static ArrayList IsFailedDetals()
    {
        // Result order follows the task lines: distance and coins when the level has them, then
        // one entry per otherAnim key in dictionary order.
        ArrayList result = new ArrayList();
        //跑酷距离
        if (LevelDataConstants.anim_distance > 0)
        {
            // Each entry is a boxed bool that is true when that target is met.
            result.Add(distanceCount >= LevelDataConstants.anim_distance);
        }
        //金币
        if (LevelDataConstants.anim_coins > 0)
        {
            result.Add(coinsCount >= LevelDataConstants.anim_coins);
        }
        int count = result.Count;
        //其他任务
        foreach (string otherAnimKey in LevelDataConstants.otherAnim.Keys)
        {
            // A "never use" task (target 0) always gets false: the box shows its failure only once
            // distance and beans are met, so a failed level there means an item was used.
            if (!otherAnimStatus.ContainsKey(otherAnimKey) || otherAnimStatus[otherAnimKey] < LevelDataConstants.otherAnim[otherAnimKey])
            {
                // A key missing from the counts is reported as not met.
                result.Add(false);
            }
            else
            {
                if (otherAnimKey.Contains("use_") && LevelDataConstants.otherAnim[otherAnimKey] == 0)
                {
                    result.Add(false);
                }
                else
                {
                    result.Add(true);
                }
            }
        }
        return result;
    }

    /// <summary>
    /// There are three outcomes. If the level's first obstacle is plain fly, the result is an empty
    /// list. If the first entry otherwise contains fly, the result lists the fly_obstacle_ entries
    /// with fly_ removed. If the level has no obstacles or its first entry lacks fly, the result is
    /// null. Example: level 52 gives obstacle_cans and obstacle_tire, level 16 gives an empty list,
    /// and level 3 gives null.
    /// </summary>
    public static ArrayList GetFlyObstaclesInLevel(int level)
    {
        ArrayList obstacles = LevelDataConstants.GetObstaclesByLevel(level);
        ArrayList flyObstacles = new ArrayList();
        if (obstacles.Count > 0)
        {
            if (obstacles[0].ToString() == "fly")
            {
                flyObstacles.Clear();
                return flyObstacles;
            }
            else if (obstacles[0].ToString().Contains("fly"))
            {
                foreach (string o in obstacles)
                {
                    if (o.Contains("fly_obstacle_"))
                    {
                        string sta = o.Replace("fly_", string.Empty);
                        flyObstacles.Add(sta);
                    }
                }
                return flyObstacles;
            }
        }
        return null;
    }

    /// <summary>
    /// 赠送使用的道具
    /// </summary>
    public static void GiveUseItems()
    {
        // Only use_ keys with a positive target get an item, one per key on each call; do-not-use
        // keys with target 0 are skipped. Example: level 29 raises the stored Double_Coin count by
        // 1, and level 5 raises two counts.
        foreach (string otherAnimKey in LevelDataConstants.otherAnim.Keys)
        {
            if (otherAnimKey.Contains("use_") && LevelDataConstants.otherAnim[otherAnimKey] > 0)
            {
                int count = 0;
                switch (otherAnimKey)
                {
                    case "use_double_coins":
                        count = ObscuredPrefs.GetInt("Item_Usage_Double_CoinTOFU_SPECIAL_ABILITY_COUNT_KEY", 0);
                        ObscuredPrefs.SetInt("Item_Usage_Double_CoinTOFU_SPECIAL_ABILITY_COUNT_KEY", count + 1);
                        break;
                    case "use_rush":
                        count = ObscuredPrefs.GetInt("Item_Usage_HeadstartTOFU_SPECIAL_ABILITY_COUNT_KEY", 0);
                        ObscuredPrefs.SetInt("Item_Usage_HeadstartTOFU_SPECIAL_ABILITY_COUNT_KEY", count + 1);
                        break;
                    case "use_attact":
                        count = ObscuredPrefs.GetInt("Item_Usage_MagnetTOFU_SPECIAL_ABILITY_COUNT_KEY", 0);
                        ObscuredPrefs.SetInt("Item_Usage_MagnetTOFU_SPECIAL_ABILITY_COUNT_KEY", count + 1);
                        break;
                    case "use_protect":
                        count = ObscuredPrefs.GetInt("Item_Usage_ProtectTOFU_SPECIAL_ABILITY_COUNT_KEY", 0);
                        ObscuredPrefs.SetInt("Item_Usage_ProtectTOFU_SPECIAL_ABILITY_COUNT_KEY", count + 1);
                        break;
                }
            }
        }
        // The stored values are saved once, after all increments.
        ObscuredPrefs.Save();
    }

    /// <summary>
    /// 在关卡中没使用道具的情况下，重置赠送的道具
    /// </summary>
    public static void ResetGaveUseItems()
    {
        // Uses the same key selection as GiveUseItems. Each base name passed below, joined with
        // the suffix in ResduceUseItemCount, gives the same stored key that GiveUseItems raised.
        foreach (string otherAnimKey in LevelDataConstants.otherAnim.Keys)
        {
            if (otherAnimKey.Contains("use_") && LevelDataConstants.otherAnim[otherAnimKey] > 0)
            {
                switch (otherAnimKey)
                {
                    case "use_double_coins":
                        ResduceUseItemCount(otherAnimKey, "Item_Usage_Double_Coin");
                        break;
                    case "use_rush":
                        ResduceUseItemCount(otherAnimKey, "Item_Usage_Headstart");
                        break;
                    case "use_attact":
                        ResduceUseItemCount(otherAnimKey, "Item_Usage_Magnet");
                        break;
                    case "use_protect":
                        ResduceUseItemCount(otherAnimKey, "Item_Usage_Protect");
                        break;
                }
            }
        }
    }

    static void ResduceUseItemCount(string animKey, string baseKey)
    {
        // A grant is taken back only when the item was not used this level, meaning its count is 0
        // or its key is missing. The stored count never drops below 0. Example: a granted count of
        // 1 with no use_rush event goes back to 0; after a use_rush event, nothing changes here.
        if (!otherAnimStatus.ContainsKey(animKey) || otherAnimStatus[animKey] <= 0)
        {
            int count = ObscuredPrefs.GetInt(baseKey + "TOFU_SPECIAL_ABILITY_COUNT_KEY", 0);
            if (count > 0)
            {
                ObscuredPrefs.SetInt(baseKey + "TOFU_SPECIAL_ABILITY_COUNT_KEY", count - 1);
            }
            // The save runs even when the stored count was already 0 and nothing was changed.
            ObscuredPrefs.Save();
        }
    }

    /// <summary>
    /// Builds group-and-position labels: 27 gives 2-7, 45 gives 3-5 and 20 gives 1-20. Zero and
    /// negative levels fall into group 1, matching the bounds used by GetBigLevel.
    /// </summary>
    public static string GetGALevelString(int level)
    {
        if (level <= 20)
            return "1-" + level;
        else if (level > 40)
            return "3-" + (level - 40);
        else
            return "2-" + (level - 20);
    }
}
