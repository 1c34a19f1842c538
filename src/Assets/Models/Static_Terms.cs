/*
 * Holds session-wide state as static members that any script can read and write. The values
 * survive scene loads and stay until changed or the app restarts.
 */
using Assets.Helper;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Models
{
    public class Static_Terms
    {
        public static string User_Name { get; set; }
        public static bool IsComputer { get; set; }
        public static bool IsLocal { get; set; }
        public static string client_Id { get; set; }
        public static bool IsOnline { get; set; }
        public static bool IsPlayWithFriends { get; set; }
        public static bool IsUserActive { get; set; }
        public static string LocalPlayer { get; set; }
        public static Texture User_Image { get; set; }
        public static int Player_Count { get; set; }
        public static string AssociationId { get; set; }
        public static bool MatchingIsActive { get; set; }
        public static bool IsLocalPlayer { get; set; }
        public static bool IsLobbyFriend { get; set; }
        public static string VerificationCode { get; set; }
        /// <summary>
        /// Kept as text, so it must be parsed before use as a number, for example as the integer
        /// stake Winning_Amount.User expects.
        /// </summary>
        public static string Coin_Count { get; set; }       
        public static bool Rotate { get; set; }          
        public static List<Player_List> Player_List { get; set; }
        public static bool IsGameEnd { get; set; }
        public static bool Go { get; set; }
        /// <summary>
        /// Url and Server_Ip are plain static fields rather than properties, so any code can
        /// reassign them at runtime.
        /// </summary>
        public static string Url= "http://ludo.example/api/";
        /// <summary>
        /// Set once when the class is first used: from the LUDO_SERVER_IP environment variable, or
        /// the built-in default address when that variable is not set.
        /// </summary>
        public static string Server_Ip = System.Environment.GetEnvironmentVariable("LUDO_SERVER_IP") ?? "203.0.113.10";
    }
}
