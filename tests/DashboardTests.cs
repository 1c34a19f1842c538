/*
 * Drives the Dashboard scene through its public handlers and fields and checks what follows:
 * texts, which panels are active, lines in the captured console, the next scene and static game
 * settings. Each test calls Game.Start first, which stores the coins and user before any frame
 * runs, and asserts only after enough frames for scene loads to take effect.
 */
using System.IO;
using Assets.Models;
using UnityEngine;
using Xunit;

public class DashboardTests
{
    [Fact]
    public void Open_ShowsStoredCountsAndButtons_PlaysItsSound_AndLoadsTheCachedPicture()
    {
        // Starting on the splash screen lets the win count, guest flag and picture file below be
        // stored before Dashboard opens and reads them.
        Game.Start("Splash Screen", coins: 500);
        PlayerPrefs.SetInt("OnlineWin", 2);
        PlayerPrefs.SetString("IsGuest", "False");
        // One byte is enough, since the test only checks that some texture was set, not what it
        // shows.
        File.WriteAllBytes(Application.persistentDataPath + "/myfile.png", new byte[] { 1 });
        Game.Load("Dashboard");

        DashboardScript dashboard = Game.Find<DashboardScript>();
        Assert.Equal("Ann", dashboard.User_name.text);
        Assert.Equal("500", dashboard.TotalCoin.text);
        Assert.Equal("2", dashboard.OnlineWin.text);
        Assert.False(dashboard.login.activeSelf);
        Assert.True(dashboard.logOut.activeSelf);
        Assert.Contains("Playing dashboardAudio", Game.Output.ToString());
        Assert.NotNull(dashboard.User_Image.texture);
    }

    [Fact]
    public void Open_WithNoStoredUserName_GoesToTheSplashScreen()
    {
        // signedIn false skips storing a user name; the redirect must already have happened within
        // the frames Start runs.
        Game.Start("Dashboard", signedIn: false);

        Assert.Equal("Splash Screen", Game.Scene);
    }

    [Fact]
    public void Stake_StepsUpOnlyWhenTheCoinsCoverIt_StopsAt2000_AndFloorsAt250()
    {
        Game.Start("Dashboard", coins: 1000);
        DashboardScript dashboard = Game.Find<DashboardScript>();
        // Hidden first, so the assertion after the third step proves that step opened it.
        dashboard.Share_Facebook.SetActive(false);

        // The stake climbs 250, 500, 1000, 1500, 2000; with 1000 coins two steps reach 1000, and
        // the third, to 1500, is not covered, so the stake drops back to 250 and the share panel
        // opens.
        dashboard.coin_Plus();
        dashboard.coin_Plus();
        Assert.Equal("1000", dashboard._coin_Value.text);
        Assert.False(dashboard.Share_Facebook.activeSelf);
        dashboard.coin_Plus();
        Assert.Equal("250", dashboard._coin_Value.text);
        Assert.True(dashboard.Share_Facebook.activeSelf);

        // With 5000 coins five steps from 250 give 500, 1000, 1500, 2000 and then stay at 2000;
        // going down gives 1500, then 1000, 500, 250, and the last step stays at the 250 floor.
        PlayerPrefs.SetInt("Coin", 5000);
        for (int i = 0; i < 5; i++)
        {
            dashboard.coin_Plus();
        }
        Assert.Equal("2000", dashboard._coin_Value.text);
        dashboard.coin_Minus();
        Assert.Equal("1500", dashboard._coin_Value.text);
        for (int i = 0; i < 4; i++)
        {
            dashboard.coin_Minus();
        }
        Assert.Equal("250", dashboard._coin_Value.text);
    }

    [Fact]
    public void Modes_BelowTheStake_OfferTheSharePanel_ButALocalGameNeedsNoCoins()
    {
        // 249 is one coin below the smallest stake of 250.
        Game.Start("Dashboard", coins: 249);
        DashboardScript dashboard = Game.Find<DashboardScript>();
        dashboard.Local_Multiplayer_Panel.SetActive(false);
        foreach (System.Action mode in new System.Action[] { dashboard.Online_Multiplayer, dashboard.Computer_Multiplayer, dashboard.Friends_Multiplayer })
        {
            // Reset on every pass, so each mode must open the panel itself.
            dashboard.Share_Facebook.SetActive(false);
            mode();
            Assert.True(dashboard.Share_Facebook.activeSelf);
        }
        Assert.False(dashboard.Local_Multiplayer_Panel.activeSelf);
        Assert.False(Static_Terms.IsOnline);

        // A local game goes ahead even with 249 coins.
        dashboard.Local_Multiplayer();
        Assert.True(dashboard.Local_Multiplayer_Panel.activeSelf);
        Assert.True(Static_Terms.IsLocal);

        // At exactly 250 coins online play is allowed, and the stake is stored as the string
        // "250".
        PlayerPrefs.SetInt("Coin", 250);
        dashboard.Online_Multiplayer();
        Assert.True(Static_Terms.IsOnline);
        Assert.Equal("250", Static_Terms.Coin_Count);
    }

    [Fact]
    public void LocalGame_HidesUnusedSlots_StoresTheNames_AndLoadsLudo()
    {
        Game.Start("Dashboard");
        DashboardScript dashboard = Game.Find<DashboardScript>();

        // three_player after Local_Multiplayer asks for names: the third slot is shown, while the
        // fourth slot and its image are turned off.
        dashboard.Local_Multiplayer();
        dashboard.three_player();
        Assert.True(dashboard.Player_Name_Canvas.activeSelf);
        Assert.True(dashboard.OPlayer3.activeSelf);
        Assert.False(dashboard.OPlayer4.activeSelf);
        Assert.False(dashboard.Iplayer4.enabled);
        dashboard.Player1.text = "Ann";
        dashboard.Player2.text = "Bob";
        dashboard.Player_Local();
        // Two frames let the scene load requested by Player_Local take effect.
        Game.Frames(2);

        Assert.Equal("Ludo", Game.Scene);
        Assert.Equal("Bob", Local_player_Name.Player2);
        // howManyPlayers is static, so it keeps the count across the scene change.
        Assert.Equal(3, DashboardScript.howManyPlayers);
    }

    [Fact]
    public void ComputerGame_LoadsLudoWithThePlayerCount()
    {
        Game.Start("Dashboard", coins: 250);
        DashboardScript dashboard = Game.Find<DashboardScript>();

        // Unlike a local game, a computer game skips the name canvas and loads Ludo as soon as the
        // player count is chosen.
        dashboard.Computer_Multiplayer();
        dashboard.four_player();
        Game.Frames(2);

        Assert.Equal("Ludo", Game.Scene);
        Assert.Equal(4, DashboardScript.howManyPlayers);
    }

    [Fact]
    public void Escape_ClosesTheFirstOpenPanel_ElseShowsTheQuitPrompt_AndQuitYesQuits()
    {
        Game.Start("Dashboard");
        DashboardScript dashboard = Game.Find<DashboardScript>();
        // All panels start hidden, so only the two opened below decide what Escape closes.
        foreach (GameObject panel in new[] { dashboard.UserDetails_Canvas, dashboard.Share_Facebook, dashboard.Comming_Soon, dashboard.Back, dashboard.Matching, dashboard.QuitScreen })
        {
            panel.SetActive(false);
        }
        dashboard.OnUserImageClick();
        dashboard.Comming();

        // Escape closes one panel per frame, UserDetails_Canvas before Comming_Soon, and shows
        // QuitScreen only when none is open.
        Player.Key = KeyCode.Escape;
        Game.Frames(1);
        Assert.False(dashboard.UserDetails_Canvas.activeSelf);
        Assert.True(dashboard.Comming_Soon.activeSelf);
        Player.Key = KeyCode.Escape;
        Game.Frames(1);
        Assert.False(dashboard.Comming_Soon.activeSelf);
        Assert.False(dashboard.QuitScreen.activeSelf);
        Player.Key = KeyCode.Escape;
        Game.Frames(1);
        Assert.True(dashboard.QuitScreen.activeSelf);

        dashboard.QuitNo();
        Assert.False(dashboard.QuitScreen.activeSelf);
        dashboard.QuitYes();
        Assert.False(Player.Running);
    }

    [Fact]
    public void Links_ShareTheStoreLink_AndOpenTheRatingAndFacebookPages()
    {
        Game.Start("Dashboard");
        DashboardScript dashboard = Game.Find<DashboardScript>();

        // These three are checked only through the lines they print to the captured console.
        dashboard.Native_Share();
        dashboard.Rate_Us();
        dashboard.Like();

        string output = Game.Output.ToString();
        Assert.Contains("Share sheet: https://play.google.com/store/apps/details?id=com.example.LudoChamp", output);
        Assert.Contains("Opening market://details?id=com.example.LudoChamp", output);
        Assert.Contains("Opening https://www.facebook.com/exampleludostudio/", output);
    }
}
