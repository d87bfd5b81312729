/*
 * Loads an asset bundle embedded in the plugin assembly once and builds three donut templates from
 * it that differ only in the material on their first renderer. The bytes become an AssetBundle via
 * LoadFromMemory. Each loaded asset, clone and the bundle itself is kept across scene loads and
 * hidden. Every material is switched to a shader looked up by name.
 */
using System;
using System.IO;
using System.Reflection;
using UnityEngine;

namespace Doughnut
{
    /*
        DontDestroyAndSetHideFlags on any object loaded from the AssetBundle to not have it be destroyed
        on loading the next scene or otherwise cleaned up. The main purpose with this version is to hide
        the objects from the hierarchy view, otherwise it creates a big mess.
    */
    internal class AssetLoader
    {
        /// <summary>
        /// Set only after every step has succeeded, so a call that throws partway leaves it false
        /// and the next call starts over.
        /// </summary>
        private static bool _loaded = false;

        private const string DonutPrefabAssetPath = "assets/doughnut/donutprefab.prefab";

        /// <summary>
        /// Null until the first ReplaceMatShader call, after which every material reuses the same
        /// cached shader.
        /// </summary>
        private static Shader _shader;
        private static AssetBundle _donutBundle;

        /// <summary>
        /// These stay null until Load has run; the artifact patch clones whichever one matches the
        /// artifact's category.
        /// </summary>
        internal static GameObject donutPrefab;
        internal static GameObject donutPrefab2;
        internal static GameObject donutPrefab3;

        public static void Load()
        {
            if (_loaded) return;

            byte[] donutbundle = LoadFromResource("Doughnut.Resources.donutbundle");
            LoadBundle(donutbundle, out _donutBundle);

            donutPrefab = LoadAsset(_donutBundle, DonutPrefabAssetPath).Cast<GameObject>();
            // Changes the prefab's shared material itself, before any cloning, so this first
            // template keeps the bundle's own material but with the replaced shader.
            ReplaceMatShader(donutPrefab);
            // The clone starts out sharing that material, then gets its own below; only the first
            // renderer GetComponentInChildren finds is changed.
            donutPrefab2 = GameObject.Instantiate(donutPrefab);
            Material donutmat2 = LoadAsset(_donutBundle, "assets/doughnut/doughnutmat2.mat").Cast<Material>();
            ReplaceMatShader(donutmat2);
            donutPrefab2.GetComponentInChildren<Renderer>().sharedMaterial = donutmat2;
            DontDestroyAndSetHideFlags(donutPrefab2);

            donutPrefab3 = GameObject.Instantiate(donutPrefab);
            Material donutmat3 = LoadAsset(_donutBundle, "assets/doughnut/doughnutmat3.mat").Cast<Material>();
            ReplaceMatShader(donutmat3);
            donutPrefab3.GetComponentInChildren<Renderer>().sharedMaterial = donutmat3;
            DontDestroyAndSetHideFlags(donutPrefab3);

            EntryPoint.Logger.LogWarning($"{nameof(donutPrefab)} is {(donutPrefab == null ? String.Empty : "NOT")} null!");

            _loaded = true;
        }

        private static void ReplaceMatShader(GameObject go)
        {
            ReplaceMatShader(go.GetComponentInChildren<Renderer>().sharedMaterial);
        }

        private static void ReplaceMatShader(Material mat)
        {
            if (_shader == null)
            {
                _shader = Shader.Find("GTFO/Standard");
            }
            mat.shader = _shader;
        }

        public static void LoadBundle(byte[] bytes, out AssetBundle bundle)
        {
            bundle = AssetBundle.LoadFromMemory(bytes);
            DontDestroyAndSetHideFlags(bundle);
        }

        public static void DontDestroyAndSetHideFlags(UnityEngine.Object obj)
        {
            UnityEngine.Object.DontDestroyOnLoad(obj);
            obj.hideFlags = HideFlags.HideAndDontSave;
        }

        public static UnityEngine.Object LoadAsset(AssetBundle bundle, string path)
        {
            UnityEngine.Object asset = bundle.LoadAsset(path);
            DontDestroyAndSetHideFlags(asset);

            return asset;
        }

        public static byte[] LoadFromResource(string resourcePath)
        {
            // GetCallingAssembly gives the assembly of the method that called this one, which for
            // Load is the plugin's own assembly.
            return GetResource(Assembly.GetCallingAssembly(), resourcePath);
        }

        public static byte[] GetResource(Assembly assembly, string resourcePath)
        {
            // GetManifestResourceStream returns null when no resource has that name, and reading
            // Length on it then throws.
            Stream stream = assembly.GetManifestResourceStream(resourcePath);
            byte[] bytes = new byte[stream.Length];
            stream.Read(bytes, 0, (int)stream.Length);
            return bytes;
        }
    }
}
