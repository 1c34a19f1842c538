/*
 * Checks helper code with fixed inputs: the prize table, position lookup in a comma list, array
 * JSON wrapping, the stack of earlier scenes, the board mapping rows and how blue pieces record
 * the block they touch. Only the scene loader and blue piece tests start the game; the others call
 * static methods directly.
 */
using System.Linq;
using Assets.Helper;
using Assets.Models;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class HelperTests
{
    [Fact]
    public void Winning_Amount_PaysThePlacesOfEachTable_AndNothingPastThem()
    {
        // A 2-player table at 250 pays 400 to place 0 and nothing to place 1; 3 players at 1500
        // pay 1350 to place 1, 4 at 2000 pay 800 to place 2, and place 3 at 250 gets 0.
        Assert.Equal(400, Winning_Amount.User(2, 250, 0));
        Assert.Equal(0, Winning_Amount.User(2, 250, 1));
        Assert.Equal(1350, Winning_Amount.User(3, 1500, 1));
        Assert.Equal(800, Winning_Amount.User(4, 2000, 2));
        Assert.Equal(0, Winning_Amount.User(4, 250, 3));
        // GetPossition gives the zero-based index of the name in the comma list, and -1 when it is
        // absent.
        Assert.Equal(1, Winning_Amount.GetPossition("b", "a,b,c"));
        Assert.Equal(0, Winning_Amount.GetPossition("a", "a"));
        Assert.Equal(-1, Winning_Amount.GetPossition("d", "a,b,c"));
        Assert.Equal(-1, Winning_Amount.GetPossition("b", "a"));
    }

    [Fact]
    public void JsonHelper_WrapsArraysInItems_BothWays()
    {
        string json = JsonHelper.ToJson(new[] { new Game_Satitics { User_Id = "1", Coin = 400 } });

        // The array sits under an Items key, and fields left unset keep their defaults: false,
        // null and 0.
        Assert.Equal("{\"Items\":[{\"User_Id\":\"1\",\"IsWon\":false,\"Coin\":400,\"Date_Time\":null,\"GameType\":0}]}", json);
        Assert.Equal(400, JsonHelper.FromJson<Game_Satitics>(json)[0].Coin);
    }

    [Fact]
    public void PreviousSceneLoader_LoadsTheLastAddedScene_DownToItsFirst()
    {
        Game.Start("Splash Screen");
        PreviousSceneLoader loader = new GameObject("PreviousSceneLoader").AddComponent<PreviousSceneLoader>();
        // Kept across scene loads so its list of scenes survives.
        Object.DontDestroyOnLoad(loader);
        Game.Load("Ludo");
        // Splash Screen is never added here, yet the test expects it as the last scene to go back
        // to, and going back from there stays put.
        loader.AddCurrentSceneToLoadedScenes();
        Game.Load("Ludo_Online");

        loader.LoadPreviousScene();
        Game.Frames(1);
        Assert.Equal("Ludo", SceneManager.GetActiveScene().name);
        loader.LoadPreviousScene();
        Game.Frames(1);
        Assert.Equal("Splash Screen", SceneManager.GetActiveScene().name);
        loader.LoadPreviousScene();
        Game.Frames(1);
        Assert.Equal("Splash Screen", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void Board_Position_Mapping_GivesAFreshListOfRowsEachCall()
    {
        var rows = Board_Position_Mapping.Mapping_List();
        // Changed before the later call, to show that each call builds new rows.
        rows[0].Red = 99;

        Assert.Equal(51, rows.Count);
        Assert.All(rows, row => Assert.Equal(rows.IndexOf(row), row.Id));
        Assert.Equal(0, Board_Position_Mapping.Mapping_List()[0].Red);
        // Ids of the star rows; the last twelve rows, from index 39, hold Blue values 1 to 12.
        Assert.Equal(new[] { 0, 8, 13, 21, 26, 35, 40, 46 }, rows.Where(row => row.IsStar).Select(row => row.Id));
        Assert.Equal(Enumerable.Range(1, 12), rows.Skip(39).Select(row => row.Blue));
    }

    [Fact]
    public void BluePieces_RecordTheirBlock_AndPlayTheSafeHouseSoundOnlyThere()
    {
        Game.Start("Dashboard");
        Game.Load("Ludo");
        Assert.Equal("none", BluePlayerI_Script.bluePlayerI_ColName);
        GameObject piece = Game.Find<BluePlayerI_Script>().gameObject;

        // An untagged collider is ignored; one tagged blocks records its name.
        piece.SendMessage("OnTriggerEnter2D", Block("Board", "Untagged"));
        piece.SendMessage("OnTriggerEnter2D", Block("Block 12", "blocks"));
        Assert.Equal("Block 12", BluePlayerI_Script.bluePlayerI_ColName);
        Assert.DoesNotContain("Playing safeHouseAudio", Game.Output.ToString());
        foreach (MonoBehaviour blue in new MonoBehaviour[] { Game.Find<BluePlayerI_Script>(), Game.Find<BluePlayerII_Script>(), Game.Find<BluePlayerIII_Script>(), Game.Find<BluePlayerIV_Script>() })
        {
            blue.gameObject.SendMessage("OnTriggerEnter2D", Block("Safe House 9", "blocks"));
        }

        Assert.Equal(new[] { "Safe House 9" }, new[] { BluePlayerI_Script.bluePlayerI_ColName, BluePlayerII_Script.bluePlayerII_ColName, BluePlayerIII_Script.bluePlayerIII_ColName, BluePlayerIV_Script.bluePlayerIV_ColName }.Distinct());
        // Splitting on the text and subtracting one counts its occurrences: one safe-house sound
        // per piece.
        Assert.Equal(4, Game.Output.ToString().Split("Playing safeHouseAudio").Length - 1);
    }

    /// <summary>
    /// Builds a bare object with the given name and tag for the trigger calls.
    /// </summary>
    static Collider2D Block(string name, string tag)
    {
        GameObject block = new GameObject(name);
        block.tag = tag;
        return block.AddComponent<Collider2D>();
    }
}
