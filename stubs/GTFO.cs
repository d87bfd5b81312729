// Stand-in for GTFO's own classes: the methods that the plug-in patches, empty here.
using System.Runtime.CompilerServices;
using UnityEngine;

namespace GameData
{
    public enum ArtifactCategory { Common, Uncommon, Rare }

    public class GameDataInit
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void Initialize()
        {
        }
    }
}

namespace Enemies
{
    public class ArtifactPickup_Core : MonoBehaviour
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Setup(GameData.ArtifactCategory category)
        {
        }
    }
}
