/*
 * Loads the plug-in once, the way the loader does, then checks what it registered with the
 * managers, what its handlers for the vanilla-prefabs event and the spawner configuration pass do,
 * its word tables and its light colour component. All tests share static state: the managers'
 * lists, the event subscribers, AudioMan.instance and the plug-in instance. The missing-asset test
 * removes the registrations it adds so that the other tests still see the counts from the first
 * load. ConsoleOutputOf captures console writes so that logged warnings can be counted.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using BepInEx;
using Jotunn.Managers;
using SpawnThat.Spawners;
using UnityEngine;
using UnityEngine.Audio;
using Xunit;

// One class, so the tests share the plug-in and run one at a time.
public class GooglyEyesTests
{
	/// <summary>
	/// The plug-in's type is only found at run time, so its non-public members are reached by
	/// reflection through this instance.
	/// </summary>
	private static readonly Component Plugin;

	// Loads the plug-in once, before the first test, as the loader does: its Awake runs.
	static GooglyEyesTests()
	{
		// Any type the tests name directly leads to the plug-in assembly; the plug-in class is the
		// first type there that carries BepInPlugin.
		Type pluginType = typeof(SFB_LightColorChange).Assembly.GetTypes().First(type => type.GetCustomAttribute<BepInPlugin>() != null);
		// AddComponent runs Awake immediately. Every other test relies on the registrations and
		// subscriptions this call makes.
		Plugin = new GameObject("BepInEx_Manager").AddComponent(pluginType);
	}

	/// <summary>
	/// Each suffix names one prefab, SFX_FlyingEye{suffix}_GE, for example SFX_FlyingEyeHit_GE.
	/// </summary>
	private static readonly string[] SfxNames = { "Alert", "Attack1", "Attack2", "Attack3", "Cast", "Death", "Hit", "Idle", "Taunt" };

	/// <summary>
	/// The finally puts the original writer back even if the action throws, so the output of later
	/// tests is not swallowed.
	/// </summary>
	private static string ConsoleOutputOf(Action action)
	{
		TextWriter console = Console.Out;
		StringWriter output = new StringWriter();
		Console.SetOut(output);
		try
		{
			action();
		}
		finally
		{
			Console.SetOut(console);
		}
		return output.ToString();
	}

	/// <summary>
	/// Split gives one more piece than there are matches: "a-b-c" split on "-" gives 3 pieces, so 2
	/// matches.
	/// </summary>
	private static int Count(string text, string part) => text.Split(part).Length - 1;

	[Fact]
	public void Load_RegistersThePrefabsWithTheirFlagsAndTheAttacksAsItems()
	{
		var prefabs = PrefabManager.Instance.Prefabs;
		// Counts distinct names, so a name registered twice does not add to the 32.
		Assert.Equal(32, prefabs.Select(prefab => prefab.Prefab.name).Distinct().Count());
		// Only the ragdolls and the projectile fix their references.
		Assert.All(prefabs, prefab => Assert.Equal(prefab.Prefab.name.Contains("_RD_") || prefab.Prefab.name.StartsWith("Projectile_"), prefab.FixReference));
		Assert.Equal(28, ItemManager.Instance.Items.Select(item => item.Prefab.name).Distinct().Count());
	}

	[Fact]
	public void MissingAsset_GivesOneWarningAndKeepsWhatRegisteredBeforeIt()
	{
		string placeholder = new StreamReader(Plugin.GetType().Assembly.GetManifestResourceStream("flyingeye")).ReadToEnd();
		// The placeholder text loses the SFX_FlyingEyeCast_GE line, so LoadAssets cannot find that
		// asset in the swapped bundle.
		Plugin.GetType().GetField("GooglyEyesBundle").SetValue(Plugin, AssetBundle.LoadFromStream(new MemoryStream(System.Text.Encoding.UTF8.GetBytes(
			string.Join('\n', placeholder.Split('\n').Where(line => !line.StartsWith("SFX_FlyingEyeCast_GE")))))));
		var prefabs = PrefabManager.Instance.Prefabs;
		var items = ItemManager.Instance.Items;
		// Counts taken before the second load let the finally remove exactly what that load adds.
		// The GooglyEyesBundle field stays swapped.
		int prefabsBefore = prefabs.Count, itemsBefore = items.Count;
		try
		{
			string output = ConsoleOutputOf(() => Plugin.GetType().GetMethod("LoadAssets", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(Plugin, null));

			Assert.Equal(1, Count(output, "Exception caught while adding custom Assets"));
			// The second load adds the same first 19 prefabs as the first load, in the same order,
			// and nothing more. So registration stops at the missing asset.
			Assert.Equal(prefabs.Take(19).Select(prefab => prefab.Prefab.name), prefabs.Skip(prefabsBefore).Select(prefab => prefab.Prefab.name));
			// All 28 items still register, so the missing asset does not cut the items short.
			Assert.Equal(28, items.Count - itemsBefore);
		}
		finally
		{
			prefabs.RemoveRange(prefabsBefore, prefabs.Count - prefabsBefore);
			items.RemoveRange(itemsBefore, items.Count - itemsBefore);
		}
	}

	[Fact]
	public void Creatures_DropTheirOwnRegisteredTrophyAndTheSharedTable()
	{
		Assert.Equal(7, CreatureManager.Instance.Creatures.Count);
		foreach (var creature in CreatureManager.Instance.Creatures)
		{
			// For example, FlyingEyeBlue_GE must drop Trophy_FlyingEyeBlue_GE.
			string trophy = "Trophy_" + creature.Prefab.name;
			// Order matters: the creature's own trophy comes first, then the four shared drops.
			// Chance is a percentage.
			Assert.Equal(new[] { (trophy, 1, 1, 2f), ("Coins", 1, 15, 100f), ("Ooze", 1, 1, 25f), ("Guck", 1, 1, 2f), ("Entrails", 1, 2, 5f) },
				creature.Config.DropConfigs.Select(drop => (drop.Item, drop.MinAmount, drop.MaxAmount, drop.Chance)));
			Assert.Contains(PrefabManager.Instance.Prefabs, prefab => prefab.Prefab.name == trophy);
		}
	}

	[Fact]
	public void VanillaPrefabsAvailable_RoutesTheSfxToTheAmbientGroup()
	{
		AudioMixerGroup ambient = new AudioMixerGroup { name = "Ambient" };
		// AudioMan's Awake sets AudioMan.instance to this object, which is where the handler looks
		// for the ambient group.
		new GameObject("_AudioMan").AddComponent<AudioMan>().m_ambientMixer = ambient;

		PrefabManager.RaiseVanillaPrefabsAvailable();

		foreach (string sfx in SfxNames)
			Assert.Same(ambient, PrefabManager.Instance.Prefabs.Single(prefab => prefab.Prefab.name == $"SFX_FlyingEye{sfx}_GE").Prefab.GetComponent<AudioSource>().outputAudioMixerGroup);
	}

	[Fact]
	public void VanillaPrefabsAvailable_WithoutAudioMan_WarnsOnceAndThrowsNothing()
	{
		// The plug-in's subscription from the first load is still in place, so raising the event
		// runs its handler with no AudioMan.
		AudioMan.instance = null;

		// An exception from the handler would escape this call and fail the test.
		string output = ConsoleOutputOf(PrefabManager.RaiseVanillaPrefabsAvailable);

		Assert.Equal(1, Count(output, "Googly Eyes: SFX Fix Failed"));
	}

	[Fact]
	public void ConfigurationPass_SetsUpTheSevenWorldSpawners()
	{
		var spawners = SpawnerConfigurationManager.Configure().WorldSpawners;

		// The SortedDictionary yields the ids in ascending order, 26300 through 26306.
		Assert.Equal(Enumerable.Range(26300, 7).Select(id => (uint)id), spawners.Keys);
		Assert.Equal(new Dictionary<string, object>
		{
			["PrefabName"] = "FlyingEyeBlue_GE", ["TemplateName"] = "Evil Eye", ["ConditionBiomes"] = Heightmap.Biome.Mountain,
			["SpawnChance"] = 18f, ["SpawnInterval"] = TimeSpan.FromSeconds(210), ["PackSizeMin"] = 1, ["PackSizeMax"] = 2, ["MaxSpawned"] = 2,
			["ConditionAltitudeMin"] = 90f, ["ConditionAltitudeMax"] = 3000f, ["ModifierFaction"] = Character.Faction.MountainMonsters,
			["SpawnAtDistanceToPlayerMin"] = 75f, ["SpawnAtDistanceToPlayerMax"] = 125f, ["ConditionRequiredGlobalKey"] = "defeated_dragon",
		}, spawners[26306].Settings);
	}

	[Fact]
	public void SetupLanguage_AddsTheWordsOfThatLanguageAndGermanForAnyOther()
	{
		Localization localization = new Localization();

		localization.SetupLanguage("Russian");
		Assert.Equal("Сглаз", localization.Localize("enemy_flyingeyegreen_ge"));
		Assert.Equal("Анимированный трофей сглаза", localization.Localize("item_trophy_flyingeyewhite_desc_ge"));

		localization.SetupLanguage("French");
		// French has no table of its own, so the German words are expected.
		Assert.Equal("Böser Blick", localization.Localize("enemy_flyingeyegreen_ge"));
		Assert.Equal("Animierte Trophäe eines Bösen Blicks", localization.Localize("item_trophy_flyingeyewhite_desc_ge"));
	}

	[Fact]
	public void LightColorChange_PicksAColourWhenTheIntervalRunsOutOrEveryFrame()
	{
		Color[] colors = { new Color(1f, 0f, 0f), new Color(0f, 0f, 1f) };
		Color unset = new Color(0.5f, 0.5f, 0.5f);
		GameObject lamp = new GameObject("Lamp");
		Light light = lamp.AddComponent<Light>();
		SFB_LightColorChange change = lamp.AddComponent<SFB_LightColorChange>();

		// With no colours, Update leaves the light as it was.
		change.colors = Array.Empty<Color>();
		light.color = unset;
		lamp.SendMessage("Update");
		Assert.Equal(unset, light.color);

		change.colors = colors;
		lamp.SendMessage("Update");
		Assert.Contains(light.color, colors);
		light.color = unset;
		// One frame is only 1/60 s, so the interval has not run out and the colour stays unset.
		lamp.SendMessage("Update");
		Assert.Equal(unset, light.color);

		// With everyFrame set, each Update picks a colour whatever the interval.
		change.everyFrame = true;
		for (int frame = 0; frame < 3; frame++)
		{
			light.color = unset;
			lamp.SendMessage("Update");
			Assert.Contains(light.color, colors);
		}
	}
}
