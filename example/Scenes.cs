/*
 * Registers a builder with Engine for each scene and prefab name, and each builder assembles in
 * code the objects that load produces: nodes with names, tags, parents, project components and the
 * field references the scripts read. Make<T> does most of the work. It adds a component and gives
 * each still-null public field of type GameObject, UIAtlas or engine-assembly component a blank
 * child or the shared atlas, so the scripts find their references. Builders then add the
 * components and wiring those blanks need. A field that a builder sets itself is passed to Make as
 * a skip name, so no blank is made for it. The cached atlas is the only state shared between
 * builds, and Register clears it.
 */
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Builds in code what Unity would load from the game's scenes and prefabs: the real project
/// components with the names, tags, parents and fields that the scripts read. Art stays blank.
/// </summary>
public static class Scenes
{
    public static void Register()
    {
        // Clearing the cache makes the next Atlas read build a new atlas, so builds after a second
        // Register do not reuse the atlas made before it.
        atlas = null;
        Engine.RegisterScene("MainScene", MainScene);
        Engine.RegisterScene("LevelChooseScene", LevelChooseScene);
        // The three run scenes share RunScene and differ only in the obstacle set laid on their
        // first tile.
        Engine.RegisterScene("DinningScene", () => RunScene(DinningObstacles));
        Engine.RegisterScene("YardScene", () => RunScene(YardObstacles));
        Engine.RegisterScene("StreetScene", () => RunScene(StreetObstacles));
        Engine.RegisterScene("TransitionScene", TransitionScene);
        Engine.RegisterScene("StoreScene", StoreScene);
        Engine.RegisterScene("ScoreScene", ScoreScene);

        Engine.RegisterPrefab("loading_page", LoadingPage);
        // It is built without a parent, so the dialog's root is a top-level node named
        // Task_dialog.
        Engine.RegisterPrefab("Task_dialog", () => TaskDialog("Task_dialog", null));
        Engine.RegisterPrefab("TimeButton", TimeButton);
        Engine.RegisterPrefab("guide_store_when_cooker", GuideStoreWhenCooker);
        Engine.RegisterPrefab("ExitGameNotify", ExitGameNotify);
        Engine.RegisterPrefab("PauseFrame", PauseFrame);
        // Both names share one builder; the two prefabs differ only in the root's name.
        Engine.RegisterPrefab("BuyByMoneyDialog_2D", () => BuyByMoneyDialog("BuyByMoneyDialog_2D"));
        Engine.RegisterPrefab("BuyByMoneyDialog_3D", () => BuyByMoneyDialog("BuyByMoneyDialog_3D"));
        // The package variant also gets a packageItemBG sprite child; the plain one leaves that
        // field null.
        Engine.RegisterPrefab("store_list_item", () => StoreItem("store_list_item", false));
        Engine.RegisterPrefab("store_package_item", () => StoreItem("store_package_item", true));
        // The flash knife is a sprite with a UISpriteAnimation, and the hat is a sprite with a
        // Rigidbody2D.
        Engine.RegisterPrefab("samurai_flash_knife", () => Sprite("samurai_flash_knife", null).gameObject.AddComponent<UISpriteAnimation>().gameObject);
        Engine.RegisterPrefab("shield", () => Sprite("shield", null).gameObject);
        Engine.RegisterPrefab("hat", () => Sprite("hat", null).gameObject.AddComponent<Rigidbody2D>().gameObject);
        Engine.RegisterPrefab("levle_choose", () => Sprite("levle_choose", null).gameObject);
        // The star has no sprite, only a ParticleSystem on a bare node.
        Engine.RegisterPrefab("star", () => Node("star").AddComponent<ParticleSystem>().gameObject);
        Engine.RegisterPrefab("obstacle_disappear", () => Sprite("obstacle_disappear", null).gameObject);
    }

    // ---------- helpers ----------

    /// <summary>The one blank atlas every sprite draws from: an asset, outside the scene.</summary>
    static UIAtlas atlas;
    /// <summary>
    /// The atlas is built on first read through Engine.Prefab and then cached, so every UIAtlas
    /// field that Make fills points at this one object until Register clears the cache.
    /// </summary>
    static UIAtlas Atlas { get { return atlas ?? (atlas = Engine.Prefab(() => Node("atlas")).AddComponent<UIAtlas>()); } }

    /// <summary>
    /// The other builders make their objects through this. A null parent leaves the node at the top
    /// of the scene, and active false makes it inactive from the start.
    /// </summary>
    public static GameObject Node(string name, GameObject parent = null, string tag = null, bool active = true)
    {
        GameObject go = new GameObject(name);
        if (parent != null) go.transform.parent = parent.transform;
        if (tag != null) go.tag = tag;
        // Activation is set last, after the parent and tag are in place.
        go.SetActive(active);
        return go;
    }

    /// <summary>
    /// The empty default sprite name keeps the sprite out of Host.Screen's listing, which prints
    /// only non-empty names.
    /// </summary>
    static UISprite Sprite(string name, GameObject parent, string sprite = "")
    {
        UISprite s = Node(name, parent).AddComponent<UISprite>();
        s.spriteName = sprite;
        return s;
    }

    /// <summary>
    /// In the same way, an empty default text is left out of the screen listing.
    /// </summary>
    static UILabel Label(string name, GameObject parent, string text = "")
    {
        UILabel l = Node(name, parent).AddComponent<UILabel>();
        l.text = text;
        return l;
    }

    /// <summary>An object with the component, and a blank child for each of its empty fields of an engine or NGUI type.</summary>
    static T Make<T>(string name, GameObject parent, string tag = null, params string[] skip) where T : Component
    {
        // The component is added before any field is read, so values set by its field initializers
        // count as present and are kept.
        T c = Node(name, parent, tag).AddComponent<T>();
        // Walking from T up through its base types, and stopping at MonoBehaviour or Component,
        // also fills fields declared by project base classes, such as TaskDialogControl's fields
        // for LevelTaskNotifySprite. DeclaredOnly makes each class contribute only its own fields,
        // so no field is visited twice.
        for (Type t = typeof(T); t != typeof(MonoBehaviour) && t != typeof(Component); t = t.BaseType)
            foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly))
            {
                // Skip names keep Make from building a blank for a field the caller assigns right
                // after, such as "parent" in TaskDialog, which is then pointed at the dialog root.
                if (f.GetValue(c) != null || skip.Contains(f.Name)) continue;
                // A GameObject field gets an empty child named after the field;
                // LevelChooseSprite's finishedSign becomes such a child, which its Start shows or
                // hides. A component field whose type comes from GameObject's assembly gets a
                // child carrying a new component of that type, so levelLable becomes a child with
                // a UILabel whose text LevelChooseScene then sets.
                if (f.FieldType == typeof(GameObject)) f.SetValue(c, Node(f.Name, c.gameObject));
                else if (f.FieldType == typeof(UIAtlas)) f.SetValue(c, Atlas);
                else if (typeof(Component).IsAssignableFrom(f.FieldType) && f.FieldType.Assembly == typeof(GameObject).Assembly)
                    f.SetValue(c, Node(f.Name, c.gameObject).AddComponent(f.FieldType));
            }
        // A GameObject[] field such as lifes matches no branch and stays null, so builders assign
        // arrays like that themselves.
        return c;
    }

    /// <summary>
    /// Reads a public field by name on the component's runtime type to reach a blank that Make
    /// created. With a misspelled name GetField returns null, and the call fails with a
    /// NullReferenceException.
    /// </summary>
    static GameObject Child(Component c, string field)
    {
        return (GameObject)c.GetType().GetField(field).GetValue(c);
    }

    /// <summary>
    /// Puts the script and a UIButton on one new node and returns the node, so a caller that needs
    /// the script fetches it with GetComponent, as StoreScene does.
    /// </summary>
    static GameObject Button<T>(string name, GameObject parent) where T : Component
    {
        GameObject go = Node(name, parent);
        go.AddComponent<T>();
        go.AddComponent<UIButton>();
        return go;
    }

    /// <summary>
    /// Every scene starts here: a UI Root holding a Camera tagged MainCamera and a Panel. The Panel
    /// is returned as the parent for scene content, and the camera is handed out for scenes that
    /// add their own scripts to it.
    /// </summary>
    static GameObject UIRoot(out GameObject camera)
    {
        GameObject root = Node("UI Root");
        camera = Node("Camera", root, "MainCamera");
        camera.AddComponent<Camera>();
        camera.AddComponent<UICamera>();
        return Node("Panel", root);
    }

    static GameObject[] Lifes(GameObject parent)
    {
        // Makes five life sprites named life_1 to life_5, all showing sprite "life"; Make leaves
        // array fields null, so the menus assign this array.
        GameObject[] lifes = new GameObject[5];
        for (int i = 0; i < 5; i++) lifes[i] = Sprite("life_" + (i + 1), parent, "life").gameObject;
        return lifes;
    }

    // ---------- prefabs ----------

    static GameObject LoadingPage()
    {
        GameObject page = Node("loading_page");
        foreach (string side in new[] { "loading_left", "loading_right" })
        {
            // Each half is a sprite named after its side and carries two TweenPosition components.
            GameObject half = Sprite(side, page, side).gameObject;
            half.AddComponent<TweenPosition>();
            half.AddComponent<TweenPosition>();
        }
        return page;
    }

    static GameObject TaskDialog(string name, GameObject parent)
    {
        GameObject root = Node(name, parent);
        // The control sits on a "task_dialog" child, while its parent field points back at the
        // outer root.
        TaskDialogControl control = Make<TaskDialogControl>("task_dialog", root, null, "parent");
        control.parent = root;
        TaskSigns(control);
        return root;
    }

    /// <summary>The goal marks of a task dialog or the in-run notify, unmarked.</summary>
    static void TaskSigns(TaskDialogControl control)
    {
        // These fields must already hold Make's blank children; each one gets a UISprite showing
        // "unfinished".
        foreach (string sign in new[] { "task1FinishedSign", "task2FinishedSign", "task3FinishedSign" })
            Child(control, sign).AddComponent<UISprite>().spriteName = "unfinished";
    }

    static GameObject TimeButton()
    {
        // A top-level TimeButtonSprite node with its Make blanks and a BoxCollider2D.
        TimeButtonSprite button = Make<TimeButtonSprite>("TimeButton", null);
        button.gameObject.AddComponent<BoxCollider2D>();
        return button.gameObject;
    }

    static GameObject GuideStoreWhenCooker()
    {
        GameObject guide = Node("guide_store_when_cooker");
        // The guide holds two StoreGuideSprite nodes, one of them with a count label, and a random
        // pack popup with no mainObject.
        StoreGuideSprite doubleCoins = Make<StoreGuideSprite>("double_coins", guide);
        Label("double_coins_count", doubleCoins.gameObject);
        Sprite("store_guide", guide, "guide_store").gameObject.AddComponent<StoreGuideSprite>();
        PackagePopup(guide, true, null);
        return guide;
    }

    /// <summary>The pack popup: its object is named "Package", the name the billing answer is sent to.</summary>
    static RandomPackageController PackagePopup(GameObject parent, bool isRandom, GameObject mainObject)
    {
        // mainObject is skipped so the caller's value stands, including the null passed by
        // GuideStoreWhenCooker; MainScene passes the menu manager instead.
        RandomPackageController popup = Make<RandomPackageController>("Package", parent, null, "mainObject");
        popup.isRandom = isRandom;
        popup.mainObject = mainObject;
        return popup;
    }

    static GameObject ExitGameNotify()
    {
        GameObject dialog = Sprite("ExitGameNotify", null, "exit_notify").gameObject;
        // Both buttons have their dialog field pointed at the notify sprite itself rather than at
        // a blank child.
        foreach (string name in new[] { "exit", "goon" }) Make<NotifyDialogSprite>(name, dialog, null, "dialog").dialog = dialog;
        return dialog;
    }

    static GameObject PauseFrame()
    {
        // The three buttons carry the same PauseBoxSprite script and differ only by name.
        GameObject frame = Node("PauseFrame", null, "PauseBox");
        foreach (string name in new[] { "Restart", "Continue", "MainMenu" }) Button<PauseBoxSprite>(name, frame);
        return frame;
    }

    static GameObject BuyByMoneyDialog(string name)
    {
        return Make<BuyByMoneyDialogSprite>(name, null).gameObject;
    }

    static GameObject StoreItem(string name, bool isPackage)
    {
        // packageItemBG is skipped so it stays null unless isPackage adds the sprite below; the
        // item root gets two UIButtons and a UIDragCamera.
        StoreItemSprite item = Make<StoreItemSprite>(name, null, null, "packageItemBG");
        item.gameObject.AddComponent<UIButton>();
        item.gameObject.AddComponent<UIButton>();
        item.gameObject.AddComponent<UIDragCamera>();
        // These four fields are Make's blank children, and each gets a UISprite.
        foreach (string field in new[] { "description", "nameLable", "buyButtonLable", "sepcialItemCount" })
            Child(item, field).AddComponent<UISprite>();
        item.buyButton.AddComponent<UIButton>();
        if (isPackage) item.packageItemBG = Sprite("packageItemBG", item.gameObject).gameObject;
        return item.gameObject;
    }

    static GameObject Bubble(string name, string tag)
    {
        // The tag names the power-up kind (Mustard, Magnet or Protect); the visible part is a
        // child sprite named "bubble".
        GameObject item = Node(name, null, tag);
        item.AddComponent<AbilityItemScript>();
        item.AddComponent<BoxCollider2D>();
        item.AddComponent<AudioSource>();
        Sprite("bubble", item, "bubble_01");
        return item;
    }

    static GameObject FlyObstacle(string name)
    {
        // The obstacle is named and drawn after its prefab name and tagged fly_obstacle.
        GameObject go = Sprite(name, null, name).gameObject;
        go.tag = "fly_obstacle";
        go.AddComponent<FlyKnifeScript>();
        go.AddComponent<Rigidbody2D>();
        go.AddComponent<BoxCollider2D>();
        go.AddComponent<AudioSource>();
        go.AddComponent<TweenRotation>();
        return go;
    }

    static GameObject BeanGroup(string name, int beans)
    {
        GameObject group = Node(name);
        // Beans are spaced 60 apart starting at x 0, so a group of 5 spans local x 0, 60, 120, 180
        // and 240.
        for (int i = 0; i < beans; i++) Bean("bean_" + (i + 1), group, i * 60);
        return group;
    }

    static void Bean(string name, GameObject parent, float x)
    {
        GameObject bean = Sprite(name, parent, "bean").gameObject;
        bean.transform.localPosition = new Vector3(x, 0, 0);
        bean.AddComponent<BeanScript>();
        bean.AddComponent<AudioSource>();
        bean.AddComponent<BoxCollider2D>();
        bean.AddComponent<Rigidbody2D>();
    }

    // ---------- scenes ----------

    static void MainScene()
    {
        GameObject panel = UIRoot(out _);
        MainSceneManager manager = Make<MainSceneManager>("main_menu", panel);
        manager.lifes = Lifes(manager.gameObject);
        // These four are Make's blank children and start hidden.
        manager.aboutBox.SetActive(false);
        manager.aboutBoxForAiyouxi.SetActive(false);
        manager.guideBox.SetActive(false);
        manager.moreGameButton.SetActive(false);
        // One hidden popup serves both package buttons, each keyed by its package name, and the
        // popup's mainObject is the menu.
        RandomPackageController popup = PackagePopup(panel, false, manager.gameObject);
        popup.gameObject.SetActive(false);
        foreach (string key in new[] { "Item_Package_Startup", "Item_Package_Deluxe" })
        {
            PackageButtonSprite button = Make<PackageButtonSprite>(key, panel);
            Sprite("icon", button.gameObject, key);
            button.packageBaseKey = key;
            button.packageController = popup;
        }
    }

    static void LevelChooseScene()
    {
        GameObject panel = UIRoot(out _);
        // The manager is tagged LevelMain, the tag LevelChooseSprite.Start looks up to find it;
        // taskDialog is skipped and built just below.
        LevelMapSceneManager manager = Make<LevelMapSceneManager>("level_map", panel, "LevelMain", "taskDialog");
        manager.lifes = Lifes(manager.gameObject);
        manager.taskDialog = TaskDialog("task", manager.gameObject);
        // Takes the control on the dialog's task_dialog child so the manager can reach it
        // directly.
        manager.control = manager.taskDialog.GetComponentsInChildren<TaskDialogControl>()[0];
        // dialogType 1 is the same value LevelTaskNotifySprite uses for a start briefing.
        manager.control.dialogType = 1;
        manager.taskDialog.SetActive(false);
        GameObject scroll = Make<LevelMapScrollSetting>("level_scroll", panel).gameObject;
        scroll.AddComponent<UIScrollView>();
        scroll.AddComponent<UIPanel>();
        // Sixty buttons, level_1 to level_60, go under the scroll node; the label text is the
        // number LevelChooseSprite parses in Start and OnClick.
        for (int level = 1; level <= 60; level++)
        {
            LevelChooseSprite bean = Make<LevelChooseSprite>("level_" + level, scroll);
            bean.gameObject.AddComponent<UIButton>();
            bean.levelLable.text = level.ToString();
        }
    }

    /// <summary>A run scene whose first tile lays each of the world's ground obstacles in turn, three times over.</summary>
    static void RunScene(params Action<GameObject, float>[] obstacles)
    {
        GameObject panel = UIRoot(out _);
        // The three skipped fields are set below with built objects instead of blanks.
        GameController game = Make<GameController>("game_controller", panel, null, "reviveBoard", "progressValue", "player");
        game.reviveBoard = RevivalBoard(panel);
        game.reviveBoard.SetActive(false);
        // The slider node hangs under the blank progressGroup.
        game.progressValue = Node("progress", game.progressGroup);
        game.progressValue.AddComponent<UISlider>();
        game.darkBox.AddComponent<StartButtonScript>();
        game.roundReviveSign.AddComponent<TweenScale>();
        game.warningInfo.AddComponent<WarningScript>();
        game.warningInfo.AddComponent<AudioSource>();
        game.player = Player(panel);
        // Makes four flying obstacle prefabs and, next, three power-up bubble prefabs, each tagged
        // by kind.
        game.flyObstaclePool = new[] { "obstacle_fly_fishbone", "obstacle_fly_bamboo", "obstacle_cans", "obstacle_tire" }
            .Select(name => Engine.Prefab(() => FlyObstacle(name))).ToArray();
        game.itemsPool = new[] { Engine.Prefab(() => Bubble("item_mustard", "Mustard")), Engine.Prefab(() => Bubble("item_magnet", "Magnet")),
            Engine.Prefab(() => Bubble("item_protect", "Protect")) };
        // The notify stays hidden until InitTaskAndAwardData activates it; parent is skipped, so
        // it stays unset here.
        LevelTaskNotifySprite notify = Make<LevelTaskNotifySprite>("task_notify", panel, null, "parent");
        TaskSigns(notify);
        notify.gameObject.SetActive(false);
        game.taskNotifyControl = notify;

        HudButtons(panel);
        Node("floor", panel, "Ground").AddComponent<BoxCollider2D>();
        Background background = Make<Background>("background", panel);
        // bgPos and bg2's x are both 7200, so the second tile starts where bgPos says.
        background.bgPos = 7200;
        background.bg2.transform.localPosition = new Vector3(7200, 0, 0);
        // Obstacle i uses builder i mod count at x 500 + 300·i. The six dining builders give 18
        // obstacles from 500 to 5600; the five yard or street builders give 15, from 500 to 4700.
        for (int i = 0; i < obstacles.Length * 3; i++) obstacles[i % obstacles.Length](background.bg1, 500 + i * 300);
        GameObject beans = BeanGroup("beans", 5);
        // The bean group rides on bg1 at x 300, so its five beans sit at 300 to 540.
        beans.transform.parent = background.bg1.transform;
        beans.transform.localPosition = new Vector3(300, 0, 0);
    }

    static GameObject RevivalBoard(GameObject parent)
    {
        // reviveBtn is skipped and then set to the icon sprite on the fuhuoBtn button.
        RetryFrameSprite board = Make<RetryFrameSprite>("revive_board", parent, null, "reviveBtn");
        board.gameObject.AddComponent<TweenPosition>();
        Sprite("dead_icon", board.gameObject).tag = "died_tofu";
        // The three RetryBoxSprite buttons differ only by name.
        foreach (string name in new[] { "StoreButton", "CloseButton", "Restart" }) Button<RetryBoxSprite>(name, board.gameObject);
        board.reviveBtn = Sprite("icon", Button<ReviveScript>("fuhuoBtn", board.gameObject), "revive_btn");
        return board.gameObject;
    }

    static void HudButtons(GameObject panel)
    {
        Button<PauseScript>("pause_button", panel);
        foreach (string name in new[] { "capsule_attract", "capsule_protect" })
        {
            // Each capsule control gets a coins_sign sprite on its blank and a count label.
            CapsuleControlSprite control = Make<CapsuleControlSprite>(name, panel);
            control.coins_sign.AddComponent<UISprite>().spriteName = "coins_sign";
            Label("count", control.gameObject);
        }
    }

    static GameObject Player(GameObject parent)
    {
        // Tagged Tofu; its root carries two AudioSources, each action blank gets one more, and
        // protectAction gets two.
        TofuScript tofu = Make<TofuScript>("tofu", parent, "Tofu");
        GameObject go = tofu.gameObject;
        go.AddComponent<Rigidbody2D>();
        go.AddComponent<BoxCollider2D>();
        go.AddComponent<AudioSource>();
        go.AddComponent<AudioSource>();
        tofu.tofuMask.AddComponent<UISprite>();
        tofu.tofuMask.AddComponent<UISpriteAnimation>();
        foreach (GameObject action in new[] { tofu.tofuMask, tofu.mustardAction, tofu.magnetAction, tofu.protectAction })
            action.AddComponent<AudioSource>();
        tofu.protectAction.AddComponent<AudioSource>();
        Node("fade", tofu.protectAction).AddComponent<TweenAlpha>();
        return go;
    }

    /// <summary>
    /// Each ground obstacle is a Make-built script node drawn with a sprite of its own name, with a
    /// collider, a rigidbody and two AudioSources, placed at y -150 on its tile.
    /// </summary>
    static GameObject Obstacle<T>(string name, GameObject parent, float x, string tag = null) where T : ObstacleScript
    {
        GameObject go = Make<T>(name, parent, tag).gameObject;
        go.AddComponent<UISprite>().spriteName = name;
        go.AddComponent<BoxCollider2D>();
        go.AddComponent<Rigidbody2D>();
        go.AddComponent<AudioSource>();
        go.AddComponent<AudioSource>();
        go.transform.localPosition = new Vector3(x, -150, 0);
        return go;
    }

    /// <summary>
    /// The dining set has six builders; the toothpick and the dishes share ToothpickScript.
    /// </summary>
    static readonly Action<GameObject, float>[] DinningObstacles =
    {
        (ground, x) => Obstacle<ToothpickScript>("obstacle_toothpick", ground, x),
        (ground, x) => Obstacle<ToothpickScript>("obstacle_dishs", ground, x),
        (ground, x) => Obstacle<OvenScript>("obstacle_oven", ground, x),
        (ground, x) => Obstacle<PanScript>("obstacle_pan", ground, x),
        (ground, x) => Obstacle<ObstacleScript>("obstacle_sushi", ground, x, "obstacle_sushi").AddComponent<TweenPosition>(),
        (ground, x) =>
        {
            // The fixed knife is split in two: the sprite parent holds the sound, and the collider
            // sits on the KnifeScript child "knife".
            GameObject knife = Sprite("obstacle_fix_knife", ground, "obstacle_fix_knife").gameObject;
            knife.AddComponent<AudioSource>();
            knife.transform.localPosition = new Vector3(x, -150, 0);
            Make<KnifeScript>("knife", knife).gameObject.AddComponent<BoxCollider2D>();
        },
    };

    // Blocks (BasicObstacle) carry the tag obstacle_block: the tofu is pushed back by them, not killed.
    static readonly Action<GameObject, float>[] YardObstacles =
    {
        (ground, x) => Obstacle<ToothpickScript>("obstacle_small_stone", ground, x),
        (ground, x) => Obstacle<thornSprite>("obstacle_thorn", ground, x),
        (ground, x) => Obstacle<ObstacleScript>("obstacle_frog", ground, x, "obstacle_frog").AddComponent<UISpriteAnimation>(),
        (ground, x) => Obstacle<BasicObstacle>("obstacle_big_stone", ground, x, "obstacle_block"),
        (ground, x) => Obstacle<ToothpickScript>("obstacle_bamboo", ground, x),
    };

    /// <summary>
    /// The street set has water, lid and mobile, then two roadblocks tagged obstacle_block, like
    /// the yard's big stone.
    /// </summary>
    static readonly Action<GameObject, float>[] StreetObstacles =
    {
        (ground, x) => Obstacle<WaterSprite>("obstacle_water", ground, x),
        (ground, x) => Obstacle<ObstacleScript>("obstacle_lid", ground, x),
        (ground, x) => Obstacle<ObstacleScript>("obstacle_mobile", ground, x).AddComponent<UISpriteAnimation>(),
        (ground, x) => Obstacle<BasicObstacle>("obstacle_small_roadblock", ground, x, "obstacle_block"),
        (ground, x) => Obstacle<BasicObstacle>("obstacle_big_roadblock", ground, x, "obstacle_block"),
    };

    static void TransitionScene()
    {
        GameObject panel = UIRoot(out _);
        // player is skipped and set just below with the built tofu.
        TransitionGameController game = Make<TransitionGameController>("transition_controller", panel, null, "player");
        game.progressValue.AddComponent<UISlider>();
        game.darkBox.AddComponent<StartButtonScript>();
        game.player = Player(panel);
        BeanGroupManager beans = Make<BeanGroupManager>("bean_groups", panel);
        // A pool of three prefabs: groups of 3, 4 and 5 beans, named beans_3, beans_4 and beans_5.
        beans.beanGroupsPool = new[] { 3, 4, 5 }.Select(n => Engine.Prefab(() => BeanGroup("beans_" + n, n))).ToArray();
        game.beanManager = beans;
        HudButtons(panel);
        Node("floor", panel, "Ground").AddComponent<BoxCollider2D>();
        Make<TransitionBackground>("transition_background", panel);
    }

    static void StoreScene()
    {
        GameObject panel = UIRoot(out GameObject camera);
        camera.AddComponent<StoreSceneControlSprite>();
        // The loading node, tagged loadingpage, holds two tween halves without sprites.
        GameObject loading = Node("loading", panel, "loadingpage");
        Node("loading_left", loading).AddComponent<TweenPosition>();
        Node("loading_right", loading).AddComponent<TweenPosition>();

        // The draggable view camera, tagged StoreListCamera, is shared as listCamera by the tabs,
        // the buttons and the buy-coins dialog.
        GameObject viewCamera = Node("View Camera", panel, "StoreListCamera");
        viewCamera.AddComponent<Camera>();
        viewCamera.AddComponent<UIDraggableCamera>();
        viewCamera.AddComponent<StoreListCameraSprite>();
        GameObject clipCamera = Node("Clip Camera", panel);
        clipCamera.AddComponent<Camera>();
        UIViewport viewport = clipCamera.AddComponent<UIViewport>();
        // The clip viewport spans the local corners (-427, 200) to (0, -200).
        viewport.topLeft = Node("TopLeft", panel).transform;
        viewport.topLeft.localPosition = new Vector3(-427, 200, 0);
        viewport.bottomRight = Node("BottomRight", panel).transform;
        viewport.bottomRight.localPosition = new Vector3(0, -200, 0);

        // The three dialog fields are skipped and set below with shared objects, so every button
        // addresses the same dialogs.
        StoreItemListSprite list = Make<StoreItemListSprite>("item_list", Node("scroll", panel), null, "dialogView", "errorDialog", "buyDialog");
        list.gameObject.AddComponent<UITable>();
        list.storeShow.AddComponent<UISprite>();
        list.bestDistanceObj.AddComponent<UILabel>();
        list.totalCoinsObj.AddComponent<UILabel>();
        list.dialogView = Node("dialog", panel);
        StoreDilaogMessageControl message = Make<StoreDilaogMessageControl>("buy_dialog", list.dialogView);
        list.buyDialog = message.gameObject;
        foreach (string name in new[] { "buy_button", "cancel_button" })
        {
            // Buy and cancel carry the same script, and both point at the list and its dialog
            // view.
            DialogBuyButtonSprite button = Make<DialogBuyButtonSprite>(name, list.buyDialog, null, "dialogView");
            button.dialogView = list.dialogView;
            button.listController = list;
        }
        list.errorDialog = Node("error_dialog", list.dialogView);

        StoreTabStausControl tabs = Make<StoreTabStausControl>("tabs", panel, null, "tabRole", "tabAbility", "tabCoins", "tabPackage", "listCamera");
        tabs.listCamera = viewCamera;
        // Back and PlayButton go on the panel, and the four tabs go under tabs.
        foreach (string name in new[] { "Role", "Ability", "Coins", "Package", "Back", "PlayButton" })
        {
            StoreButtonClick button = Button<StoreButtonClick>(name, name == "Back" || name == "PlayButton" ? panel : tabs.gameObject).GetComponent<StoreButtonClick>();
            button.storeItemView = list.gameObject;
            button.listCamera = viewCamera;
            button.tabGroupView = tabs.gameObject;
            button.dialogView = list.dialogView;
            button.buyDialog = list.buyDialog;
            button.errorDialog = list.errorDialog;
        }
        // These lookups must come after the loop; only the four tab buttons are children of tabs,
        // so FindChild finds them there.
        tabs.tabRole = tabs.transform.FindChild("Role").gameObject;
        tabs.tabAbility = tabs.transform.FindChild("Ability").gameObject;
        tabs.tabCoins = tabs.transform.FindChild("Coins").gameObject;
        tabs.tabPackage = tabs.transform.FindChild("Package").gameObject;
        // buy_coins lives in the error dialog and is wired to the tabs, the list and the view
        // camera.
        DialogButtonClick buyCoins = Make<DialogButtonClick>("buy_coins", list.errorDialog, null, "dialogView", "listCamera");
        buyCoins.dialogView = list.dialogView;
        buyCoins.controller = tabs;
        buyCoins.listCamera = viewCamera;
        buyCoins.listController = list;
    }

    static void ScoreScene()
    {
        GameObject panel = UIRoot(out GameObject camera);
        // The camera's size script gets a cameraWidth of 480.
        camera.AddComponent<ScoreSizeControlSprite>().cameraWidth = 480;
        ScoreSceneControlSprite score = Make<ScoreSceneControlSprite>("score_board", panel);
        score.gameObject.AddComponent<AudioSource>();
        // The four label fields and tofuIconObj are Make's blanks that get their components here.
        foreach (string field in new[] { "distanceLableObj", "beansLableObj", "coinsLableObj", "totalCoinsLableObj" })
            Child(score, field).AddComponent<UILabel>();
        score.tofuIconObj.AddComponent<UISprite>();
        // Both bonus signs start hidden.
        score.doubleCoinsSign.SetActive(false);
        score.magicAddCoinsSign.SetActive(false);
        GameObject buttons = Node("buttons", panel);
        // The three ScoreButtonClick buttons sit under one node and differ only by name.
        foreach (string name in new[] { "retry_button", "store_button", "back_main" }) Button<ScoreButtonClick>(name, buttons);
    }
}
