/*
 * Checks sign-in and the share-for-coins flow, where the FB_USER variable set by Game.Start
 * supplies the user, and setting it to null makes the attempt end as cancelled.
 */
using System;
using Assets.Models;
using UnityEngine;
using Xunit;

public class LoginTests
{
    [Fact]
    public void SignIn_StoresTheUser_AndLoadsTheDashboard()
    {
        Game.Start("Splash Screen", signedIn: false);

        Game.Find<Login>().Login_Click();
        Game.Frames(3);

        Assert.Equal("Dashboard", Game.Scene);
        Assert.Equal("Ann", PlayerPrefs.GetString("User_Name"));
        Assert.Equal("False", PlayerPrefs.GetString("IsGuest"));
        Assert.NotEmpty(PlayerPrefs.GetString("client_Id"));
        // The stored id and the one in Static_Terms must be the same value.
        Assert.Equal(PlayerPrefs.GetString("client_Id"), Static_Terms.client_Id);
        Assert.Equal("Ann", Game.Find<DashboardScript>().User_name.text);
        Assert.True(Game.Find<DashboardScript>().logOut.activeSelf);
    }

    [Fact]
    public void CancelledSignIn_StoresNothing_AndStays()
    {
        Game.Start("Splash Screen", signedIn: false);
        // Without a user the sign-in is cancelled, so no name is stored and the scene stays.
        Environment.SetEnvironmentVariable("FB_USER", null);

        Game.Find<Login>().Login_Click();
        Game.Frames(3);

        Assert.Equal("Splash Screen", Game.Scene);
        Assert.Equal("", PlayerPrefs.GetString("User_Name"));
        Assert.Contains("Login cancelled", Game.Output.ToString());
    }

    [Fact]
    public void FB_Login_And_Share_GoThroughLogin_ACompletedShareAdds250Coins_ACancelledOneNone()
    {
        Game.Start("Dashboard", coins: 100);
        Game.Find<DashboardScript>().Get_Coin();
        Assert.Equal("To get More Coin share this App on Facebook", Game.Find<DashboardScript>().Coin_Text.text);

        Game.Find<DashboardScript>().Share_facebook_Coin();
        Game.Frames(3);
        // A completed share adds 250: 100 + 250 = 350.
        Assert.Equal("350", Game.Find<DashboardScript>().TotalCoin.text);

        // With the user cleared, both the share and FB_Login are cancelled, and the stored coins
        // stay at 350.
        Environment.SetEnvironmentVariable("FB_USER", null);
        Game.Find<DashboardScript>().Share_facebook_Coin();
        Game.Find<DashboardScript>().FB_Login();
        Game.Frames(3);
        Assert.Equal(350, PlayerPrefs.GetInt("Coin"));
        Assert.Contains("Login cancelled", Game.Output.ToString());
    }
}
