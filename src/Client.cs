/*
 * Keeps one TCP connection to the game server open across scene loads and turns its
 * newline-terminated, pipe-separated text messages into game state. ConnectToServerButton copies
 * the user's id and name from Static_Terms and opens the socket, and Game answers the server's
 * WhoAreYou prompt with an Iam line. Update collects incoming bytes and passes one complete line
 * per frame to OnIncomingData, which dispatches on the first field. Team fills Static_Terms and
 * loads the online board, Disconnect can end a two-player game, and UnitMoved replays another
 * client's move through MoveTo. Outgoing moves go through SendMove, and CloseSocket runs when the
 * app quits or this object is disabled.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Net.Sockets;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Linq;
using System.Globalization;
using System.Text;
using Assets.Models;

public class Client : MonoBehaviour
{
    /// <summary>
    /// The client always dials this port; the host comes from Static_Terms.Server_Ip in
    /// ConnectToServerButton.
    /// </summary>
    private int portToConnect = 9873;

    /// <summary>
    /// Set by ConnectToServerButton and sent by Game as the name field of the Iam line.
    /// </summary>
    string clientName;
    /// <summary>
    /// Copied from Static_Terms by ConnectToServerButton, sent in the Iam line, and matched against
    /// Team entries to find LocalPlayer.
    /// </summary>
    private string client_Id;
    /// <summary>
    /// True only between a successful ConnectToServer and CloseSocket; while it is false, Send,
    /// Update and CloseSocket do nothing.
    /// </summary>
    private bool socketReady;
    private String AssociationId = String.Empty;
    private TcpClient socket;
    private NetworkStream stream;
    private StreamWriter writer;
    private StreamReader reader;
    /// <summary>
    /// Bytes read from the stream that do not yet form a complete line; kept across frames and
    /// cleared on each new connection.
    /// </summary>
    private readonly List<byte> received = new List<byte>();

    DashboardScript _matcher;
    GameScript_Online _Online;

    /// <summary>
    /// Reflects the outcome of the latest ConnectToServerButton call.
    /// </summary>
    public bool IsConnect = false;

    /// <summary>
    /// Rebuilt on every Team message, then published as Static_Terms.Player_List.
    /// </summary>
    List<Player_List> list;

    private void Start()
    {
        // Keeps this object, and with it the open socket, alive when Team loads the Ludo_Online
        // scene.
        DontDestroyOnLoad(gameObject);
        culture.NumberFormat.NumberDecimalSeparator = ".";
    }

    #region Create a Socket Connection

    /// <summary>
    /// Returns false at once when already connected, so a reconnect needs CloseSocket first. On any
    /// failure the error is logged and false is returned instead of thrown.
    /// </summary>
    public bool ConnectToServer(string host, int port)
    {
        if (socketReady)
            return false;

        try
        {
            // Connects synchronously, so the frame waits until the connection succeeds or fails,
            // or for 2 seconds at most when the server does not answer.
            socket = new TcpClient();
            IAsyncResult connecting = socket.BeginConnect(host, port, null, null);
            if (!connecting.AsyncWaitHandle.WaitOne(2000))
            {
                socket.Close();
                // Caught below and logged, so socketReady stays false and the method returns
                // false.
                throw new SocketException((int)SocketError.TimedOut);
            }
            socket.EndConnect(connecting);
            stream = socket.GetStream();
            writer = new StreamWriter(stream);
            reader = new StreamReader(stream);
            // Drops any partial line left over from an earlier connection.
            received.Clear();

            socketReady = true;

        }
        catch (Exception e)
        {
            Debug.Log("Socket error " + e.Message);
        }

        return socketReady;
    }

    #endregion

    #region Transmitted Incoming Messages

    // Update is called once per frame
    private void Update()
    {
        if (socketReady)
        {
            // Only the bytes already waiting are read, so an idle socket or a partial line does
            // not stall the frame. At most one whole line is handled per frame; the rest waits
            // in received for the next frames.
            while (stream.DataAvailable)
            {
                byte[] bytes = new byte[1024];
                // Read returns how many bytes arrived, and Take keeps only those, so a 37-byte
                // read appends 37 bytes, not 1024.
                received.AddRange(bytes.Take(stream.Read(bytes, 0, bytes.Length)));
            }

            int end = received.IndexOf((byte)'\n');
            if (end >= 0)
            {
                // Bytes up to the first newline are decoded as UTF-8 and a trailing carriage
                // return is trimmed, so "WhoAreYou\r\n" becomes "WhoAreYou".
                string data = Encoding.UTF8.GetString(received.GetRange(0, end).ToArray()).TrimEnd('\r');
                // Removes the line together with its newline, so the next frame starts at the
                // following message.
                received.RemoveRange(0, end + 1);
                OnIncomingData(data);
            }
        }
    }

    /// <summary>
    /// Drops the message without notice when not connected. Flush pushes each line out at once
    /// rather than leaving it in the writer's buffer.
    /// </summary>
    public void Send(string data)
    {
        if (!socketReady)
        {
            return;
        }

        writer.WriteLine(data);
        writer.Flush();
    }

    /// <summary>
    /// Sends nothing unless Static_Terms.IsOnline is true. In friends mode a trailing field 1 is
    /// added, giving "Iam|&lt;name&gt;|&lt;id&gt;|2|&lt;coins&gt;|1" instead of
    /// "Iam|&lt;name&gt;|&lt;id&gt;|2|&lt;coins&gt;".
    /// </summary>
    public void Game()
    {
        if (Static_Terms.IsOnline && !Static_Terms.IsPlayWithFriends)
            Send("Iam|" + clientName + "|" + client_Id + "|" + Static_Terms.Player_Count + "|" + Static_Terms.Coin_Count + "");

        if (Static_Terms.IsOnline && Static_Terms.IsPlayWithFriends)
            Send("Iam|" + clientName + "|" + client_Id + "|" + Static_Terms.Player_Count + "|" + Static_Terms.Coin_Count + "|" + 1 + "");
    }

    void OnIncomingData(string data)
    {
        // Fields are split on '|' with no length check, so a message shorter than its case expects
        // throws IndexOutOfRangeException.
        string[] servedata = data.Split('|');

        Debug.Log("Received from server: " + data);

        switch (servedata[0])
        {
            // The server's identification prompt, answered with the Iam line built by Game.
            case "WhoAreYou":
                {
                    Game();
                }
                break;
            // Team messages look like "Team|entry|...|associationId", each entry "id=colour=name".
            // For two players, "Team|7=RED=A|9=BLUE=B|55" has four fields, so the loop runs for i
            // = 1 and 2 and field 3 is the association id.
            case "Team":
                {
                    _matcher = FindObjectOfType(typeof(DashboardScript)) as DashboardScript;

                    list = new List<Player_List>();

                    // A Player_Count other than 2, 3 or 4 leaves the list empty, but the scene
                    // below still loads.
                    switch (Static_Terms.Player_Count)
                    {
                        case 2:
                            {
                                // Count() - 2 skips the leading command and the trailing
                                // association id, so every field between them is parsed as a
                                // player entry.
                                for (int i = 1; i <= servedata.Count() - 2; i++)
                                {
                                    Player_List playerList = new Player_List();
                                    playerList.Player_Id = servedata[i].Split('=')[0];
                                    playerList.Player_Name = servedata[i].Split('=')[2];
                                    list.Add(playerList);

                                    if (client_Id == servedata[i].Split('=')[0])
                                    {
                                        Static_Terms.LocalPlayer = servedata[i].Split('=')[1];
                                    }
                                }

                                // The association id is read at the fixed index Player_Count + 1.
                                // That is the last field only when the server sends exactly
                                // Player_Count entries.
                                Static_Terms.AssociationId = servedata[3];
                                Static_Terms.Go = true;
                            }
                            break;
                        case 3:
                            {
                                for (int i = 1; i <= servedata.Count() - 2; i++)
                                {
                                    Player_List playerList = new Player_List();
                                    playerList.Player_Id = servedata[i].Split('=')[0];
                                    playerList.Player_Name = servedata[i].Split('=')[2];
                                    list.Add(playerList);

                                    if (client_Id == servedata[i].Split('=')[0])
                                    {
                                        Static_Terms.LocalPlayer = servedata[i].Split('=')[1];
                                    }
                                }

                                Static_Terms.AssociationId = servedata[4];
                                // Entry 1 is not shown on the matching screen. A scene without a
                                // DashboardScript leaves _matcher null, and this throws.
                                _matcher.User1_Name_Matching.text = servedata[2].Split('=')[2];
                                _matcher.User2_Name_Matching.text = servedata[3].Split('=')[2];
                                Static_Terms.Go = true;
                            }
                            break;
                        case 4:
                            {
                                for (int i = 1; i <= servedata.Count() - 2; i++)
                                {
                                    Player_List playerList = new Player_List();
                                    playerList.Player_Id = servedata[i].Split('=')[0];
                                    playerList.Player_Name = servedata[i].Split('=')[2];
                                    list.Add(playerList);

                                    if (client_Id == servedata[i].Split('=')[0])
                                    {
                                        Static_Terms.LocalPlayer = servedata[i].Split('=')[1];
                                    }
                                }

                                Static_Terms.AssociationId = servedata[5];
                                // Entries 2 to 4 fill the three name labels; entry 1 again is not
                                // shown.
                                _matcher.User1_Name_Matching.text = servedata[2].Split('=')[2];
                                _matcher.User2_Name_Matching.text = servedata[3].Split('=')[2];
                                _matcher.User3_Name_Matching.text = servedata[4].Split('=')[2];
                                Static_Terms.Go = true;
                            }
                            break;
                    }

                    Static_Terms.Player_List = list;

                    // Loaded only after Static_Terms is filled, so the new scene can read the
                    // players and the association id.
                    SceneManager.LoadScene("Ludo_Online");

                }break;

            case "Disconnect":
                {
                    string win = string.Empty;
                    string first_runner_up = string.Empty;
                    string second_runner_up = string.Empty;
                    string third_runner_up = string.Empty;

                    // Acts only on the two-field form and only when Player_Count is 2. Save(false)
                    // and GameCompletedRoutine run once for each Player_List entry with this
                    // client's id.
                    if (servedata.Count() == 2)
                    {
                        // FindObjectOfType returns null when the scene has no GameScript_Online,
                        // and the calls below then throw.
                        _Online = FindObjectOfType(typeof(GameScript_Online)) as GameScript_Online;

                        win = servedata[1];

                        switch (Static_Terms.Player_Count)
                        {
                            case 2:
                                {
                                    for (int i = 0; i < Static_Terms.Player_List.Count; i++)
                                    {
                                        if (Static_Terms.Player_List[i].Player_Id == Static_Terms.client_Id)
                                        {
                                            _Online.Save(false);
                                            _Online.GameCompletedRoutine();
                                        }
                                    }
                                }
                                break;
                        }
                    }

                    if (servedata.Count() == 3)
                    {
                        win = servedata[1];
                        first_runner_up = servedata[2];
                    }

                    if (servedata.Count() == 4)
                    {
                        win = servedata[1];
                        first_runner_up = servedata[2];
                        second_runner_up = servedata[3];
                    }
                }
                break;
            // Accepted, with no action taken.
            case "Authenticated":
                {

                }break;
            case "UnitMoved":
                {
                    string CurrentPlayer = servedata[1];
                    string NextPlayer = servedata[2];
                    // int.Parse throws FormatException on a non-numeric field. The line has
                    // already been removed from received, so the next message is still handled on
                    // a later frame.
                    int DiceNumber = int.Parse(servedata[3], culture);
                    int PinPoint = int.Parse(servedata[4], culture);
                    string Server_Client_Id = servedata[5];
                    string Server_AssociationId = servedata[6];

                    // The CurrentPlayer field is this player's own colour on its echoes. MoveTo
                    // separately ignores moves carrying this client's id.
                    if (servedata[1] == Static_Terms.LocalPlayer)
                    {
                        //  our player messages will arrive back, so just ignore them
                        return;
                    }

                    MoveTo(CurrentPlayer, NextPlayer, DiceNumber, PinPoint, Server_Client_Id, Server_AssociationId);
                }
                break;
            default:
                {
                    Debug.Log("Unrecognizable command received");
                }
                break;
        }
    }

    /// <summary>
    /// A writable copy of the current culture, so Start can change its decimal separator without
    /// touching the thread's own culture.
    /// </summary>
    CultureInfo culture = (CultureInfo)CultureInfo.CurrentCulture.Clone();

    #endregion

    #region Terminate Socket Connection

    public void OnApplicationQuit()
    {
        CloseSocket();
    }

    /// <summary>
    /// Quitting and disabling both close the socket; the second call finds socketReady false and
    /// returns.
    /// </summary>
    private void OnDisable()
    {
        CloseSocket();
    }

    /// <summary>
    /// Closes the writer, reader and socket, then clears socketReady so ConnectToServer will accept
    /// a new connection.
    /// </summary>
    public void CloseSocket()
    {
        if (!socketReady)
        {
            return;
        }

        writer.Close();
        reader.Close();
        socket.Close();
        socketReady = false;
    }

    #endregion

    /// <summary>
    /// Id and name are copied first so the Iam reply to WhoAreYou uses current values. Any open
    /// socket is closed first so ConnectToServer's already-connected guard does not refuse.
    /// </summary>
    public void ConnectToServerButton()
    {
        client_Id = Static_Terms.client_Id;
        clientName = Static_Terms.User_Name;

        CloseSocket();

        try
        {
            if (ConnectToServer(Static_Terms.Server_Ip, portToConnect))
            {
                IsConnect = true;
            }
            else
            {
                IsConnect = false;
            }
        }
        catch (Exception e)
        {
            Debug.Log(e.Message);
        }
    }

    /// <summary>
    /// Builds "Moving|current|next|dice|pin|clientId|associationId", the same field order that
    /// UnitMoved messages are read back in.
    /// </summary>
    public void SendMove(string CurrentPlayer, string NextPlayer, int DiceNumber, int PinPoint)
    {
        Send("Moving|" + CurrentPlayer + "|" + NextPlayer + "|" + DiceNumber + "|" + PinPoint + "|" + Static_Terms.client_Id + "|" + Static_Terms.AssociationId);
    }

    /// <summary>
    /// Sends the join code together with this client's id.
    /// </summary>
    public void SendMove_PlayWithFriends(string JoinCode)
    {
        Send("Friends|" + JoinCode + "|" + Static_Terms.client_Id);
    }

    public void MoveTo(string CurrentPlayer, string NextPlayer, int DiceNumber, int PinPoint, String Server_Client_Id, String Server_AssociationId)
    {
        // Looked up on every move; if the scene has no GameScript_Online, this is null and the
        // next line throws.
        _Online = FindObjectOfType(typeof(GameScript_Online)) as GameScript_Online;

        _Online.selectDiceNumAnimation = DiceNumber;

        // Only values 1 to 6 start an animation; 0 shows none.
        switch (DiceNumber)
        {
            case 1:
                {
                    _Online.dice1_Roll_Animation.SetActive(true);
                }
                break;
            case 2:
                {
                    _Online.dice2_Roll_Animation.SetActive(true);
                }
                break;
            case 3:
                {
                    _Online.dice3_Roll_Animation.SetActive(true);
                }
                break;
            case 4:
                {
                    _Online.dice4_Roll_Animation.SetActive(true);
                }
                break;
            case 5:
                {
                    _Online.dice5_Roll_Animation.SetActive(true);
                }
                break;
            case 6:
                {
                    _Online.dice6_Roll_Animation.SetActive(true);
                }
                break;
        }

        // A DiceNumber of 0 passes the turn to NextPlayer and resets the dice after 2 seconds,
        // instead of moving a piece.
        if (DiceNumber != 0)
        {
            // A move is applied only when it comes from another client in the same association.
            // CurrentPlayer picks the colour, matched exactly in upper case, and PinPoint 1 to 4
            // picks the piece; any other colour or pin is ignored.
            if (Static_Terms.client_Id != Server_Client_Id && Static_Terms.AssociationId == Server_AssociationId)
            {
                Static_Terms.IsLocalPlayer = false;

                if (CurrentPlayer == "RED")
                {
                    if (PinPoint == 1)
                    {
                        _Online.redPlayerI_UI();
                    }
                    else if (PinPoint == 2)
                    {
                        _Online.redPlayerII_UI();
                    }
                    else if (PinPoint == 3)
                    {
                        _Online.redPlayerIII_UI();
                    }
                    else if (PinPoint == 4)
                    {
                        _Online.redPlayerIV_UI();
                    }
                }
                else if (CurrentPlayer == "GREEN")
                {
                    if (PinPoint == 1)
                    {
                        _Online.greenPlayerI_UI();
                    }
                    else if (PinPoint == 2)
                    {
                        _Online.greenPlayerII_UI();
                    }
                    else if (PinPoint == 3)
                    {
                        _Online.greenPlayerIII_UI();
                    }
                    else if (PinPoint == 4)
                    {
                        _Online.greenPlayerIV_UI();
                    }
                }
                else if (CurrentPlayer == "YELLOW")
                {
                    if (PinPoint == 1)
                    {
                        _Online.yellowPlayerI_UI();
                    }
                    else if (PinPoint == 2)
                    {
                        _Online.yellowPlayerII_UI();
                    }
                    else if (PinPoint == 3)
                    {
                        _Online.yellowPlayerIII_UI();
                    }
                    else if (PinPoint == 4)
                    {
                        _Online.yellowPlayerIV_UI();
                    }
                }
                else if (CurrentPlayer == "BLUE")
                {
                    if (PinPoint == 1)
                    {
                        _Online.bluePlayerI_UI();
                    }
                    else if (PinPoint == 2)
                    {
                        _Online.bluePlayerII_UI();
                    }
                    else if (PinPoint == 3)
                    {
                        _Online.bluePlayerIII_UI();
                    }
                    else if (PinPoint == 4)
                    {
                        _Online.bluePlayerIV_UI();
                    }
                }
            }
        }
        else
        {
            StartCoroutine(wait(NextPlayer));
        }
    }

    /// <summary>
    /// Reads _Online when it resumes, so it acts on whichever GameScript_Online the latest MoveTo
    /// found.
    /// </summary>
    IEnumerator wait(string NextPlayer)
    {
        yield return new WaitForSeconds(2.0f);
        _Online.playerTurn = NextPlayer;
        _Online.InitializeDice();
    }
}
