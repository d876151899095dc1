// The start: does the loader's and the game's part for the plug-in, and prints what it did.
// Usage: dotnet run --project example [language]   (English when none)
using System;
using System.Linq;
using System.Reflection;
using BepInEx;
using Jotunn.Managers;
using SpawnThat.Spawners;
using UnityEngine;
using UnityEngine.Audio;

// The loader adds the [BepInPlugin] class of GooglyEyes.dll to a new GameObject, which runs its Awake.
Type pluginType = Assembly.Load("GooglyEyes").GetTypes().First(type => type.GetCustomAttribute<BepInPlugin>() != null);
new GameObject("BepInEx_Manager").AddComponent(pluginType);

Console.WriteLine($"Prefabs registered: {PrefabManager.Instance.Prefabs.Count}");
foreach (var prefab in PrefabManager.Instance.Prefabs)
	Console.WriteLine($"  {prefab.Prefab.name} (fix references: {prefab.FixReference})");
Console.WriteLine($"Items registered: {ItemManager.Instance.Items.Count}");
foreach (var item in ItemManager.Instance.Items)
	Console.WriteLine($"  {item.Prefab.name}");
Console.WriteLine($"Creatures registered: {CreatureManager.Instance.Creatures.Count}");
foreach (var creature in CreatureManager.Instance.Creatures)
	Console.WriteLine($"  {creature.Prefab.name}: " + string.Join(", ", creature.Config.DropConfigs.Select(drop => $"{drop.Item} {drop.MinAmount}-{drop.MaxAmount} at {drop.Chance}%")));

// The game creates its AudioMan, then its prefabs become available.
new GameObject("_AudioMan").AddComponent<AudioMan>().m_ambientMixer = new AudioMixerGroup { name = "Ambient" };
PrefabManager.RaiseVanillaPrefabsAvailable();
Console.WriteLine("SFX output groups:");
foreach (var prefab in PrefabManager.Instance.Prefabs.Where(prefab => prefab.Prefab.GetComponent<AudioSource>() != null))
	Console.WriteLine($"  {prefab.Prefab.name} -> {prefab.Prefab.GetComponent<AudioSource>().outputAudioMixerGroup?.name ?? "none"}");

// SpawnThat's configuration pass.
Console.WriteLine("World spawners:");
foreach (var (id, spawner) in SpawnerConfigurationManager.Configure().WorldSpawners)
	Console.WriteLine($"  {id}: " + string.Join(", ", spawner.Settings.Select(setting => $"{setting.Key} {setting.Value}")));

// The game sets up the language named on the command line.
string language = args.Length > 0 ? args[0] : "English";
Localization localization = new Localization();
localization.SetupLanguage(language);
Console.WriteLine($"Words for language \"{language}\":");
foreach (string key in new[] { "enemy_flyingeye_ge", "item_trophy_flyingeye_ge", "item_trophy_flyingeye_desc_ge" })
	Console.WriteLine($"  {key}: {localization.Localize(key)}");

// Some frames of a light carrying SFB_LightColorChange.
GameObject lamp = new GameObject("Lamp");
Light light = lamp.AddComponent<Light>();
lamp.AddComponent<SFB_LightColorChange>().colors = new[] { new Color(1f, 0f, 0f), new Color(0f, 1f, 0f), new Color(0f, 0f, 1f) };
Console.WriteLine("Light colour changes in 60 frames:");
for (int frame = 1; frame <= 60; frame++)
{
	Color before = light.color;
	lamp.SendMessage("Update");
	if (!light.color.Equals(before))
		Console.WriteLine($"  frame {frame}: {light.color}");
}
