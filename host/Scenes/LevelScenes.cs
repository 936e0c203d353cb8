// The level scenes: GuardsLevel, TrapsLevel, BansheeLevel (names as in src/Resources/GameData.xml).
using UnityEngine;

public static partial class Scenes
{
	static void RegisterLevels() { }
}
