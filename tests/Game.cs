/*
 * Gives every test the same start: LUDO_DATA pointing at a new temporary folder, a signed-in user
 * unless told otherwise, a chosen coin count and the console captured in Output, followed by a few
 * frames. Server is the other end of the game's socket on loopback port 9873. Parallel runs are
 * off because PlayerPrefs, Static_Terms, the console writer and the fixed port are shared by all
 * tests.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Assets.Models;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Starts the game as the example does, with a fresh data folder and the user Ann (id 1) stored.
static class Game
{
    public static StringWriter Output;

    public static string Scene => SceneManager.GetActiveScene().name;

    public static void Start(string scene, int coins = 0, bool signedIn = true)
    {
        Static_Terms.Server_Ip = "127.0.0.1";
        Environment.SetEnvironmentVariable("LUDO_DATA", Directory.CreateTempSubdirectory().FullName);
        // LoginTests set this to null to make sign-in end as cancelled.
        Environment.SetEnvironmentVariable("FB_USER", "Ann");
        // signedIn false only skips these writes; it does not remove earlier values.
        if (signedIn)
        {
            PlayerPrefs.SetString("User_Name", "Ann");
            PlayerPrefs.SetString("client_Id", "1");
        }
        PlayerPrefs.SetInt("Coin", coins);
        // Redirected before the player starts, so lines printed in the first frames are captured.
        Console.SetOut(Output = new StringWriter());
        Scenes.Register();
        Player.Start(scene);
        Frames(3);
    }

    public static void Load(string scene)
    {
        SceneManager.LoadScene(scene);
        Frames(3);
    }

    public static void Frames(int count)
    {
        for (int i = 0; i < count; i++)
        {
            Player.Frame();
        }
    }

    public static void Seconds(double seconds)
    {
        Stopwatch clock = Stopwatch.StartNew();
        // Runs frames against the wall clock, pausing 10 ms each, for waits the game measures in
        // real time; the number of frames varies by machine.
        while (clock.Elapsed.TotalSeconds < seconds)
        {
            Player.Frame();
            Thread.Sleep(10);
        }
    }

    public static T Find<T>() where T : UnityEngine.Object
    {
        return (T)UnityEngine.Object.FindObjectOfType(typeof(T));
    }
}

// The game server's side of the Client's socket, held by the test.
sealed class Server : IDisposable
{
    readonly TcpListener listener = new TcpListener(IPAddress.Loopback, 9873);
    TcpClient client;
    StreamReader reader;

    public Server()
    {
        listener.Start();
    }

    // Takes the newest connection; the ones before it are closed by the game.
    public void Accept()
    {
        // If nothing is pending, the connection from the previous Accept is kept.
        while (listener.Pending())
        {
            client = listener.AcceptTcpClient();
        }
        // Read then waits at most five seconds for a line; a socket closed by the game yields
        // null.
        client.ReceiveTimeout = 5000;
        reader = new StreamReader(client.GetStream());
    }

    public void Send(string line)
    {
        // The writer is not disposed, since disposing it would close the network stream.
        StreamWriter writer = new StreamWriter(client.GetStream());
        writer.WriteLine(line);
        writer.Flush();
        // The pause and frames give the game time to receive and handle the line before the test
        // asserts.
        Thread.Sleep(20);
        Game.Frames(3);
    }

    public string Read()
    {
        return reader.ReadLine();
    }

    public bool Silent => !client.GetStream().DataAvailable;

    public void Dispose()
    {
        client?.Close();
        listener.Stop();
    }
}
