using System.Collections;
using System.Linq;
using Assets.Helper;
using Assets.Models;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The online game of scene Ludo_Online. Each piece is counted in steps: 0 in its base, 1 on its
/// colour's start square, 57 home (51 squares round the board, 5 up its own column, then home).
/// The local player's moves go to the server through the Client, which replays the others' moves.
/// </summary>
public class GameScript_Online : MonoBehaviour
{
    #region public variables.
    public GameObject dice1_Roll_Animation, dice2_Roll_Animation, dice3_Roll_Animation, dice4_Roll_Animation, dice5_Roll_Animation, dice6_Roll_Animation;
    // The pending dice, 0 when none is.
    public int selectDiceNumAnimation;
    public string playerTurn;
    public int[] redPlayer_Steps = new int[4], greenPlayer_Steps = new int[4], yellowPlayer_Steps = new int[4], bluePlayer_Steps = new int[4];
    #endregion

    #region private variables.
    private static readonly string[] Colours = { "RED", "GREEN", "YELLOW", "BLUE" };
    private Client _client;
    #endregion

    #region private methods.
    // Use this for initialization.
    void Start()
    {
        _client = FindObjectOfType(typeof(Client)) as Client;
        playerTurn = "RED";
        Static_Terms.IsGameEnd = false;
        InitializeDice();
    }

    // The colour that plays after colour, of the first Player_Count colours.
    private string NextPlayer(string colour)
    {
        return Colours[(System.Array.IndexOf(Colours, colour) + 1) % Static_Terms.Player_Count];
    }

    private int[] Steps(string colour)
    {
        switch (colour)
        {
            case "RED": return redPlayer_Steps;
            case "GREEN": return greenPlayer_Steps;
            case "YELLOW": return yellowPlayer_Steps;
            default: return bluePlayer_Steps;
        }
    }

    // The square of the round, counted from RED's start: each colour starts 13 squares after the
    // one before it.
    private int Square(string colour, int step)
    {
        return (13 * System.Array.IndexOf(Colours, colour) + step - 1) % 52;
    }

    // From the base only a 6 moves a piece; no piece moves past home.
    private bool CanMove(string colour, int pin, int dice)
    {
        int step = Steps(colour)[pin - 1];
        return step == 0 ? dice == 6 : step + dice <= 57;
    }

    private GameObject[] Dice()
    {
        return new[] { dice1_Roll_Animation, dice2_Roll_Animation, dice3_Roll_Animation, dice4_Roll_Animation, dice5_Roll_Animation, dice6_Roll_Animation };
    }

    // Moves pin 1 to 4 of colour by the pending dice, when that colour has the turn.
    private void MovePlayer(string colour, int pin)
    {
        int dice = selectDiceNumAnimation;
        if (playerTurn != colour || dice == 0 || !CanMove(colour, pin, dice))
        {
            return;
        }
        int[] steps = Steps(colour);
        steps[pin - 1] = steps[pin - 1] == 0 ? 1 : steps[pin - 1] + dice;

        // Other colours' pieces on the square go back to base, except on a start square or the
        // star 8 squares past it.
        int square = Square(colour, steps[pin - 1]);
        if (steps[pin - 1] <= 51 && square % 13 != 0 && square % 13 != 8)
        {
            foreach (string other in Colours.Take(Static_Terms.Player_Count).Where(c => c != colour))
            {
                int[] otherSteps = Steps(other);
                for (int i = 0; i < 4; i++)
                {
                    if (otherSteps[i] >= 1 && otherSteps[i] <= 51 && Square(other, otherSteps[i]) == square)
                    {
                        otherSteps[i] = 0;
                    }
                }
            }
        }

        // A six plays again.
        string next = dice == 6 ? colour : NextPlayer(colour);
        if (Static_Terms.IsLocalPlayer)
        {
            _client.SendMove(colour, next, dice, pin);
        }
        if (steps.All(s => s == 57))
        {
            Save(colour == Static_Terms.LocalPlayer);
            GameCompletedRoutine();
        }
        else
        {
            playerTurn = next;
        }
        InitializeDice();
    }

    IEnumerator BackToDashboard()
    {
        yield return new WaitForSeconds(1f);
        SceneManager.LoadScene("Dashboard");
    }
    #endregion

    #region public methods.
    // Dice button of the local player. A roll with no move passes the turn with dice 0.
    public void DiceRoll()
    {
        if (playerTurn != Static_Terms.LocalPlayer || selectDiceNumAnimation != 0)
        {
            return;
        }
        selectDiceNumAnimation = Random.Range(1, 7);
        Dice()[selectDiceNumAnimation - 1].SetActive(true);
        Static_Terms.IsLocalPlayer = true;
        if (!Enumerable.Range(1, 4).Any(pin => CanMove(playerTurn, pin, selectDiceNumAnimation)))
        {
            playerTurn = NextPlayer(playerTurn);
            _client.SendMove(Static_Terms.LocalPlayer, playerTurn, 0, 0);
            InitializeDice();
        }
    }

    // Hides the dice animations and clears the pending dice.
    public void InitializeDice()
    {
        foreach (GameObject dice in Dice())
        {
            dice.SetActive(false);
        }
        selectDiceNumAnimation = 0;
    }

    // Saves the result once a game: a count, and in a random online game the coins, where the
    // stake is lost and a win brings the prize.
    public void Save(bool IsWon)
    {
        if (Static_Terms.IsGameEnd)
        {
            return;
        }
        string key = (Static_Terms.IsPlayWithFriends ? "Friend" : "Online") + (IsWon ? "Win" : "Lose");
        PlayerPrefs.SetInt(key, PlayerPrefs.GetInt(key) + 1);
        if (!Static_Terms.IsPlayWithFriends)
        {
            int stake = int.Parse(Static_Terms.Coin_Count);
            PlayerPrefs.SetInt("Coin", PlayerPrefs.GetInt("Coin") - stake + (IsWon ? Winning_Amount.User(Static_Terms.Player_Count, stake, 0) : 0));
        }
    }

    // Ends the game and goes back to the Dashboard after a short wait.
    public void GameCompletedRoutine()
    {
        Static_Terms.IsGameEnd = true;
        StartCoroutine(BackToDashboard());
    }

    public void redPlayerI_UI()
    {
        MovePlayer("RED", 1);
    }

    public void redPlayerII_UI()
    {
        MovePlayer("RED", 2);
    }

    public void redPlayerIII_UI()
    {
        MovePlayer("RED", 3);
    }

    public void redPlayerIV_UI()
    {
        MovePlayer("RED", 4);
    }

    public void greenPlayerI_UI()
    {
        MovePlayer("GREEN", 1);
    }

    public void greenPlayerII_UI()
    {
        MovePlayer("GREEN", 2);
    }

    public void greenPlayerIII_UI()
    {
        MovePlayer("GREEN", 3);
    }

    public void greenPlayerIV_UI()
    {
        MovePlayer("GREEN", 4);
    }

    public void yellowPlayerI_UI()
    {
        MovePlayer("YELLOW", 1);
    }

    public void yellowPlayerII_UI()
    {
        MovePlayer("YELLOW", 2);
    }

    public void yellowPlayerIII_UI()
    {
        MovePlayer("YELLOW", 3);
    }

    public void yellowPlayerIV_UI()
    {
        MovePlayer("YELLOW", 4);
    }

    public void bluePlayerI_UI()
    {
        MovePlayer("BLUE", 1);
    }

    public void bluePlayerII_UI()
    {
        MovePlayer("BLUE", 2);
    }

    public void bluePlayerIII_UI()
    {
        MovePlayer("BLUE", 3);
    }

    public void bluePlayerIV_UI()
    {
        MovePlayer("BLUE", 4);
    }
    #endregion
}
