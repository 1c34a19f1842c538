/*
 * Serializable record of one user's game result for JsonUtility: win flag, coins, time as text and
 * game type.
 */
using UnityEngine;

namespace Assets.Models
{
    [System.Serializable]
    public class Game_Satitics
    {
        public string User_Id;
        public bool IsWon;
        public int Coin;
        public string Date_Time;
        public int GameType;
    }
}
