/*
 * Holds three static string properties, shared by the whole process, that any code can read or
 * set.
 */
using System;

namespace Assets.Online
{
    [System.Serializable]
    public static class User_Configuration
    {
        public static String _Client_Id { get; set; }
        public static String _Server_Id { get; set; }
        public static String _Client_Pin_Color { get; set; }
    }
}
