/*
 * Holds a player's name and ids; JsonUtility does not serialize its auto-properties.
 */
using UnityEngine;

namespace Assets.Models
{
    public class Player_List
    {
        public string Player_Name { get; set; }
        public string Player_Id { get; set; }
        public string Player_Assciated_Id { get; set; }
    }
}
