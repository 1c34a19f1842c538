/*
 * Works out coin prizes at the end of a match. GetPossition turns a comma-separated finishing
 * order into a zero-based place for one player. User picks the fixed prize table for the player
 * count, finds the row whose stake equals Coin_Count, and returns the prize for that place. Places
 * that pay nothing, including -1, give 0.
 */
using Assets.Models;
using System.Collections.Generic;
using System.Linq;

namespace Assets.Helper
{
    /// <summary>
    /// Winning Amount
    /// </summary>
    public static class Winning_Amount
    {

        /// <summary>
        /// Coin_Count must equal one of the listed stakes, 250, 500, 1000, 1500 or 2000, for
        /// FirstOrDefault to find a row.
        /// </summary>
        public static int User(int Player_Count, int Coin_Count, int Possition)
        {
            // Starts as an all-zero row, so a Player_Count other than 2, 3 or 4 pays 0 for every
            // place.
            Coin_Key Key = new Coin_Key();
            switch (Player_Count)
            {
                case 2:
                    {

                        List<Coin_Key> Second_Count = new List<Coin_Key>
                  {
                    new Coin_Key{Coin_Invest=250,Coint_1_winner=400},
                    new Coin_Key{Coin_Invest=500,Coint_1_winner=800},
                    new Coin_Key{Coin_Invest=1000,Coint_1_winner=1600},
                    new Coin_Key{Coin_Invest=1500,Coint_1_winner=2400},
                    new Coin_Key{Coin_Invest=2000,Coint_1_winner=3200}
                };
                        // With two players only first place pays: a stake of 500 gives 800, while
                        // place 1 reads the unset Coint_2_winner and gives 0.
                        Key = Second_Count.Where(i => i.Coin_Invest == Coin_Count).FirstOrDefault();
                        break;
                    }
                case 3:
                    {
                        List<Coin_Key> Thrid_Count = new List<Coin_Key>
                {
                    new Coin_Key{Coin_Invest=250,Coint_1_winner=375,Coint_2_winner=225},
                    new Coin_Key{Coin_Invest=500,Coint_1_winner=750,Coint_2_winner=450},
                    new Coin_Key{Coin_Invest=1000,Coint_1_winner=1500,Coint_2_winner=900},
                    new Coin_Key{Coin_Invest=1500,Coint_1_winner=2250,Coint_2_winner=1350},
                    new Coin_Key{Coin_Invest=2000,Coint_1_winner=3000,Coint_2_winner=1800}
                };
                        // Example: a stake of 1000 pays 1500 for first and 900 for second.
                        Key = Thrid_Count.Where(i => i.Coin_Invest == Coin_Count).FirstOrDefault();
                        break;
                    }
                case 4:
                    {

                        List<Coin_Key> Fourth_Count = new List<Coin_Key>
                {
                    new Coin_Key{Coin_Invest=250,Coint_1_winner=500,Coint_2_winner=200,Coint_3_winner=100},
                    new Coin_Key{Coin_Invest=500,Coint_1_winner=1000,Coint_2_winner=400,Coint_3_winner=200},
                    new Coin_Key{Coin_Invest=1000,Coint_1_winner=2000,Coint_2_winner=800,Coint_3_winner=400},
                    new Coin_Key{Coin_Invest=1500,Coint_1_winner=3000,Coint_2_winner=1200,Coint_3_winner=600},
                    new Coin_Key{Coin_Invest=2000,Coint_1_winner=4000,Coint_2_winner=1600,Coint_3_winner=800}
                };
                        // Example: a stake of 250 pays 500, 200 and 100 for the first three
                        // places.
                        Key = Fourth_Count.Where(i => i.Coin_Invest == Coin_Count).FirstOrDefault();
                        break;
                    }
            }
            // Place -1 or any place above 2 falls to default and pays 0.
            switch (Possition)
            {
                case 0: return Key.Coint_1_winner;
                case 1: return Key.Coint_2_winner;
                case 2: return Key.Coint_3_winner;
                default: return 0;
            }

        }
        /// <summary>
        /// Winner lists names in finishing order, separated by commas: "a,b,c" with Player "b"
        /// gives 1. Names must match exactly, since spaces are not trimmed. A single name without a
        /// comma gives 0. A Player not in the list gives -1, a place that User pays nothing.
        /// </summary>
        public static int GetPossition(string Player,string Winner)
        {
            int Possition = 0;
            if (Winner.Contains(","))
            {
                var Player_Order = Winner.Split(',');
                var possition = new Dictionary<int, string>();
                for (int i = 0; i < Player_Order.Count(); i++)
                {
                    possition.Add(i, Player_Order[i]);
                }
                // DefaultIfEmpty(-1) turns a name that is not found into -1 rather than letting
                // First throw.
                Possition = possition.Where(i => i.Value == Player).Select(i => i.Key).DefaultIfEmpty(-1).First();
            }
            else
            {
                Possition = Winner == Player ? 0 : -1;
            }
            return Possition;
        }
    }
    /// <summary>
    /// One row of a prize table: the stake and the prize for first, second and third place. Any
    /// place the row does not set stays 0.
    /// </summary>
    public class Coin_Key
    {
        public int Coin_Invest { get; set; }
        public int Coint_1_winner { get; set; }
        public int Coint_2_winner { get; set; }
        public int Coint_3_winner { get; set; }
    }
}
