/*
 * Walks the main menu. Help and about boxes open and close, and the energy and coin buttons open
 * the store on their own tabs. The two mode buttons set GAME_MODE, and the back key on a fresh
 * main menu asks the engine to quit.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using Xunit;

public class MainMenuTests
{
    [Fact]
    public void MainMenuButtonsOpenTheirScreensAndTheBackKeyExits()
    {
        Host.Start();
        Host.Click("main_menu", "ShowHelp");
        Assert.NotNull(Host.Find("guideBox"));
        Host.Click("main_menu", "CloseHelp");
        Assert.Null(Host.Find("guideBox"));
        Host.Click("main_menu", "ShowAbout");
        Assert.NotNull(Host.Find("aboutBox"));
        Host.Click("main_menu", "CloseAbout");
        Assert.Null(Host.Find("aboutBox"));

        Host.Click("main_menu", "AddLifes");
        Play.WaitFor("StoreScene");
        // The chosen tab's button is disabled and only that tab's items exist: 012 is present, 01
        // is not.
        Assert.False(Play.Get<UIButton>("Ability").isEnabled);
        Assert.NotNull(Host.Find("012_store_item"));
        Assert.Null(Host.Find("01_store_item"));
        Host.Click("Back");
        Play.WaitFor("MainScene");

        Host.Click("main_menu", "BuyCoins");
        Play.WaitFor("StoreScene");
        Assert.False(Play.Get<UIButton>("Coins").isEnabled);
        Assert.NotNull(Host.Find("021_store_item"));
        Host.Click("Back");
        Play.WaitFor("MainScene");

        Host.Click("main_menu", "StartLevelMode");
        Play.WaitFor("LevelChooseScene");
        // Level mode stores 1 and classic mode stores 0.
        Assert.Equal(1, Play.Int("GAME_MODE"));
        Host.Click("level_map", "BackMainScene");
        Play.WaitFor("MainScene");

        Host.Click("main_menu", "StartClassicMode");
        Play.WaitFor("DinningScene");
        Assert.Equal(0, Play.Int("GAME_MODE"));

        Host.Start();
        Host.Back();
        Assert.True(Engine.quitRequested);
        Assert.Empty(Engine.errors);
    }
}
