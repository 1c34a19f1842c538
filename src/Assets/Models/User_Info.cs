/*
 * Serializable user profile for JsonUtility, holding account fields, guest and active flags, and
 * timestamps kept as strings.
 */
using UnityEngine;

namespace Assets.Models
{
    [System.Serializable]
    public class User_Info
    {
        public string FB_Id;
        public string User_Name;
        public string Email;
        public string User_Image;
        public string User_Location;
        public bool IsGuest;
        public string CreatedOn;
        public string UpdatedOn;
        public bool IsActive;
    }
}
