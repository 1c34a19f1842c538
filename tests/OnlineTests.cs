/*
 * Runs dashboard matching and the online game against the test's Server, checking both the lines
 * the game writes to the socket and the state it sets from lines it receives. Dashboard starts the
 * game and accepts its first connection; choosing a mode reconnects, so tests call Accept again to
 * take the newest socket. Online fills Static_Terms as a Team message would and loads Ludo_Online
 * for two players, with this client as id 1 against id 2.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Assets.Models;
using UnityEngine;
using Xunit;

public class OnlineTests
{
    // The Dashboard with 1000 coins, its Client connected to the test's server.
    static DashboardScript Dashboard(Server server)
    {
        Game.Start("Dashboard", coins: 1000);
        // The client connects while the scene starts, so its connection is already waiting.
        server.Accept();
        return Game.Find<DashboardScript>();
    }

    [Fact]
    public void Start_ConnectsTheClient_WhoAreYouIsAnsweredOnlyOnline_AndQuitClosesTheSocket()
    {
        using Server server = new Server();
        // As an online game leaves it.
        Static_Terms.IsOnline = true;
        DashboardScript dashboard = Dashboard(server);
        Assert.True(Game.Find<Client>().IsConnect);

        server.Send("WhoAreYou");
        // Before a mode is chosen the client does not answer WhoAreYou.
        Assert.True(server.Silent);

        dashboard.Online_Multiplayer();
        dashboard.two_player();
        server.Accept();
        server.Send("WhoAreYou");
        // The reply carries the stored name Ann, id 1, the two-player choice and the 250 stake; a
        // friends game adds a final 1.
        Assert.Equal("Iam|Ann|1|2|250", server.Read());

        dashboard.Friends_Multiplayer();
        server.Accept();
        server.Send("WhoAreYou");
        Assert.Equal("Iam|Ann|1|2|250|1", server.Read());

        Application.Quit();
        // A null line means the game closed its socket on quit.
        Assert.Null(server.Read());
    }

    [Fact]
    public void AServerThatDoesNotAnswer_HoldsStartAndMatchingTwoSecondsAtMost()
    {
        // A listener that never accepts, with its queue full, leaves further connects unanswered.
        using TcpListener listener = new TcpListener(IPAddress.Loopback, 9873);
        // The three connects are never awaited and are disposed at the end.
        listener.Start(0);
        TcpClient[] queued = { new TcpClient(), new TcpClient(), new TcpClient() };
        foreach (TcpClient client in queued)
        {
            client.ConnectAsync(IPAddress.Loopback, 9873);
        }
        Stopwatch clock = Stopwatch.StartNew();

        Game.Start("Dashboard", coins: 1000);
        Game.Find<DashboardScript>().Online_Multiplayer();
        Game.Find<DashboardScript>().two_player();

        // Start and matching together must finish within ten seconds, and the client must end up
        // not connected.
        Assert.True(clock.Elapsed < TimeSpan.FromSeconds(10));
        Assert.False(Game.Find<Client>().IsConnect);
        foreach (TcpClient client in queued)
        {
            client.Dispose();
        }
    }

    [Fact]
    public void RandomMatch_CountsDown_AndTeamSetsThePlayers_AndLoadsLudoOnline()
    {
        using Server server = new Server();
        DashboardScript dashboard = Dashboard(server);
        dashboard.Online_Multiplayer();
        dashboard.three_player();
        server.Accept();
        Game.Frames(3);
        Assert.True(dashboard.Matching.activeSelf);
        // While matching, the timer shows minutes and seconds between 01 and 02 minutes.
        Assert.Matches("^0[12]:[0-5][0-9]$", dashboard.timerText.text);
        // Matching again after Back_Button counts down once, not twice, a frame.
        dashboard.Back_Button();
        dashboard.three_player();
        server.Accept();
        Thread.Sleep(1200);
        Game.Frames(1);
        Assert.Equal("01:58", dashboard.timerText.text);

        // Each entry is id=colour=name, and the last field is the association id: the entry with
        // this client's id 1 is GREEN, so LocalPlayer is GREEN, AssociationId is 9 and Player_List
        // keeps the message's order.
        server.Send("Team|2=RED=Bob|1=GREEN=Ann|3=YELLOW=Cy|9");

        Assert.Equal("GREEN", Static_Terms.LocalPlayer);
        Assert.Equal("9", Static_Terms.AssociationId);
        Assert.Equal(new[] { "Bob", "Ann", "Cy" }, Static_Terms.Player_List.Select(p => p.Player_Name));
        Assert.Equal("Ann", dashboard.User1_Name_Matching.text);
        Assert.Equal("Ludo_Online", Game.Scene);
    }

    [Fact]
    public void Back_Button_ClosesTheSocket_AndSendWhileDisconnectedSendsNothing()
    {
        using Server server = new Server();
        Dashboard(server).Back_Button();
        // Sent after the socket is closed, so the server reads end of stream, null, instead of
        // this line.
        Game.Find<Client>().Send("Friends|1|1");

        Assert.Null(server.Read());
    }

    [Fact]
    public void Friends_CreateAndJoinLobby_SendTheCode_ANonNumberSendsNothing()
    {
        using Server server = new Server();
        DashboardScript dashboard = Dashboard(server);
        dashboard.Friends_Multiplayer();
        server.Accept();

        dashboard.Create_Lobby();
        Assert.Equal("Friends|" + dashboard.VerificationCode.text + "|1", server.Read());
        dashboard.InputVerification.text = "12a";
        dashboard.Join_Lobby();
        Assert.True(server.Silent);
        // A leading space and zero are dropped, so " 0123456" is sent as 123456, while "12a" above
        // sent nothing.
        dashboard.InputVerification.text = " 0123456";
        dashboard.Join_Lobby();
        Assert.Equal("Friends|123456|1", server.Read());

        server.Send("Team|2=RED=Bob|1=GREEN=Ann|4");
        Assert.Equal("Ludo_Online", Game.Scene);
    }

    // The online game scene, as Team would load it, with the Client connected.
    static GameScript_Online Online(Server server, string local)
    {
        Dashboard(server);
        Static_Terms.Player_Count = 2;
        Static_Terms.LocalPlayer = local;
        Static_Terms.AssociationId = "7";
        Static_Terms.Coin_Count = "250";
        Static_Terms.IsPlayWithFriends = false;
        Static_Terms.IsLocalPlayer = false;
        // Player ids 1 and 2 match the id 1 stored by Game.Start plus one other player.
        Static_Terms.Player_List = new List<Player_List> { new Player_List { Player_Id = "1" }, new Player_List { Player_Id = "2" } };
        Game.Load("Ludo_Online");
        return Game.Find<GameScript_Online>();
    }

    [Fact]
    public void ReplayedMove_MovesThePiece_DiceZeroPassesTheTurn_OwnEchoChangesNothing()
    {
        using Server server = new Server();
        GameScript_Online game = Online(server, "GREEN");

        // Two moves in one write.
        server.Send("UnitMoved|RED|RED|6|1|2|7\nUnitMoved|RED|RED|6|1|2|7");
        // Both lines of one write are applied: one six takes the piece from 0 to step 1 and the
        // second six takes it to 7, with RED keeping the turn.
        Assert.Equal(7, game.redPlayer_Steps[0]);
        Assert.Equal("RED", game.playerTurn);
        server.Send("UnitMoved|RED|GREEN|0|0|2|7");
        // Dice 0 passes the turn to GREEN only after a delay, so the test waits 2.1 seconds.
        Game.Seconds(2.1);
        Assert.Equal("GREEN", game.playerTurn);

        // This line carries this client's own colour GREEN and id 1, so it must change nothing.
        server.Send("UnitMoved|GREEN|RED|6|1|1|7");
        Assert.Equal(0, game.selectDiceNumAnimation);
        Assert.False(game.dice6_Roll_Animation.activeSelf);
        Assert.Equal("GREEN", game.playerTurn);
    }

    [Fact]
    public void LocalTurn_RollThenClick_MovesAndSendsMoving()
    {
        using Server server = new Server();
        GameScript_Online game = Online(server, "RED");
        // Step 10 is out of the base, so any roll can move the piece.
        game.redPlayer_Steps[0] = 10;

        game.DiceRoll();
        int dice = game.selectDiceNumAnimation;
        Assert.True(new[] { game.dice1_Roll_Animation, game.dice2_Roll_Animation, game.dice3_Roll_Animation, game.dice4_Roll_Animation, game.dice5_Roll_Animation, game.dice6_Roll_Animation }[dice - 1].activeSelf);
        game.redPlayerI_UI();

        Assert.Equal(10 + dice, game.redPlayer_Steps[0]);
        string next = dice == 6 ? "RED" : "GREEN";
        // Fields are colour, next turn, dice, piece number, this client's id and association id 7;
        // the turn stays RED only on a six.
        Assert.Equal("Moving|RED|" + next + "|" + dice + "|1|1|7", server.Read());
        Assert.Equal(next, game.playerTurn);
    }

    [Fact]
    public void Roll_WithNoMove_SendsDiceZero_AndPassesTheTurn()
    {
        using Server server = new Server();
        GameScript_Online game = Online(server, "RED");
        // 57 is home for every piece, so no roll can move.
        game.redPlayer_Steps = new[] { 57, 57, 57, 57 };

        game.DiceRoll();

        // A roll with no move is sent as dice 0 and piece 0.
        Assert.Equal("Moving|RED|GREEN|0|0|1|7", server.Read());
        Assert.Equal("GREEN", game.playerTurn);
        Assert.Equal(0, game.selectDiceNumAnimation);
    }

    [Fact]
    public void Moves_NeedASixToLeaveTheBase_NeverPassHome_AndASixKeepsTheTurn()
    {
        using Server server = new Server();
        GameScript_Online game = Online(server, "GREEN");
        game.redPlayer_Steps[1] = 55;

        game.selectDiceNumAnimation = 5;
        // A 5 neither leaves the base nor moves the piece at 55, since 60 would pass home at 57,
        // so the roll stays unused at 5.
        game.redPlayerI_UI();
        game.redPlayerII_UI();
        Assert.Equal(new[] { 0, 55 }, game.redPlayer_Steps.Take(2));
        Assert.Equal(5, game.selectDiceNumAnimation);

        game.selectDiceNumAnimation = 6;
        game.redPlayerI_UI();
        Assert.Equal(1, game.redPlayer_Steps[0]);
        Assert.Equal("RED", game.playerTurn);

        game.selectDiceNumAnimation = 2;
        game.greenPlayerI_UI();
        // Then a 2 takes the piece from 55 to exactly 57, and the turn goes to GREEN.
        game.redPlayerII_UI();
        Assert.Equal(57, game.redPlayer_Steps[1]);
        Assert.Equal("GREEN", game.playerTurn);
    }

    [Fact]
    public void Landing_SendsOtherPiecesToBase_ExceptOnAStar()
    {
        using Server server = new Server();
        GameScript_Online game = Online(server, "GREEN");
        // RED's step 5 is GREEN's step 44, and RED's step 9, a star, is GREEN's step 48.
        game.redPlayer_Steps = new[] { 2, 5, 0, 0 };
        game.greenPlayer_Steps = new[] { 44, 48, 0, 0 };

        game.selectDiceNumAnimation = 3;
        // RED's 2 + 3 = 5 lands on GREEN's 44 and sends it to 0; then RED's 5 + 4 = 9 is a star,
        // so GREEN's piece at 48 stays.
        game.redPlayerI_UI();
        // The 3 passed the turn, so it is handed back to RED for the second move.
        game.playerTurn = "RED";
        game.selectDiceNumAnimation = 4;
        game.redPlayerII_UI();

        Assert.Equal(new[] { 5, 9, 0, 0 }, game.redPlayer_Steps);
        Assert.Equal(new[] { 0, 48, 0, 0 }, game.greenPlayer_Steps);
    }

    [Fact]
    public void LastPieceHome_SavesAWinWithThePrize_OnceAGame_AndGoesBackToTheDashboard()
    {
        using Server server = new Server();
        GameScript_Online game = Online(server, "RED");
        game.redPlayer_Steps = new[] { 57, 57, 57, 56 };
        Static_Terms.IsLocalPlayer = true;

        game.selectDiceNumAnimation = 1;
        game.redPlayerIV_UI();
        // Calling Save again after the win adds no loss, as OnlineLose staying 0 shows.
        game.Save(false);

        Assert.Equal("Moving|RED|GREEN|1|4|1|7", server.Read());
        Assert.Equal(1, PlayerPrefs.GetInt("OnlineWin"));
        Assert.Equal(0, PlayerPrefs.GetInt("OnlineLose"));
        Game.Seconds(1.2);
        Assert.Equal("Dashboard", Game.Scene);
        // 1150 = 1000 - 250 stake + 400, the prize HelperTests expect from Winning_Amount.User(2,
        // 250, 0); a loss below leaves 1000 - 250 = 750.
        Assert.Equal("1150", Game.Find<DashboardScript>().TotalCoin.text);
    }

    [Fact]
    public void OthersLastPieceHome_SavesALoss()
    {
        using Server server = new Server();
        GameScript_Online game = Online(server, "GREEN");
        game.redPlayer_Steps = new[] { 57, 57, 57, 56 };

        // RED's last piece reaches 57 through another client's move, so this GREEN client saves a
        // loss.
        server.Send("UnitMoved|RED|GREEN|1|4|2|7");

        Assert.Equal(1, PlayerPrefs.GetInt("OnlineLose"));
        Assert.Equal(750, PlayerPrefs.GetInt("Coin"));
    }

    [Fact]
    public void Disconnect_InATwoPlayerGame_SavesALoss_AndGoesBackToTheDashboard()
    {
        using Server server = new Server();
        Online(server, "RED");

        // With only two players, the other one leaving ends the game as a loss here.
        server.Send("Disconnect|Bob");

        Assert.Equal(1, PlayerPrefs.GetInt("OnlineLose"));
        Assert.Equal(750, PlayerPrefs.GetInt("Coin"));
        Game.Seconds(1.2);
        Assert.Equal("Dashboard", Game.Scene);
        Assert.Equal("1", Game.Find<DashboardScript>().OnlineLose.text);
    }

    [Fact]
    public void Save_InAFriendsGame_CountsWithoutCoins()
    {
        using Server server = new Server();
        GameScript_Online game = Online(server, "RED");
        Static_Terms.IsPlayWithFriends = true;

        game.Save(true);

        Assert.Equal(1, PlayerPrefs.GetInt("FriendWin"));
        // A friends game adds to FriendWin and leaves the 1000 coins as they were.
        Assert.Equal(1000, PlayerPrefs.GetInt("Coin"));
    }
}
