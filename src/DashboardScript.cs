/*
 * Runs the main dashboard screen. On start it restores the saved stats, name and avatar from
 * PlayerPrefs, probes the game server and clears leftover online flags. The button handlers pick a
 * mode (online, local, computer or friends), check the coin stake against the saved balance and
 * record the choice in the shared static Static_Terms. Online and friend play then go through
 * Matcher, which shows the matching panel, asks the Client to connect and, for online play, starts
 * a two-minute countdown that UpdateTimer polls. That countdown loads Ludo_Online as soon as
 * Static_Terms.Go turns true, and Update maps Escape to closing the topmost open panel.
 */
using System.Collections;
using System.Globalization;
using System.IO;
using System.Net.Sockets;
using System;
using Assets.Models;
using Facebook.Unity;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class DashboardScript : MonoBehaviour
{
    #region public variables.
    //Tabs
    public GameObject Local_Multiplayer_Panel, Player_Name_Canvas;
    /// <summary>
    /// Static, so the chosen seat count survives the scene load that the two_player, three_player
    /// and four_player handlers trigger.
    /// </summary>
    public static int howManyPlayers;
    public Text User_name;
    /// <summary>
    /// Name inputs for local play; Player_Local copies them as typed, so empty fields pass through
    /// as empty strings.
    /// </summary>
    public InputField Player1, Player2, Player3, Player4;
    public GameObject OPlayer1, OPlayer2, OPlayer3, OPlayer4;
    public Image Iplayer1, Iplayer2, Iplayer3, Iplayer4;
    public GameObject UserDetails_Canvas, QuitScreen;
    public RawImage User_Image;
    //Client&Login
    private Client _client;
    private Login _login;
    private GameScript_Online _online;

    //Coin_Tab
    public GameObject Coins_Tab, Coint_Text;
    public Text _coin_Value, TotalCoin;

    //Userdetails
    public GameObject login, logOut;
    public Text OnlineWin, OnlineLose, FriendWin, FriendLose, ComputerWon, ComputerLose;

    //Share_Facebook
    public GameObject Share_Facebook;
    public Text Coin_Text;

    //Comming_Soon_Image
    public GameObject Comming_Soon;

    //Online-Selector    
    public GameObject Matching;
    public Text timerText, Client_User_Name_Matching;
    public GameObject Name1_Matching, Name2_Matching, Name3_Matching;
    public Text User1_Name_Matching, User2_Name_Matching, User3_Name_Matching;

    //playWithFriend.
    public GameObject Join_Image, Join_Button, Create_Image, Create_Button, Online_Matching, PlayWithFriends;
    public Text VerificationCode;
    public InputField InputVerification;
    public GameObject Back;
    #endregion

    #region private variables.
    /// <summary>
    /// Start value only; StartCoundownTimer resets it to 120 seconds before every countdown.
    /// </summary>
    private float time = 1200f;
    /// <summary>
    /// Copy of the current culture, used by Join_Lobby to parse the typed lobby code.
    /// </summary>
    private CultureInfo culture = (CultureInfo)CultureInfo.CurrentCulture.Clone();
    /// <summary>
    /// Set and flipped only by CheckNetwork; its value decides whether the next CheckNetwork call
    /// probes the server or just clears the flag.
    /// </summary>
    private bool IsServerAccessable;
    #endregion

    #region private methods.
    // Use this for initialization.
    IEnumerator Start()
    {
        // Start runs as a coroutine so that it can wait on the avatar file load at the end. It
        // looks up the Login and Client objects in the scene and marks the Client with
        // DontDestroyOnLoad so it outlives the scene changes made from this dashboard.
        _login = FindObjectOfType(typeof(Login)) as Login;
        _client = FindObjectOfType(typeof(Client)) as Client;
        DontDestroyOnLoad(_client);

        if (_client != null)
        {
            // The server probe runs only when a Client exists, because CheckNetwork calls into it
            // once it connects.
            CheckNetwork();
        }
        // Go and IsOnline are cleared on every dashboard load. Otherwise a leftover Go would make
        // UpdateTimer jump straight to Ludo_Online on the next matchmaking, and a leftover IsOnline
        // would answer the reconnect's WhoAreYou with Iam and queue the player unasked.
        Static_Terms.Go = false;
        Static_Terms.IsOnline = false;
        // Each counter is read as an int from PlayerPrefs, and a missing key shows as 0.
        TotalCoin.text = Convert.ToString(PlayerPrefs.GetInt("Coin"));
        OnlineWin.text = Convert.ToString(PlayerPrefs.GetInt("OnlineWin"));
        OnlineLose.text = Convert.ToString(PlayerPrefs.GetInt("OnlineLose"));
        FriendWin.text = Convert.ToString(PlayerPrefs.GetInt("FriendWin"));
        FriendLose.text = Convert.ToString(PlayerPrefs.GetInt("FriendLose"));
        ComputerWon.text = Convert.ToString(PlayerPrefs.GetInt("ComputerWin"));
        ComputerLose.text = Convert.ToString(PlayerPrefs.GetInt("ComputerLose"));
        // Only the exact strings "True" and "False" switch the login and logout buttons, so any
        // other stored value leaves both as the scene set them.
        if (PlayerPrefs.GetString("IsGuest") == "True")
        {
            login.SetActive(true);
            logOut.SetActive(false);
        }
        else if (PlayerPrefs.GetString("IsGuest") == "False")
        {
            login.SetActive(false);
            logOut.SetActive(true);
        }
        if (PlayerPrefs.GetString("Img_Url") != null)
        {
        }
        SoundManagerScript.dashboardAudioSource.Play();
        Local_Multiplayer_Panel.SetActive(false);
        Player_Name_Canvas.SetActive(false);
        if (!string.IsNullOrEmpty(PlayerPrefs.GetString("User_Name")))
        {
            User_name.text = PlayerPrefs.GetString("User_Name");
            Static_Terms.User_Name = PlayerPrefs.GetString("User_Name");
            Static_Terms.client_Id = PlayerPrefs.GetString("client_Id");
        }
        else
        {
            // Without a saved user name the player is sent back to the splash scene. That load
            // finishes on a later frame, so the rest of Start, including the avatar load, still
            // runs first.
            SceneManager.LoadScene("Splash Screen");
            PlayerPrefs.SetInt("IsOpen", 0);
        }
        if (File.Exists(Application.persistentDataPath + "/myfile.png"))
        {
            // Loads the cached avatar picture from the app's persistent data folder through a file
            // URL, and the yield waits until the read is done.
            WWW www = new WWW("file:///" + Application.persistentDataPath + "/" + "myfile.png");
            yield return www;
            if (www.bytes != null)
            {
                User_Image.texture = www.textureNonReadable;
            }
        }
    }

    // Update  user interface and checks different condition.
    void Update()
    {
        // Escape closes at most one panel per press, checked in this fixed order. Only when none
        // of these panels is open does it show the quit screen.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (Local_Multiplayer_Panel.activeSelf)
            {
                Local_Multiplayer_Panel.SetActive(false);
            }
            else if (UserDetails_Canvas.activeSelf)
            {
                UserDetails_Canvas.SetActive(false);
            }
            else if (Player_Name_Canvas.activeSelf)
            {
                Player_Name_Canvas.SetActive(false);
            }
            else if (Share_Facebook.activeSelf)
            {
                Share_Facebook.SetActive(false);
            }
            else if (Comming_Soon.activeSelf)
            {
                Comming_Soon.SetActive(false);
            }
            else if (Back.activeSelf)
            {
                Back.SetActive(false);
            }
            else if (Matching.activeSelf)
            {
                Matching.SetActive(false);
            }
            else if (!Local_Multiplayer_Panel.activeSelf && !UserDetails_Canvas.activeSelf && !Player_Name_Canvas.activeSelf)
            {
                QuitScreen.SetActive(true);
            }
        }
        if (Static_Terms.IsUserActive)
        {
            // The flag is cleared on every frame it is seen set.
            Static_Terms.IsUserActive = false;
        }
    }
    #endregion

    #region public methods.

    // It is method for select online matching.
    public void Online_Multiplayer()
    {
        // The stake shown in _coin_Value must be covered by the saved balance, for example 250
        // needs at least 250 coins. Otherwise the share panel opens instead of the mode panel.
        if (PlayerPrefs.GetInt("Coin") >= Convert.ToInt32(_coin_Value.text))
        {
            SoundManagerScript.buttonAudioSource.Play();
            Coins_Tab.SetActive(true);
            Coint_Text.SetActive(true);
            Local_Multiplayer_Panel.SetActive(true);
            // Stores the stake and the mode flags; Local, Computer and Friends are cleared so that
            // the online branch is the one the seat-count handlers reach.
            Static_Terms.Coin_Count = _coin_Value.text;
            Static_Terms.IsOnline = true;
            Static_Terms.IsLocal = false;
            Static_Terms.IsComputer = false;
            Static_Terms.IsPlayWithFriends = false;

        }
        else
        {
            Share_Facebook.SetActive(true);
        }

    }

    // It is method for select local matching.
    public void Local_Multiplayer()
    {
        SoundManagerScript.buttonAudioSource.Play();
        // Local play has no stake, so the coin tab is hidden and no balance is checked.
        Coins_Tab.SetActive(false);
        Coint_Text.SetActive(false);
        Local_Multiplayer_Panel.SetActive(true);
        // two_player, three_player and four_player test IsComputer, then IsLocal, then IsOnline,
        // so setting IsLocal here is enough to select the local branch.
        Static_Terms.IsLocal = true;
        Static_Terms.IsComputer = false;
        Static_Terms.IsPlayWithFriends = false;
    }

    // It is method for select play with computer.
    public void Computer_Multiplayer()
    {
        // Same stake check as online play, followed by the computer mode flags.
        if (PlayerPrefs.GetInt("Coin") >= Convert.ToInt32(_coin_Value.text))
        {
            Static_Terms.IsComputer = true;
            Static_Terms.IsLocal = false;
            Static_Terms.Coin_Count = _coin_Value.text;
            Static_Terms.IsPlayWithFriends = false;
            SoundManagerScript.buttonAudioSource.Play();
            Coins_Tab.SetActive(true);
            Coint_Text.SetActive(true);
            Local_Multiplayer_Panel.SetActive(true);
        }
        else
        {
            Share_Facebook.SetActive(true);
        }
    }

    // It is method for select play with friends.
    public void Friends_Multiplayer()
    {
        if (PlayerPrefs.GetInt("Coin") >= Convert.ToInt32(_coin_Value.text))
        {
            SoundManagerScript.buttonAudioSource.Play();
            Matching.SetActive(true);
            PlayWithFriends.SetActive(true);
            // Friend games are always two players. Matcher then takes its friends branch because
            // IsPlayWithFriends is set just below.
            howManyPlayers = 2;
            Static_Terms.Player_Count = howManyPlayers;
            Static_Terms.IsPlayWithFriends = true;
            Static_Terms.IsLobbyFriend = true;
            Static_Terms.IsOnline = true;
            Static_Terms.IsLocal = false;
            Static_Terms.IsComputer = false;
            Matcher();
        }
        else
        {
            Share_Facebook.SetActive(true);
        }
    }

    // Method for login.
    public void FB_Login()
    {
        if (_login != null)
        {
            // Sign-in is handed to the Login object; nothing happens if none was found in Start.
            _login.Login_Click();
        }
    }

    // Methods for two player if their will be input of 2 player.
    public void two_player()
    {
        if (Static_Terms.IsComputer)
        {
            SoundManagerScript.buttonAudioSource.Play();
            // The scene load completes on a later frame, so the player count set right after the
            // call is already in place when the Ludo scene starts.
            SceneManager.LoadScene("Ludo");
            howManyPlayers = 2;
        }
        else if (Static_Terms.IsLocal)
        {
            SoundManagerScript.buttonAudioSource.Play();
            howManyPlayers = 2;
            // Local two-player hides the name input and icon for seats three and four before
            // showing the name entry canvas.
            OPlayer3.SetActive(false);
            OPlayer4.SetActive(false);
            Iplayer3.enabled = false;
            Iplayer4.enabled = false;
            Player_Name_Canvas.SetActive(true);
        }
        else if (Static_Terms.IsOnline)
        {
            SoundManagerScript.buttonAudioSource.Play();
            howManyPlayers = 2;
            OPlayer3.SetActive(false);
            OPlayer4.SetActive(false);
            Iplayer3.enabled = false;
            Iplayer4.enabled = false;
            // Online games place the local player on RED and store the seat count before Matcher
            // lays out the waiting slots.
            Static_Terms.LocalPlayer = "RED";
            Static_Terms.Player_Count = 2;
            Local_Multiplayer_Panel.SetActive(false);
            Matching.SetActive(true);
            Online_Matching.SetActive(true);
            Matcher();
        }
    }

    // Methods for three player if their will be input of 3 player.
    public void three_player()
    {
        if (Static_Terms.IsComputer)
        {
            SoundManagerScript.buttonAudioSource.Play();
            // Computer mode goes straight to the game scene with three seats.
            SceneManager.LoadScene("Ludo");
            howManyPlayers = 3;
        }
        else if (Static_Terms.IsLocal)
        {
            SoundManagerScript.buttonAudioSource.Play();
            howManyPlayers = 3;
            // Only the fourth seat's input and icon are hidden for three players.
            OPlayer4.SetActive(false);
            Iplayer4.enabled = false;
            Player_Name_Canvas.SetActive(true);
        }
        else if (Static_Terms.IsOnline)
        {
            SoundManagerScript.buttonAudioSource.Play();
            howManyPlayers = 3;
            OPlayer4.SetActive(false);
            Iplayer4.enabled = false;
            Static_Terms.LocalPlayer = "RED";
            Static_Terms.Player_Count = 3;
            Local_Multiplayer_Panel.SetActive(false);
            Matching.SetActive(true);
            Online_Matching.SetActive(true);
            Matcher();
        }
    }

    // Methods for four player if their will be input of 4 player.
    public void four_player()
    {
        if (Static_Terms.IsComputer)
        {
            SoundManagerScript.buttonAudioSource.Play();
            SceneManager.LoadScene("Ludo");
            howManyPlayers = 4;
        }
        else if (Static_Terms.IsLocal)
        {
            SoundManagerScript.buttonAudioSource.Play();
            howManyPlayers = 4;
            // All four name inputs stay visible.
            Player_Name_Canvas.SetActive(true);
        }
        else if (Static_Terms.IsOnline)
        {
            SoundManagerScript.buttonAudioSource.Play();
            howManyPlayers = 4;
            // Online four-player match with the local player on RED; Matcher then shows all three
            // opponent slots.
            Static_Terms.LocalPlayer = "RED";
            Static_Terms.Player_Count = 4;
            Local_Multiplayer_Panel.SetActive(false);
            Matching.SetActive(true);
            Online_Matching.SetActive(true);
            Matcher();
        }
    }

    //For connecting to Facebook to share this game.
    public void Share_facebook_Coin()
    {
        if (_login != null)
        {
            // Facebook sharing is handed to the Login object when one exists.
            _login.Share();
        }
    }

    //For local player names.
    public void Player_Local()
    {
        // Copies the typed names into the static Local_player_Name holder so they are still there
        // after the Ludo scene loads.
        Local_player_Name.Player1 = Player1.text;
        Local_player_Name.Player2 = Player2.text;
        Local_player_Name.Player3 = Player3.text;
        Local_player_Name.Player4 = Player4.text;
        SceneManager.LoadScene("Ludo");
    }

    //For back to Dashboard.
    public void backToDashboard()
    {
        SoundManagerScript.buttonAudioSource.Play();
        // Closes only the mode panel; the mode flags stay as they were set.
        Local_Multiplayer_Panel.SetActive(false);
    }

    //For back to Dashboard.
    public void backToDashboard1()
    {
        SoundManagerScript.buttonAudioSource.Play();
        UserDetails_Canvas.SetActive(false);
    }

    // Method for back to dashboard sharing page.
    public void backToDashboard2()
    {
        SoundManagerScript.buttonAudioSource.Play();
        // Closes both the share panel and the mode panel behind it.
        Share_Facebook.SetActive(false);
        Local_Multiplayer_Panel.SetActive(false);
    }

    // Method for back to player selector page.
    public void backToPlayer_Selector()
    {
        SoundManagerScript.buttonAudioSource.Play();
        Player_Name_Canvas.SetActive(false);
    }

    // Show UI if click on user image.
    public void OnUserImageClick()
    {
        UserDetails_Canvas.SetActive(true);
    }

    // Show Quit screen. 
    public void QuitScreenSelect()
    {
        QuitScreen.SetActive(true);
    }

    // If quit.
    public void QuitYes()
    {
        // Closes the application.
        Application.Quit();
    }

    //If No.
    public void QuitNo()
    {
        QuitScreen.SetActive(false);
    }

    // For * Plus Coins.
    public void coin_Plus()
    {
        // Raises the stake one step along 250, 500, 1000, 1500, 2000. A step is allowed only when
        // the current stake plus the step fits the balance: at 500 with 1000 coins, 500 + 500 =
        // 1000 gives 1000, but at 1000 with 1200 coins, 1000 + 500 = 1500 fails. A failed step
        // opens the share panel and resets the stake to 250, and a stake of 2000 is left as is.
        switch (_coin_Value.text)
        {
            case "250":
                if (Convert.ToInt32(_coin_Value.text) + (250) <= (PlayerPrefs.GetInt("Coin")))
                {
                    _coin_Value.text = "500";
                }
                else
                {
                    Share_Facebook.SetActive(true);
                    _coin_Value.text = "250";
                }
                break;
            case "500":
                if (Convert.ToInt32(_coin_Value.text) + (500) <= (PlayerPrefs.GetInt("Coin")))
                {
                    _coin_Value.text = "1000";
                }
                else
                {
                    Share_Facebook.SetActive(true);
                    _coin_Value.text = "250";
                }
                break;
            case "1000":
                if (Convert.ToInt32(_coin_Value.text) + (500) <= (PlayerPrefs.GetInt("Coin")))
                {
                    _coin_Value.text = "1500";
                }
                else
                {
                    Share_Facebook.SetActive(true);
                    _coin_Value.text = "250";
                }
                break;
            case "1500":
                if (Convert.ToInt32(_coin_Value.text) + (500) <= (PlayerPrefs.GetInt("Coin")))
                {
                    _coin_Value.text = "2000";
                }
                else
                {
                    Share_Facebook.SetActive(true);
                    _coin_Value.text = "250";
                }
                break;
        }
    }

    // For * Minus Coins.
    public void coin_Minus()
    {
        // Lowers the stake one step with no balance check, and 250 stays at 250.
        switch (_coin_Value.text)
        {
            case "2000":
                _coin_Value.text = "1500";
                break;
            case "1500":
                _coin_Value.text = "1000";
                break;
            case "1000":
                _coin_Value.text = "500";
                break;
            case "500":
                _coin_Value.text = "250";
                break;
        }
    }

    IEnumerator wait()
    {
        yield return new WaitForSeconds(3);
    }

    // For share the application link.
    public void Native_Share()
    {
        // Opens the platform share sheet with the store page link as its text.
        NativeShare share = new NativeShare();
        if (share == null)
        {
            Debug.Log("shared failed(?)");
            return;
        }

        share.SetText("https://play.google.com/store/apps/details?id=com.example.LudoChamp");
        share.Share();
    }

    // For Rate us open in playstore Rate and Review.
    public void Rate_Us()
    {
        // Opens the game's store page through the market URL scheme.
        Application.OpenURL("market://details?id=com.example.LudoChamp");
    }

    // For get coins share option is coming.
    public void Get_Coin()
    {
        // Fills in the share panel message before showing it.
        Coin_Text.text = "To get More Coin share this App on Facebook";
        Share_Facebook.SetActive(true);
    }

    // For Like and follow the Facebook page.
    public void Like()
    {
        Application.OpenURL("https://www.facebook.com/exampleludostudio/");
    }

    // For back option.
    public void Comming_Back()
    {
        Comming_Soon.SetActive(false);
    }

    // For showing coming soon.
    public void Comming()
    {
        Comming_Soon.SetActive(true);
    }

    //For check app is installed.
    private bool checkPackageAppIsPresent(string package)
    {
        // Calls Android through JNI: it gets the current activity, asks its package manager for
        // the installed packages and walks the list. It returns true at the first package name
        // that compares equal to the argument and false when none does, and it only works on
        // Android.
        AndroidJavaClass up = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject ca = up.GetStatic<AndroidJavaObject>("currentActivity");

        AndroidJavaObject packageManager = ca.Call<AndroidJavaObject>("getPackageManager");
        AndroidJavaObject apps = packageManager.Call<AndroidJavaObject>("getInstalledPackages", 0);

        int appCount = apps.Call<int>("size");
        for (int i = 0; i < appCount; i++)
        {
            AndroidJavaObject app = apps.Call<AndroidJavaObject>("get", i);
            string packageNew = app.Get<string>("packageName");

            if (packageNew.CompareTo(package) == 0)
            {
                return true;
            }
        }
        return false;
    }

    // Method for checking network.
    public bool CheckNetwork()
    {
        // The socket is disposed when the block ends, so this connection is only a reachability
        // probe and the Client then opens its own connection.
        using (var socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp))
        {
            try
            {
                // The flag toggles: when it is false the server is probed, and when it is already
                // true it is cleared without probing, so a second call after a success returns
                // false.
                if (!IsServerAccessable)
                {
                    // A server that does not answer in 2 seconds counts as a socket error.
                    IAsyncResult connecting = socket.BeginConnect(Static_Terms.Server_Ip, 9873, null, null);
                    if (!connecting.AsyncWaitHandle.WaitOne(2000))
                        throw new SocketException((int)SocketError.TimedOut);
                    socket.EndConnect(connecting);
                    // The Client connects only after the probe has reached the server.
                    _client.ConnectToServerButton();
                    IsServerAccessable = true;
                }
                else
                {
                    IsServerAccessable = false;
                }
            }
            catch (SocketException ex)
            {
                // Only a refused connection is handled explicitly. A timeout is also caught, and
                // the flag stays false in that path anyway, while exceptions other than
                // SocketException leave the method.
                if (ex.SocketErrorCode == SocketError.ConnectionRefused)
                {
                    IsServerAccessable = false;
                }
            }
        }

        return IsServerAccessable;
    }

    // Method for matcher process.
    public void Matcher()
    {
        // The matching layout is used only for online play against strangers. Friend play is
        // handled in the second block.
        if (Static_Terms.IsOnline && !Static_Terms.IsPlayWithFriends)
        {
            // Chooses the waiting slots by seat count: 2 shows only Name1, 3 shows Name2 and
            // Name3, and 4 shows all three. Any other count leaves the slots as they are.
            if (Static_Terms.Player_Count == 2)
            {


                Name1_Matching.SetActive(true);
                Name2_Matching.SetActive(false);
                Name3_Matching.SetActive(false);
            }
            if (Static_Terms.Player_Count == 3)
            {

                Name1_Matching.SetActive(false);
                Name2_Matching.SetActive(true);
                Name3_Matching.SetActive(true);
            }
            if (Static_Terms.Player_Count == 4)
            {

                Name1_Matching.SetActive(true);
                Name2_Matching.SetActive(true);
                Name3_Matching.SetActive(true);
            }
            Online_Matching.SetActive(true);
            Client_User_Name_Matching.text = Static_Terms.User_Name;
            // The countdown starts before the Client is asked to connect, so the timer is already
            // running while the connection is made.
            StartCoundownTimer();
            Static_Terms.MatchingIsActive = true;
            _client.ConnectToServerButton();
        }

        if (Static_Terms.IsPlayWithFriends)
        {
            //VerificationCode
            var bytes = new byte[4];
            // Draws four random bytes from the cryptographic generator to seed the lobby code.
            using (var rng = new System.Security.Cryptography.RNGCryptoServiceProvider())
            {
                rng.GetBytes(bytes);
            }
            // The random uint is taken modulo 999899999 and 100000 is added, which gives a code
            // from 100000 to 999999998. A draw of 5 gives 100005, and the result always fits an
            // int.
            VerificationCode.text = Convert.ToString(100000 + (int)(BitConverter.ToUInt32(bytes, 0) % (999999999u - 100000u)));
            PlayWithFriends.SetActive(true);
            _client.ConnectToServerButton();
        }
    }

    // Yes button of back option.
    public void Yes()
    {
        SoundManagerScript.buttonAudioSource.Play();
        // Reloading the dashboard runs Start again, which clears Go and IsOnline.
        SceneManager.LoadScene("Dashboard");
    }

    // No button of back option.
    public void No()
    {
        Back.SetActive(false);
    }

    // Time count for matching.
    void StartCoundownTimer()
    {
        // Restarts the countdown at 120 seconds with the text shown as 00:00 until the first tick.
        if (timerText.text != null)
        {
            time = 120;
            timerText.text = "00:00";
            // UpdateTimer repeats about 60 times a second, with no initial delay. An earlier
            // countdown is cancelled first, so only one runs.
            CancelInvoke();
            InvokeRepeating("UpdateTimer", 0f, 0.01667f);
        }
    }

    // For update TimerText.
    void UpdateTimer()
    {
        if (!Static_Terms.Go)
        {
            Static_Terms.Go = false;
            if (timerText.text != null)
            {
                // Time.deltaTime is the time of the last frame, not the 0.01667 second repeat
                // interval, so the countdown follows frame time. For example 75.4 seconds left
                // shows as 01:15.
                time -= Time.deltaTime;
                var minutes = Mathf.Floor(time / 60).ToString("00");
                var seconds = Mathf.Floor(time % 60).ToString("00");
                //Display the minutes and seconds in the text in the format
                if (minutes == "00" && seconds == "00")
                {
                    SoundManagerScript.buttonAudioSource.Play();
                    Matching.SetActive(false);
                    CancelInvoke();
                }
                else
                {
                    timerText.text = minutes + ":" + seconds;
                }
            }
        }

        // Go is set outside this method, and as soon as it is true the countdown stops and the
        // online game scene loads.
        if (Static_Terms.Go)
        {

            CancelInvoke();
            SceneManager.LoadScene("Ludo_Online");
        }
    }

    // For back button click.
    public void Back_Button()
    {
        SoundManagerScript.buttonAudioSource.Play();
        Matching.SetActive(false);
        Online_Matching.SetActive(false);
        PlayWithFriends.SetActive(false);
        // Leaving the matching or friend panels also closes the Client's socket.
        _client.CloseSocket();
    }

    // For creating lobby.
    public void Create_Lobby()
    {
        // Looks up the Client again before sending this player's generated code to create the
        // lobby.
        _client = FindObjectOfType(typeof(Client)) as Client;
        _client.SendMove_PlayWithFriends(VerificationCode.text);
    }

    // For chack lobby is available for joining or not.
    public void Join_Lobby()
    {
        int Verify = 0;
        var isConverted = false;
        try
        {
            // Parsing with the copied culture accepts surrounding spaces and a sign. Text that is
            // not a number fails, and nothing is sent.
            Verify = int.Parse(InputVerification.text, culture);
            isConverted = true;
        }
        catch (Exception)
        {
            //After catching exceptino contnue the execution of the program.
        }
        if (isConverted)
        {
            // The parsed number is sent, not the raw text, so " 00123456 " is sent as "123456".
            _client.SendMove_PlayWithFriends(Convert.ToString(Verify));
        }
    }

    // For create lobby button.
    public void Create_Lobby_Button()
    {
        // Swaps the create and join buttons for the create view.
        Create_Image.SetActive(true);
        Join_Button.SetActive(false);
        Create_Button.SetActive(false);
    }

    // For join lobby button.
    public void Join_Lobby_Button()
    {
        // Swaps the create and join buttons for the code entry view.
        Join_Image.SetActive(true);
        Join_Button.SetActive(false);
        Create_Button.SetActive(false);
    }
    #endregion
}
