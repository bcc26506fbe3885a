/*
 * Static tables and per-level task state for the run levels, which fall into three groups: 1 to
 * 20, 21 to 40 and 41 to 60. Each lookup method maps a level number through a switch to one of
 * four results: floor ids, obstacle names, a pass-and-reward array or a task set.
 * SetAnimsAndNamesByLevel writes the chosen level's tasks into the public static fields.
 * LevelEventManager then reads those same fields to count progress and decide a pass, so that call
 * must come first for each level. Level numbers with no matching case get a default result instead
 * of an error.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 关卡道具宠物任务常量
/// </summary>
public static class LevelDataConstants
{
    //跑酷距离
    public static int anim_distance = 0;
    //金币数量
    public static int anim_coins = 0;
    //宠物身份替代
    public static string tofuRole = string.Empty;
    //其他动画任务列表
    public static Dictionary<string, int> otherAnim = new Dictionary<string, int>();
    /// <summary>
    /// Display texts for the tasks, keyed by the text itself, with a number beside each. It is
    /// filled alongside otherAnim but not one-to-one: level 12 has four otherAnim keys and one text
    /// here. The pass and progress checks in LevelEventManager read only otherAnim.
    /// </summary>
    public static Dictionary<string, int> otherAnimNames = new Dictionary<string, int>();

    /// <summary>
    /// 返回大关卡（1,2,3）
    /// </summary>
    public static int GetBigLevel(int smallLevel)
    {
        // Levels below 21 are group 1, 21 to 40 are group 2, and 41 and above are group 3. Zero or
        // negative input also gives 1. Example: 40 gives 2 and 41 gives 3.
        if (smallLevel < 21)
            return 1;
        else if (smallLevel < 41)
            return 2;
        else
            return 3;
    }

    /// <summary>
    /// 根据旧的level返回关卡场景名字
    /// </summary>
    /// <param name="level"></param>
    public static int[] GetFloorsByLevel(int level)
    {
        // Levels 21 to 40 reuse the floor sets of 1 to 20, so 27 becomes 7 and gets { 1, 2, 4, 5,
        // 6 }. Levels 41 to 60 keep their own numbers and match the cases further down.
        if (level > 20 && level <= 40)
            level = level - 20;

        switch (level)
        {
            case 1:
                return new int[] { 1 };
            case 2:
            case 3:
            case 4:
            case 5:
            case 6:
            case 14:
                // Levels 2 to 6 and 14 to 16 all get these three floors. Each call builds a new
                // array, so a caller that changes the result does not affect later calls.
                return new int[] { 1, 2, 6 };
            case 15:
                return new int[] { 1, 2, 6 };
            case 16:
                return new int[] { 1, 2, 6 };
            case 7:
            case 8:
            case 9:
            case 10:
                // The floor sets grow with the level: 7 to 10 add 4 and 5, 11 and 12 add 3, 13 and
                // 17 add 8, and 18 to 20 add 11 and 12.
                return new int[] { 1, 2, 4, 5, 6 };
            case 11:
            case 12:
                return new int[] { 1, 2, 3, 4, 5, 6 };
            case 13:
            case 17:
                return new int[] { 1, 2, 3, 4, 5, 6, 8 };
            case 18:
            case 19:
            case 20:
                return new int[] { 1, 2, 3, 4, 5, 6, 8, 11, 12 };

            // Group 3 cases. Only 41 to 60 reach these labels unchanged, because the shift above
            // applies only to 21 to 40.
            case 41:
                return new int[] { 1 };
            case 42:
            case 43:
            case 44:
                return new int[] { 1, 2 };
            case 45:
            case 46:
            case 47:
            case 48:
                return new int[] { 1, 2, 3, 4 };
            case 49:
            case 50:
                return new int[] { 1, 2 };
            case 51:
            case 52:
                return new int[] { 1, 2, 3, 4, 5 };
            case 53:
                return new int[] { 1, 2 };
            case 54:
                return new int[] { 1, 2, 3, 4, 5 };
            case 55:
            case 56:
            case 57:
            case 58:
            case 59:
            case 60:
                return new int[] { 1, 2, 3, 4, 5, 6 };

        }

        // Any level without a case, such as 0 or 61, gets only floor 1.
        return new int[] { 1 };
    }

    /// <summary>
    /// 根据旧的level返回障碍关卡场景名字
    /// </summary>
    /// <param name="level"></param>
    public static ArrayList GetObstaclesByLevel(int level)
    {
        // A fresh list is built on each call, so the result is empty for a level with no case,
        // such as 1 or 2. Entries may repeat: level 9 lists obstacle_toothpick twice, level 33
        // lists obstacle_frog four times, and the list keeps every copy.
        ArrayList a = new ArrayList();
        //小猪
        switch (level)
        {
            case 3:
                a.Add("obstacle_dishs");
                a.Add("obstacle_sushi");
                break;
            case 4:
            case 5:
                a.Add("obstacle_dishs");
                a.Add("obstacle_fix_knife");
                a.Add("obstacle_sushi");
                break;
            case 6:
                a.Add("obstacle_dishs");
                a.Add("obstacle_sushi");
                a.Add("obstacle_fix_knife");
                break;
            case 14:
            case 15:
                a.Add("obstacle_dishs");
                a.Add("obstacle_sushi");
                a.Add("obstacle_fix_knife");
                a.Add("obstacle_oven");
                a.Add("obstacle_toothpick");
                break;
            case 16:
                // Wherever a level has an entry beginning with fly, that entry comes first.
                // GetFlyObstaclesInLevel looks only at index 0 to decide what to return, so it
                // relies on this order.
                a.Add("fly");
                a.Add("obstacle_dishs");
                a.Add("obstacle_sushi");
                a.Add("obstacle_fix_knife");
                a.Add("obstacle_oven");
                a.Add("obstacle_toothpick");
                break;
            case 8:
                a.Add("obstacle_dishs");
                a.Add("obstacle_sushi");
                a.Add("obstacle_fix_knife");
                a.Add("obstacle_oven");
                break;
            case 9:
                a.Add("obstacle_dishs");
                a.Add("obstacle_toothpick");
                a.Add("obstacle_sushi");
                a.Add("obstacle_fix_knife");
                a.Add("obstacle_oven");
                a.Add("obstacle_toothpick");
                break;
            case 10:
                a.Add("obstacle_dishs");
                a.Add("obstacle_sushi");
                a.Add("obstacle_fix_knife");
                a.Add("obstacle_pan");
                a.Add("obstacle_oven");
                a.Add("obstacle_pan");
                break;
            case 7:
                a.Add("obstacle_dishs");
                a.Add("obstacle_sushi");
                a.Add("obstacle_fix_knife");
                break;
            case 11:
                a.Add("fly");
                a.Add("obstacle_dishs");
                a.Add("obstacle_sushi");
                a.Add("obstacle_fix_knife");
                a.Add("obstacle_oven");
                break;
            case 12:
                a.Add("fly");
                a.Add("obstacle_toothpick");
                a.Add("obstacle_dishs");
                a.Add("obstacle_sushi");
                a.Add("obstacle_fix_knife");
                a.Add("obstacle_oven");
                break;
            case 13:
            case 17:
            case 18:
            case 19:
            case 20:
                // Levels 13 and 17 to 20 share the full group 1 set: seven entries after fly.
                a.Add("fly");
                a.Add("obstacle_dishs");
                a.Add("obstacle_sushi");
                a.Add("obstacle_toothpick");
                a.Add("obstacle_fix_knife");
                a.Add("obstacle_pan");
                a.Add("obstacle_oven");
                break;
            #region 旭旭
            // Group 2 levels match here by their own numbers. This differs from GetFloorsByLevel,
            // which folds 21 to 40 onto 1 to 20.
            case 21:
                a.Add("obstacle_small_stone");
                a.Add("obstacle_big_stone");
                break;

            case 22:
            case 25:
                a.Add("obstacle_small_stone");
                a.Add("obstacle_big_stone");
                a.Add("obstacle_frog");
                break;

            case 23:
            case 26:
                a.Add("obstacle_small_stone");
                a.Add("obstacle_big_stone");
                a.Add("obstacle_frog");
                a.Add("obstacle_thorn");
                break;
            case 24:
                a.Add("obstacle_small_stone");
                a.Add("obstacle_big_stone");
                a.Add("obstacle_frog");
                a.Add("obstacle_bamboo");
                break;
            case 27:
            case 28:
            case 29:
            case 30:
            case 31:
            case 32:
                a.Add("obstacle_small_stone");
                a.Add("obstacle_frog");
                a.Add("obstacle_big_stone");
                a.Add("obstacle_frog");
                a.Add("obstacle_thorn");
                a.Add("obstacle_bamboo");
                break;
            case 33:
                a.Add("obstacle_frog");
                a.Add("obstacle_small_stone");
                a.Add("obstacle_frog");
                a.Add("obstacle_big_stone");
                a.Add("obstacle_frog");
                a.Add("obstacle_thorn");
                a.Add("obstacle_frog");
                a.Add("obstacle_bamboo");
                break;
            case 34:
            case 35:
            case 36:
            case 37:
            case 38:
            case 39:
            case 40:
                // Levels 34 to 40 share this list. Levels 27 to 33 have the same obstacle kinds
                // without fly.
                a.Add("fly");
                a.Add("obstacle_small_stone");
                a.Add("obstacle_big_stone");
                a.Add("obstacle_frog");
                a.Add("obstacle_thorn");
                a.Add("obstacle_bamboo");
                break;
            #endregion
            #region 欢欢
            case 42:
                a.Add("obstacle_small_roadblock");
                a.Add("obstacle_water");
                break;
            case 41:
                a.Add("obstacle_small_roadblock");
                a.Add("obstacle_big_roadblock");
                break;
            case 45:
                a.Add("obstacle_small_roadblock");
                a.Add("obstacle_mobile");
                a.Add("obstacle_mobile");
                a.Add("obstacle_big_roadblock");
                break;
            case 43:
            case 48:
            case 49:
            case 50:
            case 51:
                a.Add("obstacle_small_roadblock");
                a.Add("obstacle_lid");
                break;
            case 44:
                // Entries starting with fly_obstacle_ also lead their lists.
                // GetFlyObstaclesInLevel strips the fly_ prefix from them, so level 44 yields
                // obstacle_cans there.
                a.Add("fly_obstacle_cans");
                a.Add("obstacle_small_roadblock");
                a.Add("obstacle_mobile");
                a.Add("obstacle_lid");
                break;
            case 46:
                a.Add("obstacle_small_roadblock");
                a.Add("obstacle_mobile");
                a.Add("obstacle_lid");
                break;
            case 47:
                a.Add("obstacle_small_roadblock");
                a.Add("obstacle_big_roadblock");
                a.Add("obstacle_mobile");
                a.Add("obstacle_lid");
                break;
            case 52:
                a.Add("fly_obstacle_cans");
                a.Add("fly_obstacle_tire");
                a.Add("obstacle_small_roadblock");
                a.Add("obstacle_mobile");
                a.Add("obstacle_lid");
                break;
            case 53:
                a.Add("fly_obstacle_cans");
                a.Add("fly_obstacle_tire");
                a.Add("obstacle_lid");
                a.Add("obstacle_lid");
                a.Add("obstacle_small_roadblock");
                a.Add("obstacle_big_roadblock");
                a.Add("obstacle_mobile");
                a.Add("obstacle_lid");
                break;
            case 54:
                a.Add("fly_obstacle_cans");
                a.Add("fly_obstacle_tire");
                a.Add("obstacle_small_roadblock");
                a.Add("obstacle_big_roadblock");
                a.Add("obstacle_mobile");
                a.Add("obstacle_lid");
                break;
            case 55:
                a.Add("fly_obstacle_cans");
                a.Add("fly_obstacle_tire");
                a.Add("obstacle_small_roadblock");
                a.Add("obstacle_big_roadblock");
                a.Add("obstacle_mobile");
                a.Add("obstacle_lid");
                a.Add("obstacle_water");
                break;
            case 56:
            case 57:
            case 58:
                a.Add("fly_obstacle_cans");
                a.Add("fly_obstacle_tire");
                a.Add("obstacle_small_roadblock");
                a.Add("obstacle_lid");
                a.Add("obstacle_water");
                break;
            case 59:
            case 60:
                // Here the list starts with plain fly, and GetFlyObstaclesInLevel answers that
                // with an empty list rather than with names.
                a.Add("fly");
                a.Add("obstacle_small_roadblock");
                a.Add("obstacle_big_roadblock");
                a.Add("obstacle_mobile");
                a.Add("obstacle_lid");
                a.Add("obstacle_water");
                break;
            #endregion
        }

        // The result is an untyped ArrayList holding strings, so readers cast each item or call
        // ToString on it.
        return a;
    }


    /// <summary>
    /// 根据旧level返回关卡通过需要完成的个数和需要给的生命数
    /// </summary>
    public static int[] GetEarnCoinsCountAndLifeByLevel(int level)
    {
        // Index 0 holds the count needed to pass and index 1, when present, holds the lives given.
        // Some cases return one element and others two, and a level without a case returns an
        // empty array, so callers must check Length before reading either index.
        switch (level)
        {
            //======第一个大关卡======
            //小猪关卡1,2,3
            case 1:
            case 2:
            case 4:
                // One-element results: levels 1, 2, 4, 5, 11, 12 and 13 give a count but no life
                // reward.
                return new int[] { 50 };
            case 3:
            case 6:
                // Levels 3 and 6 use the two-element form of the later levels: 100 to pass and 2
                // lives.
                return new int[] { 100, 2 };
            case 5:
                return new int[] { 75 };
            case 11:
            case 12:
                return new int[] { 100 };
            case 13:
                return new int[] { 120 };
            case 8:
            //新增关卡1，2，通关给2个生命为
            case 21:
            case 22:
            case 41:
            case 42:
                // Levels 8, 21, 22, 41 and 42 share this row: 50 to pass and 2 lives.
                return new int[] { 50, 2 };
            case 9:
            case 10:
            //新增关卡3，4，通关给2个生命为
            case 23:
            case 24:
            case 43:
            case 44:
                return new int[] { 75, 2 };
            case 7:
            case 16:
            //新增关卡5，6，通关给2个生命为
            case 25:
            case 26:
            case 45:
            case 46:
                return new int[] { 100, 2 };
            case 14:
            case 17:
            //新增关卡7，通关给2个生命为
            case 27:
            case 47:
                return new int[] { 120, 2 };
            case 15:
                return new int[] { 200, 2 };
            case 18:
            //新增关卡8到13，通关给2个生命为
            case 28:
            case 29:
            case 30:
            case 31:
            case 32:
            case 33:
            //新增关卡15，16，17
            case 34:
            case 36:
            case 37:
            case 38:
            case 39:
            case 48:
            case 49:
            case 50:
            case 51:
            case 54:
            case 56:
            case 57:
            case 58:
                // This is the largest shared row. Twenty levels across all three groups need 150
                // and give 2 lives.
                return new int[] { 150, 2 };
            //新增关卡16，18
            case 52:
            case 55:
                return new int[] { 180, 2 };
            case 19:
            //新增关卡14
            case 35:
            case 53:
            case 59:
                return new int[] { 200, 2 };
            case 20:
            //新增关卡19
            case 40:
            case 60:
                // Levels 20, 40 and 60, the last of each group, have the highest count, 250.
                return new int[] { 250, 2 };
        }
        // Every level from 1 to 60 has a case, so only numbers outside that range reach this empty
        // array.
        return new int[0];
    }


    /// <summary>
    /// 根据level设置动画参数
    /// </summary>
    /// <param name="level"></param>
    public static void SetAnimsAndNamesByLevel(int level)
    {
        // Every field is reset first. A level with no case, such as 0 or 61, therefore ends with
        // no distance target, no coin target and no other tasks, and
        // LevelEventManager.IsPassThisLevel treats that as passed for any distance and coin count
        // of 0 or more.
        tofuRole = string.Empty;
        anim_distance = 0;
        anim_coins = 0;
        // Both dictionaries must be cleared before the Add calls below. Dictionary.Add throws on a
        // key that is already present, so setting up the same level twice would otherwise fail on
        // the first repeated key.
        otherAnim.Clear();
        otherAnimNames.Clear();
        switch (level)
        {
            #region 小猪层
            case 1:
                // Level 1 needs three jump events and three bigjump events. It has no distance or
                // coin target, so these two counts alone decide the pass.
                otherAnim.Add("jump", 3);
                otherAnim.Add("bigjump", 3);
                otherAnimNames.Add("跳跃x次", 3);
                otherAnimNames.Add("2段跳x次", 3);
                break;

            case 2:
                // Distance and coin targets with no other tasks: level 2 passes at a distance of
                // 150 or more together with 80 coins or more.
                anim_distance = 150;
                anim_coins = 80;
                break;
            case 3:
                anim_distance = 200;
                anim_coins = 120;
                break;
            case 4:
                otherAnim.Add("get_rush", 1);
                // Three get_ tasks need one event each and there is no coin target. If
                // IsPassedNextTask is checked after each event, it returns true for the first and
                // the second task met. When the third is met the whole level is passed, so it
                // returns false.
                otherAnim.Add("get_attact", 1);
                otherAnim.Add("get_protect", 1);
                otherAnimNames.Add("吃到冲刺道具x次", 1);
                otherAnimNames.Add("吃到磁铁道具x次", 1);
                otherAnimNames.Add("吃到保护道具x次", 1);
                break;
            case 5:
                // A target of 1 on a use_ key means at least one use is required. The 0 stored
                // with the display texts below is not what the pass checks read.
                otherAnim.Add("use_attact", 1);
                otherAnim.Add("use_protect", 1);
                otherAnimNames.Add("使用磁铁道具", 0);
                otherAnimNames.Add("使用保护道具", 0);
                break;
            case 6:
                anim_distance = 400;
                anim_coins = 280;
                break;
            case 14:
                // Only these three levels set a role name. Each of them pairs the role with one
                // action key that Event must receive three times.
                tofuRole = "Item_Role_Chicken";
                otherAnim.Add("chicken_fly", 3);
                otherAnimNames.Add("使用小鸡缓降x次", 3);
                break;
            case 15:
                tofuRole = "Item_Role_Rabbit";
                otherAnim.Add("rabbit_thirdjump", 3);
                otherAnimNames.Add("使用兔子3段跳x次", 3);
                break;
            case 16:
                tofuRole = "Item_Role_Samurai";
                otherAnim.Add("samurai_flash", 3);
                otherAnimNames.Add("使用武士格挡空中飞行障碍x次", 3);
                break;
            case 8:
                otherAnim.Add("flee_obstacle_oven", 3);
                otherAnim.Add("flee_obstacle_fix_knife", 3);
                otherAnimNames.Add("跳过火盆x次", 3);
                otherAnimNames.Add("跳过菜刀x次", 3);
                break;
            case 9:
                otherAnim.Add("flee_obstacle_toothpick", 3);
                otherAnimNames.Add("跳过牙签x次", 3);
                break;
            case 10:
                otherAnim.Add("flee_obstacle_pan", 3);
                otherAnimNames.Add("跳过煎锅x次", 3);
                break;
            case 7:
                anim_distance = 450;
                anim_coins = 300;
                break;
            case 11:
                anim_distance = 450;
                anim_coins = 300;
                break;
            case 12:
                anim_distance = 450;
                anim_coins = 100;
                // A target of 0 on all four use_ keys makes this a do-not-use level.
                // IsPassThisLevel fails it if any of those keys is counted even once, in addition
                // to requiring 450 distance and 100 coins.
                otherAnim.Add("use_double_coins", 0);
                otherAnim.Add("use_rush", 0);
                otherAnim.Add("use_attact", 0);
                otherAnim.Add("use_protect", 0);
                // This single display text covers all four keys above.
                otherAnimNames.Add("不使用任何主动道具", 0);
                break;
            case 13:
                anim_distance = 600;
                anim_coins = 400;
                break;
            case 17:
                anim_distance = 750;
                anim_coins = 500;
                otherAnim.Add("get_rush", 1);
                otherAnimNames.Add("吃到x次冲刺道具", 1);
                break;
            case 18:
                anim_distance = 800;
                anim_coins = 600;
                otherAnim.Add("get_protect", 1);
                otherAnimNames.Add("吃到x次保护道具", 1);
                break;
            case 19:
                anim_distance = 1000;
                anim_coins = 800;
                otherAnim.Add("get_attact", 1);
                otherAnimNames.Add("吃到x次磁铁道具", 1);
                break;
            case 20:
                anim_distance = 1200;
                anim_coins = 1000;
                break;
            #endregion

            #region 旭旭层
            case 21:
                otherAnim.Add("flee_obstacle_small_stone", 3);
                otherAnim.Add("flee_obstacle_big_stone", 3);
                otherAnimNames.Add("跳过小石块x次", 3);
                // Group 2 task keys join flee_ or tread_ with an obstacle name from
                // GetObstaclesByLevel for the same level, such as flee_obstacle_small_stone with
                // obstacle_small_stone at level 21.
                otherAnimNames.Add("跳过大石块次", 3);
                break;
            case 22:
                otherAnim.Add("tread_obstacle_frog", 3);
                otherAnimNames.Add("踩到小青蛙x次", 3);
                break;
            case 23:
                otherAnim.Add("flee_obstacle_thorn", 3);
                otherAnimNames.Add("跳过荆棘x次", 3);
                break;
            case 24:
                otherAnim.Add("flee_obstacle_bamboo", 3);
                otherAnimNames.Add("跳过竹子陷阱3次", 3);
                break;
            case 25:
                anim_distance = 600;
                anim_coins = 300;
                break;
            case 26:
                anim_distance = 600;
                anim_coins = 400;
                break;
            case 27:
                anim_distance = 600;
                anim_coins = 300;
                // This is the same do-not-use set as level 12, here with 600 distance and 300
                // coins.
                otherAnim.Add("use_double_coins", 0);
                otherAnim.Add("use_rush", 0);
                otherAnim.Add("use_attact", 0);
                otherAnim.Add("use_protect", 0);
                otherAnimNames.Add("不使用任何主动道具", 0);
                break;
            case 28:
                anim_distance = 800;
                // Levels 28 to 31 have a distance target and one required item use, but no coin
                // target. Level 28 needs 800 distance and one use_rush event. GiveUseItems grants
                // one item for each positive use_ target like this one.
                otherAnim.Add("use_rush", 1);
                otherAnimNames.Add("使用开局冲刺道具", 1);
                break;
            case 29:
                anim_distance = 800;
                otherAnim.Add("use_double_coins", 1);
                otherAnimNames.Add("使用双倍金币道具", 1);
                break;
            case 30:
                anim_distance = 800;
                otherAnim.Add("use_protect", 1);
                otherAnimNames.Add("使用保护道具", 1);
                break;
            case 31:
                anim_distance = 800;
                otherAnim.Add("use_attact", 1);
                otherAnimNames.Add("使用磁铁道具", 1);
                break;
            case 32:
                anim_distance = 850;
                anim_coins = 600;
                break;
            case 33:
                anim_distance = 1000;
                anim_coins = 500;
                // Level 33 repeats the frog task of level 22 and adds distance and coin targets.
                otherAnim.Add("tread_obstacle_frog", 3);
                otherAnimNames.Add("踩到小青蛙x次", 3);
                break;
            case 34:
                anim_distance = 1200;
                anim_coins = 800;
                break;
            case 35:
                anim_distance = 1600;
                anim_coins = 1000;
                break;
            case 36:
                anim_distance = 1000;
                anim_coins = 600;
                // Levels 36 to 38 each need two pickups of one item, along with 1000 distance and
                // 600 coins.
                otherAnim.Add("get_rush", 2);
                otherAnimNames.Add("吃到x次冲刺道具", 2);
                break;
            case 37:
                anim_distance = 1000;
                anim_coins = 600;
                otherAnim.Add("get_protect", 2);
                otherAnimNames.Add("吃到x次保护道具", 2);
                break;
            case 38:
                anim_distance = 1000;
                anim_coins = 600;
                otherAnim.Add("get_attact", 2);
                otherAnimNames.Add("吃到x次磁铁道具", 2);
                break;
            case 39:
                anim_distance = 1500;
                anim_coins = 1200;
                break;
            case 40:
                anim_distance = 1800;
                anim_coins = 1500;
                break;
            #endregion

            #region 欢欢层
            case 41:
                otherAnim.Add("flee_obstacle_small_roadblock", 3);
                otherAnim.Add("flee_obstacle_big_roadblock", 3);
                otherAnimNames.Add("跳过小路障x次", 3);
                otherAnimNames.Add("跳过大路障x次", 3);
                break;
            case 42:
                otherAnim.Add("flee_obstacle_water", 3);
                otherAnimNames.Add("跳过漏电水坑x次", 3);
                break;
            case 43:
                // The lid task of level 43 appears again at level 53 with distance and coin
                // targets added.
                otherAnim.Add("tread_obstacle_lid", 3);
                otherAnimNames.Add("踩到下水道盖板x次", 3);
                break;
            case 44:
                otherAnim.Add("flee_obstacle_cans", 3);
                otherAnimNames.Add("躲过易拉罐x次", 3);
                break;
            case 45:
                otherAnim.Add("tread_obstacle_mobile", 3);
                otherAnimNames.Add("踩到手机x次", 3);
                break;
            case 46:
                anim_distance = 600;
                anim_coins = 500;
                break;
            case 47:
                anim_distance = 600;
                anim_coins = 500;
                otherAnim.Add("use_double_coins", 0);
                otherAnim.Add("use_rush", 0);
                otherAnim.Add("use_attact", 0);
                otherAnim.Add("use_protect", 0);
                otherAnimNames.Add("不使用任何主动道具", 0);
                break;
            case 48:
                anim_distance = 800;
                otherAnim.Add("use_rush", 1);
                // The pass checks read the otherAnim target of 1, so each of levels 48 to 51 needs
                // one use of its item. The 0 stored with the display text is not read by them.
                otherAnimNames.Add("使用开局冲刺道具", 0);
                break;
            case 49:
                anim_distance = 800;
                otherAnim.Add("use_double_coins", 1);
                otherAnimNames.Add("使用双倍金币道具", 0);
                break;
            case 50:
                anim_distance = 800;
                otherAnim.Add("use_protect", 1);
                otherAnimNames.Add("使用保护道具", 0);
                break;
            case 51:
                anim_distance = 800;
                otherAnim.Add("use_attact", 1);
                otherAnimNames.Add("使用磁铁道具", 0);
                break;
            case 52:
                anim_distance = 850;
                anim_coins = 800;
                break;
            case 53:
                anim_distance = 1000;
                anim_coins = 800;
                otherAnim.Add("tread_obstacle_lid", 3);
                otherAnimNames.Add("踩到下水道盖板x次", 3);
                break;
            case 54:
                anim_distance = 1200;
                anim_coins = 1200;
                break;
            case 55:
                anim_distance = 1600;
                anim_coins = 1500;
                break;
            case 56:
                anim_distance = 1000;
                anim_coins = 1000;
                // Levels 56 to 58 follow the shape of 36 to 38, with 1000 coins instead of 600.
                otherAnim.Add("get_rush", 2);
                otherAnimNames.Add("吃到x次冲刺道具", 2);
                break;
            case 57:
                anim_distance = 1000;
                anim_coins = 1000;
                otherAnim.Add("get_protect", 2);
                otherAnimNames.Add("吃到2次保护道具", 2);
                break;
            case 58:
                anim_distance = 1000;
                anim_coins = 1000;
                otherAnim.Add("get_attact", 2);
                otherAnimNames.Add("吃到2次磁铁道具", 2);
                break;
            case 59:
                anim_distance = 1500;
                anim_coins = 1200;
                break;
            case 60:
                // Levels 40 and 60 end their groups with the largest distance target in each
                // group, 1800, together with 1500 coins.
                anim_distance = 1800;
                anim_coins = 1500;
                break;
            #endregion
        }
    }
}
