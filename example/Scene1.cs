// Scene1 as the scripts in src/ need it, built in code in place of the Unity editor's scene file.
using System;
using UnityEngine;

public static class Scene1
{
    /// <summary>Unloads the scene there is and builds Scene1 anew; PlayerPrefs are kept.</summary>
    public static GameController Load()
    {
        // Clearing first marks every old object destroyed, so any reference that static fields
        // still hold to one of them compares equal to null.
        EngineLoop.Clear();
        var gameController = new GameObject("GameController");
        gameController.AddComponent<AudioSource>();
        var controller = gameController.AddComponent<GameController>();
        // Blank runs before the scene fields are assigned and only touches GUIStyle and texture
        // fields, so it cannot overwrite the GameObjects set below.
        Blank(controller);
        controller.ocean = Place("Ocean", 0, 0, 0);
        controller.boat = Boat("Boat1", -9);
        controller.boat2 = Boat("Boat2", -3);
        controller.boat3 = Boat("Boat3", 3);
        controller.boat4 = Boat("Boat4", 9);
        controller.dock = Place("Dock", 0, 0, -40);
        // The dock starts inactive, so GameObject.Find does not see it until a script activates
        // it.
        controller.dock.SetActive(false);
        controller.rival1 = Place("Rival1", -12, 3, 10);
        controller.rival2 = Place("Rival2", 12, 3, 10);
        controller.finishLine = Place("FinishLine", 0, 0, 5000);
        // Tagged so that FindWithTag("MainCamera") finds it.
        Place("Main Camera", 0, 12, -20).tag = "MainCamera";
        Place("Ads", 0, 0, 0).AddComponent<Ads>();
        // Prefabs are taken out of EngineLoop.objects, so they never run frames or show up to
        // Find. Instantiate clones them into the scene.
        controller.boost = EngineLoop.Prefab("Boost");
        controller.barrel = EngineLoop.Prefab("Barrel");
        controller.coin = EngineLoop.Prefab("Coin");
        // The clone copies timeOut, so every coin spawned from this template is removed 7 s after
        // it appears.
        controller.coin.AddComponent<TimedObjectDestructor>().timeOut = 7;
        controller.coinGroup1 = EngineLoop.Prefab("CoinGroup1");
        controller.coinGroup2 = EngineLoop.Prefab("CoinGroup2");
        controller.coinGroup3 = EngineLoop.Prefab("CoinGroup3");
        controller.slope = EngineLoop.Prefab("Slope");
        controller.rock = EngineLoop.Prefab("Rock");
        return controller;
    }

    static GameObject Place(string name, float x, float y, float z)
    {
        var placed = new GameObject(name);
        placed.transform.position = new Vector3(x, y, z);
        return placed;
    }

    static GameObject Boat(string name, float x)
    {
        // Boats sit at y 3, at x -9, -3, 3 and 9, and start inactive until the controller picks
        // one.
        var boat = Place(name, x, 3, 0);
        boat.AddComponent<Rigidbody>();
        Blank(boat.AddComponent<onscreen_steer>());
        boat.SetActive(false);
        return boat;
    }

    /// <summary>Fills the script's textures and GUI styles with blank placeholders named after their field.</summary>
    static void Blank(MonoBehaviour script)
    {
        // GetFields returns public fields only, static ones included, so a private texture or
        // style stays null.
        foreach (var field in script.GetType().GetFields())
        {
            if (field.FieldType == typeof(GUIStyle))
                field.SetValue(script, new GUIStyle { name = field.Name });
            else if (typeof(Texture).IsAssignableFrom(field.FieldType))
            {
                // Activator needs a public parameterless constructor on the field's type, which
                // Texture and Texture2D both have.
                var texture = (Texture)Activator.CreateInstance(field.FieldType);
                texture.name = field.Name;
                field.SetValue(script, texture);
            }
        }
    }
}
