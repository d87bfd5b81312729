using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Doughnut;
using Enemies;
using GameData;
using HarmonyLib;
using UnityEngine;
using Xunit;

public class DoughnutTests
{
    private static readonly StringWriter Log = new();

    // As the host does, once for the whole run: BepInEx starts the plug-in, then the game loads its data.
    static DoughnutTests()
    {
        // Output is redirected before Load so that the plug-in's startup line lands in Log for the
        // first test.
        Console.SetOut(Log);
        new EntryPoint().Load();
        GameDataInit.Initialize();
    }

    [Fact]
    public void LoadLogsAndPatchesBothMethods()
    {
        Assert.Contains("[Message:  Doughnut] Initializing Doughnut", Log.ToString());
        // Both patched methods are the game methods the plug-in hooks, Initialize and Setup.
        Assert.Equal(2, Harmony.GetAllPatchedMethods().Count());
    }

    [Fact]
    public void InitializeLoadsThreeHiddenVariantsOnce()
    {
        var prefabs = new[] { AssetLoader.donutPrefab, AssetLoader.donutPrefab2, AssetLoader.donutPrefab3 };
        // The first prefab keeps its own material, named after its asset; the other two carry the
        // separately loaded materials.
        Assert.Equal(new[] { "donutprefab", "doughnutmat2", "doughnutmat3" },
            prefabs.Select(p => p.GetComponentInChildren<Renderer>().sharedMaterial.name));
        Assert.All(prefabs, p => Assert.Equal(HideFlags.HideAndDontSave, p.hideFlags));
        Assert.All(prefabs, p => Assert.Equal("GTFO/Standard", p.GetComponentInChildren<Renderer>().sharedMaterial.shader.name));

        // A second Initialize must leave the already loaded prefabs in place rather than load new
        // ones.
        GameDataInit.Initialize();
        Assert.Same(prefabs[0], AssetLoader.donutPrefab);
        Assert.Same(prefabs[2], AssetLoader.donutPrefab3);
    }

    [Theory]
    [InlineData(ArtifactCategory.Common, "doughnutmat2")]
    [InlineData(ArtifactCategory.Uncommon, "doughnutmat3")]
    [InlineData(ArtifactCategory.Rare, "donutprefab")]
    public void SetupSwapsShapesForCategoryDoughnut(ArtifactCategory category, string material)
    {
        var pickup = new GameObject("ArtifactPickup");
        foreach (var name in new[] { "artifact_shape", "artifact_shape_b", "artifact_shape_c", "artifact_light" })
            new GameObject(name).transform.parent = pickup.transform;

        pickup.AddComponent<ArtifactPickup_Core>().Setup(category);

        var children = new List<GameObject>();
        foreach (var child in pickup.transform)
            children.Add(child.Cast<Transform>().gameObject);
        // The three shapes are hidden, the light stays on, and the doughnut is added as a fifth
        // child.
        Assert.Equal(new[] { false, false, false, true }, children.Take(4).Select(c => c.activeSelf));
        var doughnut = children[4].GetComponentInChildren<Renderer>().sharedMaterial;
        Assert.Equal(material, doughnut.name);
        Assert.Equal("GTFO/Standard", doughnut.shader.name);
    }
}
