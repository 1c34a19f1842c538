using System;
using System.Reflection;
using Assets.Models;
using UnityEngine;

/// <summary>
/// Builds each scene's objects as the Unity editor saved them: every public UI field of a script
/// gets a fresh object named after the field.
/// </summary>
public static class Scenes
{
    public static void Register()
    {
        Player.Scenes["Dashboard"] = () =>
        {
            // Built once and kept across loads by their own scripts.
            if (UnityEngine.Object.FindObjectOfType(typeof(Client)) == null)
            {
                Add<Client>();
                Add<SoundManagerScript>();
            }
            Add<DashboardScript>()._coin_Value.text = "250";
            Add<Login>();
        };
        Player.Scenes["Splash Screen"] = () => Add<Login>();
        Player.Scenes["Ludo_Online"] = () => Add<GameScript_Online>();
        Player.Scenes["Ludo"] = () =>
        {
            Add<BluePlayerI_Script>();
            Add<BluePlayerII_Script>();
            Add<BluePlayerIII_Script>();
            Add<BluePlayerIV_Script>();
        };
    }

    // The fields are set before the object is activated, so Awake sees them.
    static T Add<T>() where T : MonoBehaviour
    {
        GameObject gameObject = new GameObject(typeof(T).Name);
        gameObject.SetActive(false);
        T script = gameObject.AddComponent<T>();
        foreach (FieldInfo field in typeof(T).GetFields(BindingFlags.Public | BindingFlags.Instance))
        {
            if (field.FieldType == typeof(GameObject))
            {
                field.SetValue(script, new GameObject(field.Name));
            }
            else if (typeof(Component).IsAssignableFrom(field.FieldType))
            {
                field.SetValue(script, new GameObject(field.Name).AddComponent(field.FieldType));
            }
        }
        gameObject.SetActive(true);
        return script;
    }
}
