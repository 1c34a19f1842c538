using System;
using System.Collections.Generic;
using Assets.Models;
using Facebook.Unity;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Facebook sign-in and the coin share, for the Splash Screen and the Dashboard.
/// </summary>
public class Login : MonoBehaviour
{
    #region public methods.
    // Signs in with Facebook, then asks for the user's id and name.
    public void Login_Click()
    {
        FB.LogInWithReadPermissions(new List<string> { "public_profile" }, AuthCallback);
    }

    // Shares the game's store link on Facebook. A completed share earns the lowest stake.
    public void Share()
    {
        FB.ShareLink(new Uri("https://play.google.com/store/apps/details?id=com.example.LudoChamp"), callback: ShareCallback);
    }
    #endregion

    #region private methods.
    private void AuthCallback(ILoginResult result)
    {
        if (!Failed(result, "Login"))
        {
            FB.API("/me?fields=id,name", HttpMethod.GET, UserCallback);
        }
    }

    // Stores the signed-in user and opens the Dashboard.
    private void UserCallback(IGraphResult result)
    {
        if (Failed(result, "User details"))
        {
            return;
        }
        string id = Convert.ToString(result.ResultDictionary["id"]);
        string name = Convert.ToString(result.ResultDictionary["name"]);
        PlayerPrefs.SetString("User_Name", name);
        PlayerPrefs.SetString("IsGuest", "False");
        PlayerPrefs.SetString("client_Id", id);
        Static_Terms.User_Name = name;
        Static_Terms.client_Id = id;
        SceneManager.LoadScene("Dashboard");
    }

    // Adds 250 coins and reloads the scene, so the dashboard shows the new total.
    private void ShareCallback(IShareResult result)
    {
        if (!Failed(result, "Share"))
        {
            PlayerPrefs.SetInt("Coin", PlayerPrefs.GetInt("Coin") + 250);
            SceneManager.LoadScene(SceneManager.GetActiveScene().name);
        }
    }

    // Logs why a cancelled or failed call did nothing.
    private static bool Failed(IResult result, string what)
    {
        if (result.Cancelled || !string.IsNullOrEmpty(result.Error))
        {
            Debug.Log(what + (result.Cancelled ? " cancelled" : " failed: " + result.Error));
            return true;
        }
        return false;
    }
    #endregion
}
