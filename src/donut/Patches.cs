/*
 * Hooks two game methods: after game data initialization it loads the donut assets, and after an
 * artifact pickup is set up it hides three artifact meshes and attaches a donut clone. The donut
 * chosen depends on the artifact category. The second hook relies on the prefab fields filled by
 * the first.
 */
using BepInEx.Unity.IL2CPP;
using Enemies;
using HarmonyLib;
using UnityEngine;
using GameData;

namespace Doughnut
{
    internal class Patches
    {
        /// <summary>
        /// HarmonyWrapSafe wraps the postfix so an exception thrown in it is logged rather than
        /// propagating into the patched game method.
        /// </summary>
        [HarmonyWrapSafe]
        [HarmonyPatch(typeof(GameDataInit), nameof(GameDataInit.Initialize))]
        internal static class GameDataInit__Initialize__Patch
        {
            public static void Postfix()
            {
                EntryPoint.Logger.LogMessage("Loading assetbundle ...");
                AssetLoader.Load();
            }
        }

        [HarmonyWrapSafe]
        [HarmonyPatch(typeof(ArtifactPickup_Core), nameof(ArtifactPickup_Core.Setup))]
        internal static class ArtifactPickup_Core__Setup__Patch
        {
            private static Material _material;

            public static void Postfix(ArtifactPickup_Core __instance, ArtifactCategory category)
            {
                // Enumerates direct children only, so deeper descendants with these names stay
                // active.
                foreach (var child in __instance.transform)
                {
                    //Disable some artifacts meshes
                    var trans = child.TryCast<Transform>();
                    if (trans.name == "artifact_shape" || trans.name == "artifact_shape_b" || trans.name == "artifact_shape_c")
                        trans.gameObject.SetActive(false);
                }
                GameObject original;
                // Uncommon gets the template with doughnutmat3, Rare the prefab with the bundle's
                // own material, and every other category the one with doughnutmat2.
                switch(category)
                {
                    case ArtifactCategory.Uncommon:
                        original = AssetLoader.donutPrefab3;
                        break;
                    case ArtifactCategory.Rare:
                        original = AssetLoader.donutPrefab;
                        break;
                    default:
                        original = AssetLoader.donutPrefab2;
                        break;
                }
                GameObject donut = GameObject.Instantiate(original);
                // Assigning parent keeps the world position, so localPosition is reset afterwards
                // to put the donut at the pickup's origin.
                donut.transform.parent = __instance.gameObject.transform;
                donut.transform.localPosition = Vector3.zero;
                // Only the rotation about Y is randomized, so the donut stays level; EulerRotation
                // reads its arguments as radians.
                donut.transform.localRotation = Quaternion.EulerRotation(0f, UnityEngine.Random.Range(0f, 360f), 0f);
            }
        }
    }
}
