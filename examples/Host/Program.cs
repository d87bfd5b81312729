// The host's part: BepInEx's loader starts the plug-in, then GTFO loads its data and sets up an artifact
// pickup for each category named on the command line.
using Doughnut;
using Enemies;
using GameData;
using UnityEngine;

// The plug-in loads first so its patches are in place before the game data loads and any pickup is
// set up.
new EntryPoint().Load();
GameDataInit.Initialize();
foreach (var arg in args)
{
    var category = Enum.Parse<ArtifactCategory>(arg);
    var pickup = new GameObject("ArtifactPickup");
    foreach (var name in new[] { "artifact_shape", "artifact_shape_b", "artifact_shape_c", "artifact_light" })
        new GameObject(name).transform.parent = pickup.transform;
    pickup.AddComponent<ArtifactPickup_Core>().Setup(category);

    Console.WriteLine($"{category} artifact:");
    foreach (var element in pickup.transform)
    {
        var child = element.Cast<Transform>();
        Console.WriteLine($"  {child.name}: {(child.gameObject.activeSelf ? "active" : "inactive")}");
    }
    // Only the added doughnut carries a Renderer, so the search finds it.
    var material = pickup.GetComponentInChildren<Renderer>().sharedMaterial;
    Console.WriteLine($"  doughnut: material {material.name}, shader {material.shader.name}");
}
