/*
 * Static slots for up to four players, each a Player value paired with a matching _Name value.
 * Values last for the whole process and are shared across scene loads until overwritten.
 */
using UnityEngine;

namespace Assets.Models
{
    public static class Server_Player
    {
        public static string Player1 { get; set; }
        public static string Player1_Name { get; set; }
        public static string Player2 { get; set; }
        public static string Player2_Name { get; set; }
        public static string Player3 { get; set; }
        public static string Player3_Name { get; set; }
        public static string Player4 { get; set; }
        public static string Player4_Name { get; set; }
    }
}
