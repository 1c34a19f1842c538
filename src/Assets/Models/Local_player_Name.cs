/*
 * Static slots holding up to four player names, readable and writable from any code without an
 * instance.
 */
using UnityEngine;

namespace Assets.Models
{
    public static class Local_player_Name
    {
       public static string Player1 { get; set; }
       public static string Player2 { get; set; }
       public static string Player3 { get; set; }
       public static string Player4 { get; set; }
    }
}
