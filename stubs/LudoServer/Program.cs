// Stand-in for the game's TCP server, which is not rebuilt: on 127.0.0.1:9873 it matches players
// at random or by a friends' code, relays moves to a team and tells a team when a member leaves,
// one '|'-separated line a message. It prints each line it takes (<) and sends (>).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;

class Connection
{
    public StreamWriter Writer;
    public string Name, Id, Queue, Lobby, Team;
}

static class Program
{
    static readonly object gate = new object();
    static readonly List<Connection> connections = new List<Connection>();
    static readonly string[] colours = { "RED", "GREEN", "YELLOW", "BLUE" };
    static int teams;

    static void Main()
    {
        TcpListener listener = new TcpListener(IPAddress.Loopback, 9873);
        listener.Start();
        Console.WriteLine("Listening on 127.0.0.1:9873");
        while (true)
        {
            TcpClient client = listener.AcceptTcpClient();
            new Thread(() => Serve(client)).Start();
        }
    }

    static void Serve(TcpClient client)
    {
        Connection connection = new Connection { Writer = new StreamWriter(client.GetStream()) { AutoFlush = true } };
        lock (gate)
        {
            connections.Add(connection);
            Send(connection, "WhoAreYou");
        }
        try
        {
            StreamReader reader = new StreamReader(client.GetStream());
            string line;
            while ((line = reader.ReadLine()) != null)
            {
                Console.WriteLine("< " + line);
                lock (gate)
                {
                    Take(connection, line.Split('|'));
                }
            }
        }
        catch (IOException)
        {
        }
        lock (gate)
        {
            // Leaves every queue and lobby; the rest of its team plays on.
            connections.Remove(connection);
            foreach (Connection member in connections.Where(c => connection.Team != null && c.Team == connection.Team))
            {
                Send(member, "Disconnect|" + connection.Name);
            }
        }
        client.Close();
    }

    static void Take(Connection connection, string[] fields)
    {
        switch (fields[0])
        {
            case "Iam":
                connection.Name = fields[1];
                connection.Id = fields[2];
                // A random match waits for as many players as its count, at the same stake; play
                // with friends (a sixth field) waits for a code.
                if (fields.Length == 5)
                {
                    // To the end of the list, so a queue keeps the order its players came in.
                    connections.Remove(connection);
                    connections.Add(connection);
                    connection.Queue = fields[3] + "|" + fields[4];
                    List<Connection> queue = connections.Where(c => c.Queue == connection.Queue).ToList();
                    if (queue.Count == int.Parse(fields[3]))
                    {
                        MakeTeam(queue);
                    }
                }
                break;
            case "Friends":
                Connection first = connections.FirstOrDefault(c => c.Lobby == fields[1] && c != connection);
                if (first == null)
                {
                    connection.Lobby = fields[1];
                }
                else
                {
                    MakeTeam(new List<Connection> { first, connection });
                }
                break;
            case "Moving":
                foreach (Connection member in connections.Where(c => c.Team == fields[6]))
                {
                    Send(member, "UnitMoved|" + string.Join("|", fields.Skip(1)));
                }
                break;
        }
    }

    // Players in the order they came, with a new association id.
    static void MakeTeam(List<Connection> team)
    {
        string associationId = (++teams).ToString();
        string line = "Team|" + string.Join("|", team.Select((c, i) => c.Id + "=" + colours[i] + "=" + c.Name)) + "|" + associationId;
        foreach (Connection member in team)
        {
            member.Queue = member.Lobby = null;
            member.Team = associationId;
            Send(member, line);
        }
    }

    static void Send(Connection connection, string line)
    {
        Console.WriteLine("> " + line);
        try
        {
            connection.Writer.WriteLine(line);
        }
        catch (Exception)
        {
            // Its own thread drops a connection that is gone.
        }
    }
}
