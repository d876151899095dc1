/*
 * Loads a Valheim creature mod from an asset bundle embedded in this assembly, using BepInEx,
 * Jotunn and Harmony. Awake applies the Harmony patches and loads the bundle, then registers its
 * trophies, ragdolls, attack items, eye-beam projectile and sound and effect prefabs with Jotunn.
 * It then adds seven coloured Flying Eye creatures with their drop tables. Once vanilla prefabs
 * exist, FixSFX routes the mod's sounds into the game's ambient mixer group, and a SpawnThat
 * callback adds boss-gated world spawns. The steps share the static prefab fields, so assets must
 * be loaded before the creatures that use them are added.
 */
using BepInEx;
using Jotunn.Configs;
using Jotunn.Entities;
using Jotunn.Extensions;
using Jotunn.Managers;
using Jotunn.Utils;
using System;
using System.Reflection;
using UnityEngine;
using BepInEx.Configuration;
using HarmonyLib;
using GUIManager = GUIFramework.GUIManager;

namespace GooglyEyes
{
	/// <summary>
	/// Jotunn's network check makes every client and the server carry this mod, with versions
	/// matching up to the minor number: 0.1.2 accepts 0.1.5, but not 0.2.0.
	/// </summary>
	[BepInPlugin(PluginGUID, PluginName, PluginVersion)]
	[NetworkCompatibility(CompatibilityLevel.EveryoneMustHaveMod, VersionStrictness.Minor)]
	[BepInDependency(Jotunn.Main.ModGuid)]
	internal class googlyEyesBundle : BaseUnityPlugin
	{

		#region [Declarations]
		/// <summary>
		/// Used both as the BepInEx plugin id and as the Harmony instance id, so the patches
		/// applied in Awake are grouped under this name.
		/// </summary>
		public const string PluginGUID = "cynerel.GooglyEyes";
		public const string PluginName = "GooglyEyes";
		public const string PluginVersion = "0.1.2";
		/// <summary>
		/// Static so the static spawn-configuration methods can log. It is set in Awake only after
		/// PatchAll has run.
		/// </summary>
		internal static BepInEx.Logging.ManualLogSource Log;
		#endregion

		// Public Static Variables
		public static GameObject Eye1, Eye2, Eye3, Eye4, Eye5, Eye6, Eye7;
		/// <summary>
		/// The ragdoll prefabs, one per colour, in the same order as Eye1 to Eye7. They are
		/// registered in LoadAssets, while the Eye fields themselves are registered as creatures in
		/// AddFlyingEye.
		/// </summary>
		public static GameObject EyeRD1, EyeRD2, EyeRD3, EyeRD4, EyeRD5, EyeRD6, EyeRD7;
		public static GameObject FX1, FX2;
		public static GameObject VFX1, VFX2, VFX3, VFX4, VFX5, VFX6;
		public static GameObject SFX1, SFX2, SFX3, SFX4, SFX5, SFX6, SFX7, SFX8, SFX9;
		/// <summary>
		/// Ability1 to Ability3 are the plain attacks, and Ability4 to Ability10 are the seven beam
		/// attacks. Each one is registered as a Jotunn item, not as a plain prefab.
		/// </summary>
		public static GameObject Ability1, Ability2, Ability3, Ability4, Ability5, Ability6, Ability7, Ability8, Ability9, Ability10;
        /// <summary>
        /// Three attacks for each of six elements. The number after "Attack" in each asset name
        /// gives the slot.
        /// </summary>
        public static GameObject AbilityFire1, AbilityFire2, AbilityFire3, AbilityFrost1, AbilityFrost2, AbilityFrost3, AbilityAcid1, AbilityAcid2, AbilityAcid3, AbilityPoison1, AbilityPoison2, AbilityPoison3, AbilityLightning1, AbilityLightning2, AbilityLightning3, AbilityShadow1, AbilityShadow2, AbilityShadow3;
        public static GameObject Projectile1;
		public static GameObject Trophy1, Trophy2, Trophy3, Trophy4, Trophy5, Trophy6, Trophy7;
		public static bool isModded = true;

		/// <summary>
		/// Valid only during startup. LoadAssets unloads the bundle in its finally block, so no
		/// asset can be loaded from it after that.
		/// </summary>
		public AssetBundle GooglyEyesBundle;
		/// <summary>
		/// Kept in a field so the patch set stays reachable for the plugin's lifetime.
		/// </summary>
		private Harmony _harmony;

		/// <summary>
		/// Unity calls this once when the plugin loads. LoadAssets must run before AddFlyingEye,
		/// because the creatures are built from the Eye fields it fills in. The event subscription
		/// only defers FixSFX until vanilla prefabs are available.
		/// </summary>
		private void Awake()
		{
			_harmony = new Harmony(PluginGUID);
			_harmony.PatchAll(Assembly.GetExecutingAssembly());
			Log = base.Logger;
			LoadBundle();
			// If LoadAssets stops partway, every field after the failing asset stays null, and
			// AddFlyingEye still runs against them.
			LoadAssets();
			AddFlyingEye();
			// AudioMan and its mixer groups belong to the base game, so the sound routing waits
			// for this Jotunn event.
			PrefabManager.OnVanillaPrefabsAvailable += FixSFX;

			try {
				// SpawnThat is referenced only inside this lambda, which is compiled when it is
				// called here, not with Awake. If SpawnThat is missing or subscribing fails, the
				// error goes to the console and the plugin keeps running with its creatures
				// registered, but without any biome spawns.
				((Action)(() => SpawnThat.Spawners.SpawnerConfigurationManager.OnConfigure += ConfigureBiomeSpawners))();
			}
			catch (Exception ex) {
				// Goes to the console, not through Log.
				Console.WriteLine(ex);
			}
		}


		public void LoadBundle()
		{
			// Reads the embedded resource named "flyingeye" from this assembly. If it cannot be
			// loaded, the field is left without a bundle, the first LoadAsset call in LoadAssets
			// throws, and that throw becomes the warning logged there.
			GooglyEyesBundle = AssetUtils.LoadAssetBundleFromResources("flyingeye", Assembly.GetExecutingAssembly());
		}

		/// <summary>
		/// Loads each named asset into its static field and hands it to Jotunn. Trophies, sounds,
		/// effects, ragdolls and the projectile go through PrefabManager, and attacks go through
		/// ItemManager. The whole sequence sits in one try block, so the first asset that fails
		/// stops all registrations after it. The true flag passed to CustomPrefab for the ragdolls
		/// and the projectile is Jotunn's fix-reference option, which is left false for every other
		/// prefab here.
		/// </summary>
		private void LoadAssets()
		{
			try {
				Debug.Log("Googly Eyes: Mobs");
				Trophy1 = GooglyEyesBundle.LoadAsset<GameObject>("Trophy_FlyingEye_GE");
				// Trophies are registered before the creatures, whose drop tables refer to them by
				// these same asset names.
				CustomPrefab trophyManager1 = new CustomPrefab(Trophy1, false);
				PrefabManager.Instance.AddPrefab(trophyManager1);
				Trophy2 = GooglyEyesBundle.LoadAsset<GameObject>("Trophy_FlyingEyeBlack_GE");
				CustomPrefab trophyManager2 = new CustomPrefab(Trophy2, false);
				PrefabManager.Instance.AddPrefab(trophyManager2);
				Trophy3 = GooglyEyesBundle.LoadAsset<GameObject>("Trophy_FlyingEyeBlue_GE");
				CustomPrefab trophyManager3 = new CustomPrefab(Trophy3, false);
				PrefabManager.Instance.AddPrefab(trophyManager3);
				Trophy4 = GooglyEyesBundle.LoadAsset<GameObject>("Trophy_FlyingEyeGreen_GE");
				CustomPrefab trophyManager4 = new CustomPrefab(Trophy4, false);
				PrefabManager.Instance.AddPrefab(trophyManager4);
				Trophy5 = GooglyEyesBundle.LoadAsset<GameObject>("Trophy_FlyingEyePink_GE");
				CustomPrefab trophyManager5 = new CustomPrefab(Trophy5, false);
				PrefabManager.Instance.AddPrefab(trophyManager5);
				Trophy6 = GooglyEyesBundle.LoadAsset<GameObject>("Trophy_FlyingEyePurple_GE");
				CustomPrefab trophyManager6 = new CustomPrefab(Trophy6, false);
				PrefabManager.Instance.AddPrefab(trophyManager6);
				Trophy7 = GooglyEyesBundle.LoadAsset<GameObject>("Trophy_FlyingEyeWhite_GE");
				CustomPrefab trophyManager7 = new CustomPrefab(Trophy7, false);
				PrefabManager.Instance.AddPrefab(trophyManager7);

				Debug.Log("Googly Eyes: Mobs");
				// The creature prefabs are only loaded here. AddFlyingEye wraps them in
				// CustomCreature and registers them.
				Eye1 = GooglyEyesBundle.LoadAsset<GameObject>("FlyingEye_GE");
				Eye2 = GooglyEyesBundle.LoadAsset<GameObject>("FlyingEyeBlack_GE");
				Eye3 = GooglyEyesBundle.LoadAsset<GameObject>("FlyingEyeBlue_GE");
				Eye4 = GooglyEyesBundle.LoadAsset<GameObject>("FlyingEyeGreen_GE");
				Eye5 = GooglyEyesBundle.LoadAsset<GameObject>("FlyingEyePink_GE");
				Eye6 = GooglyEyesBundle.LoadAsset<GameObject>("FlyingEyePurple_GE");
				Eye7 = GooglyEyesBundle.LoadAsset<GameObject>("FlyingEyeWhite_GE");
				Debug.Log("Googly Eyes: Ragdolls");
				EyeRD1 = GooglyEyesBundle.LoadAsset<GameObject>("FlyingEye_RD_GE");
				CustomPrefab eyeManagerRD1 = new CustomPrefab(EyeRD1, true);
				PrefabManager.Instance.AddPrefab(eyeManagerRD1);
				EyeRD2 = GooglyEyesBundle.LoadAsset<GameObject>("FlyingEyeBlack_RD_GE");
				CustomPrefab eyeManagerRD2 = new CustomPrefab(EyeRD2, true);
				PrefabManager.Instance.AddPrefab(eyeManagerRD2);
				EyeRD3 = GooglyEyesBundle.LoadAsset<GameObject>("FlyingEyeBlue_RD_GE");
				CustomPrefab eyeManagerRD3 = new CustomPrefab(EyeRD3, true);
				PrefabManager.Instance.AddPrefab(eyeManagerRD3);
				EyeRD4 = GooglyEyesBundle.LoadAsset<GameObject>("FlyingEyeGreen_RD_GE");
				CustomPrefab eyeManagerRD4 = new CustomPrefab(EyeRD4, true);
				PrefabManager.Instance.AddPrefab(eyeManagerRD4);
				EyeRD5 = GooglyEyesBundle.LoadAsset<GameObject>("FlyingEyePink_RD_GE");
				CustomPrefab eyeManagerRD5 = new CustomPrefab(EyeRD5, true);
				PrefabManager.Instance.AddPrefab(eyeManagerRD5);
				EyeRD6 = GooglyEyesBundle.LoadAsset<GameObject>("FlyingEyePurple_RD_GE");
				CustomPrefab eyeManagerRD6 = new CustomPrefab(EyeRD6, true);
				PrefabManager.Instance.AddPrefab(eyeManagerRD6);
				EyeRD7 = GooglyEyesBundle.LoadAsset<GameObject>("FlyingEyeWhite_RD_GE");
				CustomPrefab eyeManagerRD7 = new CustomPrefab(EyeRD7, true);
				PrefabManager.Instance.AddPrefab(eyeManagerRD7);

				Debug.Log("Googly Eyes: Attacks");
				// The exact casing of these asset names, "FlyingEyE", is what the bundle lookup
				// uses, so it has to be kept as written.
				Ability1 = GooglyEyesBundle.LoadAsset<GameObject>("FlyingEyE_Attack1_GE");
				CustomItem psAttack1 = new CustomItem(Ability1, false);
				ItemManager.Instance.AddItem(psAttack1);
				Ability2 = GooglyEyesBundle.LoadAsset<GameObject>("FlyingEyE_Attack2_GE");
				CustomItem psAttack2 = new CustomItem(Ability2, false);
				ItemManager.Instance.AddItem(psAttack2);
				Ability3 = GooglyEyesBundle.LoadAsset<GameObject>("FlyingEyE_Attack3_GE");
				CustomItem psAttack3 = new CustomItem(Ability3, false);
				ItemManager.Instance.AddItem(psAttack3);

				AbilityShadow1 = GooglyEyesBundle.LoadAsset<GameObject>("FlyingEyE_Attack1Shadow_GE");
				CustomItem psShadow1 = new CustomItem(AbilityShadow1, false);
				ItemManager.Instance.AddItem(psShadow1);
				AbilityShadow2 = GooglyEyesBundle.LoadAsset<GameObject>("FlyingEyE_Attack2Shadow_GE");
				CustomItem psShadow2 = new CustomItem(AbilityShadow2, false);
				ItemManager.Instance.AddItem(psShadow2);
				AbilityShadow3 = GooglyEyesBundle.LoadAsset<GameObject>("FlyingEyE_Attack3Shadow_GE");
				CustomItem psShadow3 = new CustomItem(AbilityShadow3, false);
				ItemManager.Instance.AddItem(psShadow3);

				AbilityLightning1 = GooglyEyesBundle.LoadAsset<GameObject>("FlyingEyE_Attack1Lightning_GE");
				CustomItem psLightning1 = new CustomItem(AbilityLightning1, false);
				ItemManager.Instance.AddItem(psLightning1);
				AbilityLightning2 = GooglyEyesBundle.LoadAsset<GameObject>("FlyingEyE_Attack2Lightning_GE");
				CustomItem psLightning2 = new CustomItem(AbilityLightning2, false);
				ItemManager.Instance.AddItem(psLightning2);
				AbilityLightning3 = GooglyEyesBundle.LoadAsset<GameObject>("FlyingEyE_Attack3Lightning_GE");
				CustomItem psLightning3 = new CustomItem(AbilityLightning3, false);
				ItemManager.Instance.AddItem(psLightning3);

				AbilityPoison1 = GooglyEyesBundle.LoadAsset<GameObject>("FlyingEyE_Attack1Poison_GE");
				CustomItem psPoison1 = new CustomItem(AbilityPoison1, false);
				ItemManager.Instance.AddItem(psPoison1);
				AbilityPoison2 = GooglyEyesBundle.LoadAsset<GameObject>("FlyingEyE_Attack2Poison_GE");
				CustomItem psPoison2 = new CustomItem(AbilityPoison2, false);
				ItemManager.Instance.AddItem(psPoison2);
				AbilityPoison3 = GooglyEyesBundle.LoadAsset<GameObject>("FlyingEyE_Attack3Poison_GE");
				CustomItem psPoison3 = new CustomItem(AbilityPoison3, false);
				ItemManager.Instance.AddItem(psPoison3);

				AbilityAcid1 = GooglyEyesBundle.LoadAsset<GameObject>("FlyingEyE_Attack1Acid_GE");
				CustomItem psAcid1 = new CustomItem(AbilityAcid1, false);
				ItemManager.Instance.AddItem(psAcid1);
				AbilityAcid2 = GooglyEyesBundle.LoadAsset<GameObject>("FlyingEyE_Attack2Acid_GE");
				CustomItem psAcid2 = new CustomItem(AbilityAcid2, false);
				ItemManager.Instance.AddItem(psAcid2);
				AbilityAcid3 = GooglyEyesBundle.LoadAsset<GameObject>("FlyingEyE_Attack3Acid_GE");
				CustomItem psAcid3 = new CustomItem(AbilityAcid3, false);
				ItemManager.Instance.AddItem(psAcid3);

				AbilityFrost1 = GooglyEyesBundle.LoadAsset<GameObject>("FlyingEyE_Attack1Frost_GE");
				CustomItem psFrost1 = new CustomItem(AbilityFrost1, false);
				ItemManager.Instance.AddItem(psFrost1);
				AbilityFrost2 = GooglyEyesBundle.LoadAsset<GameObject>("FlyingEyE_Attack2Frost_GE");
				CustomItem psFrost2 = new CustomItem(AbilityFrost2, false);
				ItemManager.Instance.AddItem(psFrost2);
				AbilityFrost3 = GooglyEyesBundle.LoadAsset<GameObject>("FlyingEyE_Attack3Frost_GE");
				CustomItem psFrost3 = new CustomItem(AbilityFrost3, false);
				ItemManager.Instance.AddItem(psFrost3);

				AbilityFire1 = GooglyEyesBundle.LoadAsset<GameObject>("FlyingEyE_Attack1Fire_GE");
				CustomItem psFire1 = new CustomItem(AbilityFire1, false);
				ItemManager.Instance.AddItem(psFire1);
				AbilityFire2 = GooglyEyesBundle.LoadAsset<GameObject>("FlyingEyE_Attack2Fire_GE");
				CustomItem psFire2 = new CustomItem(AbilityFire2, false);
				ItemManager.Instance.AddItem(psFire2);
				AbilityFire3 = GooglyEyesBundle.LoadAsset<GameObject>("FlyingEyE_Attack3Fire_GE");
				CustomItem psFire3 = new CustomItem(AbilityFire3, false);
				ItemManager.Instance.AddItem(psFire3);

				Debug.Log("Googly Eyes: Beam Attacks");
				Ability4 = GooglyEyesBundle.LoadAsset<GameObject>("FlyingEyE_AttackBeamAcid_GE");
				CustomItem psBeamAcid = new CustomItem(Ability4, false);
				ItemManager.Instance.AddItem(psBeamAcid);
				Ability5 = GooglyEyesBundle.LoadAsset<GameObject>("FlyingEyE_AttackBeamFire_GE");
				CustomItem psBeamFire = new CustomItem(Ability5, false);
				ItemManager.Instance.AddItem(psBeamFire);
				Ability6 = GooglyEyesBundle.LoadAsset<GameObject>("FlyingEyE_AttackBeamFrost_GE");
				CustomItem psBeamFrost = new CustomItem(Ability6, false);
				ItemManager.Instance.AddItem(psBeamFrost);
				Ability7 = GooglyEyesBundle.LoadAsset<GameObject>("FlyingEyE_AttackBeamLightning_GE");
				CustomItem psBeamLightning = new CustomItem(Ability7, false);
				ItemManager.Instance.AddItem(psBeamLightning);
				Ability8 = GooglyEyesBundle.LoadAsset<GameObject>("FlyingEyE_AttackBeamShadow_GE");
				CustomItem psBeamShadow = new CustomItem(Ability8, false);
				ItemManager.Instance.AddItem(psBeamShadow);
				Ability9 = GooglyEyesBundle.LoadAsset<GameObject>("FlyingEyE_AttackBeamScorch_GE");
				CustomItem psBeamScorch = new CustomItem(Ability9, false);
				ItemManager.Instance.AddItem(psBeamScorch);
				Ability10 = GooglyEyesBundle.LoadAsset<GameObject>("FlyingEyE_AttackBeamPoison_GE");
				CustomItem psBeamPoison = new CustomItem(Ability10, false);
				ItemManager.Instance.AddItem(psBeamPoison);

				Debug.Log("Googly Eyes: Projectile");
				Projectile1 = GooglyEyesBundle.LoadAsset<GameObject>("Projectile_EyeBeam_GE");
				// Registered with fix-reference on, like the ragdolls.
				CustomPrefab projEyeBeam = new CustomPrefab(Projectile1, true);
				PrefabManager.Instance.AddPrefab(projEyeBeam);

				Debug.Log("Googly Eyes: SFX");
				// The SFX prefabs registered here are the ones FixSFX later looks up again by name
				// through PrefabManager.Cache.
				SFX1 = GooglyEyesBundle.LoadAsset<GameObject>("SFX_FlyingEyeAlert_GE");
				CustomPrefab sfxAlert = new CustomPrefab(SFX1, false);
				PrefabManager.Instance.AddPrefab(sfxAlert);

				SFX2 = GooglyEyesBundle.LoadAsset<GameObject>("SFX_FlyingEyeAttack1_GE");
				CustomPrefab sfxAttack1 = new CustomPrefab(SFX2, false);
				PrefabManager.Instance.AddPrefab(sfxAttack1);
                SFX3 = GooglyEyesBundle.LoadAsset<GameObject>("SFX_FlyingEyeAttack2_GE");
                CustomPrefab sfxAttack2 = new CustomPrefab(SFX3, false);
                PrefabManager.Instance.AddPrefab(sfxAttack2);
                SFX4 = GooglyEyesBundle.LoadAsset<GameObject>("SFX_FlyingEyeAttack3_GE");
				CustomPrefab sfxAttack3 = new CustomPrefab(SFX4, false);
				PrefabManager.Instance.AddPrefab(sfxAttack3);
				SFX5 = GooglyEyesBundle.LoadAsset<GameObject>("SFX_FlyingEyeCast_GE");
				CustomPrefab sfxCast = new CustomPrefab(SFX5, false);
				PrefabManager.Instance.AddPrefab(sfxCast);
				SFX6 = GooglyEyesBundle.LoadAsset<GameObject>("SFX_FlyingEyeDeath_GE");
				CustomPrefab sfxDeath = new CustomPrefab(SFX6, false);
				PrefabManager.Instance.AddPrefab(sfxDeath);
				SFX7 = GooglyEyesBundle.LoadAsset<GameObject>("SFX_FlyingEyeHit_GE");
				CustomPrefab sfxHit = new CustomPrefab(SFX7, false);
				PrefabManager.Instance.AddPrefab(sfxHit);
				SFX8 = GooglyEyesBundle.LoadAsset<GameObject>("SFX_FlyingEyeIdle_GE");
				CustomPrefab sfxIdle = new CustomPrefab(SFX8, false);
				PrefabManager.Instance.AddPrefab(sfxIdle);
				SFX9 = GooglyEyesBundle.LoadAsset<GameObject>("SFX_FlyingEyeTaunt_GE");
				CustomPrefab sfxTaunt = new CustomPrefab(SFX9, false);
				PrefabManager.Instance.AddPrefab(sfxTaunt);

				Debug.Log("Googly Eyes: FX");
				FX1 = GooglyEyesBundle.LoadAsset<GameObject>("FX_Backstab_GE");
				CustomPrefab fxBackstab = new CustomPrefab(FX1, false);
				PrefabManager.Instance.AddPrefab(fxBackstab);
				FX2 = GooglyEyesBundle.LoadAsset<GameObject>("FX_Crit_GE");
				CustomPrefab fxCrit = new CustomPrefab(FX2, false);
				PrefabManager.Instance.AddPrefab(fxCrit);

				Debug.Log("Googly Eyes: VFX");
				VFX1 = GooglyEyesBundle.LoadAsset<GameObject>("VFX_EyeBeam_GE");
				CustomPrefab vfxBeam = new CustomPrefab(VFX1, false);
				PrefabManager.Instance.AddPrefab(vfxBeam);
				VFX2 = GooglyEyesBundle.LoadAsset<GameObject>("VFX_EyeBeamBlue_GE");
				CustomPrefab vfxBeamBlue = new CustomPrefab(VFX2, false);
				PrefabManager.Instance.AddPrefab(vfxBeamBlue);
				VFX3 = GooglyEyesBundle.LoadAsset<GameObject>("VFX_EyeBeamGreen_GE");
				CustomPrefab vfxBeamGreen = new CustomPrefab(VFX3, false);
				PrefabManager.Instance.AddPrefab(vfxBeamGreen);
				VFX4 = GooglyEyesBundle.LoadAsset<GameObject>("VFX_EyeBeamLightBlue_GE");
				CustomPrefab vfxBeamLightBlue = new CustomPrefab(VFX4, false);
				PrefabManager.Instance.AddPrefab(vfxBeamLightBlue);
				VFX5 = GooglyEyesBundle.LoadAsset<GameObject>("VFX_EyeBeamPurple_GE");
				CustomPrefab vfxBeamPurple = new CustomPrefab(VFX5, false);
				PrefabManager.Instance.AddPrefab(vfxBeamPurple);
				VFX6 = GooglyEyesBundle.LoadAsset<GameObject>("VFX_GetHit_GE");
				CustomPrefab vfxGetHit = new CustomPrefab(VFX6, false);
				PrefabManager.Instance.AddPrefab(vfxGetHit);

			}
			catch (Exception ex) {
				// Logs the failure and lets startup continue, so the plugin loads with only the
				// assets registered before the failure.
				base.Logger.LogWarning($"Exception caught while adding custom Assets from Googly Eyes: {ex}");
			}
			finally {
				// Unload(false) releases the bundle but keeps the objects already loaded from it.
				// The prefabs stored in the fields stay usable. The null-conditional avoids a
				// second exception in finally when the bundle never loaded.
				GooglyEyesBundle?.Unload(false);
			}

		}

		/// <summary>
		/// Registers the seven colour variants with CreatureManager, each with its own drop table.
		/// Chance is a percentage: coins drop every time, from 1 to 15; ooze at 25; entrails, 1 or
		/// 2, at 5; and guck and the colour's own trophy at 2 each. Only the trophy name differs
		/// between the colours. One try block covers all seven, so a failure skips the variants
		/// after it.
		/// </summary>
		private void AddFlyingEye()
		{
			try {
				Debug.Log("GooglyEyes: Flying Eye");

				CreatureConfig creatureConfig = new CreatureConfig();
				creatureConfig.DropConfigs = new DropConfig[]
				{
					new DropConfig(){ Item = "Trophy_FlyingEye_GE", MinAmount = 1, MaxAmount = 1, Chance = 2f},
					new DropConfig(){ Item = "Coins", MinAmount = 1, MaxAmount = 15, Chance = 100f},
					new DropConfig(){ Item = "Ooze", MinAmount = 1, MaxAmount = 1, Chance = 25f},
					new DropConfig(){ Item = "Guck", MinAmount = 1, MaxAmount = 1, Chance = 2f},
					new DropConfig(){ Item = "Entrails", MinAmount = 1, MaxAmount = 2, Chance = 5f}
				};

				// False here is Jotunn's fix-reference flag, and the drop tables go in through
				// creatureConfig.
				CustomCreature customCreature1 = new CustomCreature(Eye1, false, creatureConfig);
				CreatureManager.Instance.AddCreature(customCreature1);

				Debug.Log("GooglyEyes: Flying Eye Black");

				// A new CreatureConfig is made for each creature, so the config already passed to
				// the earlier CustomCreature is not changed by the next assignment.
				creatureConfig = new CreatureConfig();
				creatureConfig.DropConfigs = new DropConfig[]
				{
					new DropConfig(){ Item = "Trophy_FlyingEyeBlack_GE", MinAmount = 1, MaxAmount = 1, Chance = 2f},
					new DropConfig(){ Item = "Coins", MinAmount = 1, MaxAmount = 15, Chance = 100f},
					new DropConfig(){ Item = "Ooze", MinAmount = 1, MaxAmount = 1, Chance = 25f},
					new DropConfig(){ Item = "Guck", MinAmount = 1, MaxAmount = 1, Chance = 2f},
					new DropConfig(){ Item = "Entrails", MinAmount = 1, MaxAmount = 2, Chance = 5f}
				};

				CustomCreature customCreature2 = new CustomCreature(Eye2, false, creatureConfig);
				CreatureManager.Instance.AddCreature(customCreature2);

				Debug.Log("GooglyEyes: Flying Eye Blue");

				creatureConfig = new CreatureConfig();
				creatureConfig.DropConfigs = new DropConfig[]
				{
					new DropConfig(){ Item = "Trophy_FlyingEyeBlue_GE", MinAmount = 1, MaxAmount = 1, Chance = 2f},
					new DropConfig(){ Item = "Coins", MinAmount = 1, MaxAmount = 15, Chance = 100f},
					new DropConfig(){ Item = "Ooze", MinAmount = 1, MaxAmount = 1, Chance = 25f},
					new DropConfig(){ Item = "Guck", MinAmount = 1, MaxAmount = 1, Chance = 2f},
					new DropConfig(){ Item = "Entrails", MinAmount = 1, MaxAmount = 2, Chance = 5f}
				};

				CustomCreature customCreature3 = new CustomCreature(Eye3, false, creatureConfig);
				CreatureManager.Instance.AddCreature(customCreature3);

				Debug.Log("GooglyEyes: Flying Eye Green");

				creatureConfig = new CreatureConfig();
				creatureConfig.DropConfigs = new DropConfig[]
				{
					new DropConfig(){ Item = "Trophy_FlyingEyeGreen_GE", MinAmount = 1, MaxAmount = 1, Chance = 2f},
					new DropConfig(){ Item = "Coins", MinAmount = 1, MaxAmount = 15, Chance = 100f},
					new DropConfig(){ Item = "Ooze", MinAmount = 1, MaxAmount = 1, Chance = 25f},
					new DropConfig(){ Item = "Guck", MinAmount = 1, MaxAmount = 1, Chance = 2f},
					new DropConfig(){ Item = "Entrails", MinAmount = 1, MaxAmount = 2, Chance = 5f}
				};

				CustomCreature customCreature4 = new CustomCreature(Eye4, false, creatureConfig);
				CreatureManager.Instance.AddCreature(customCreature4);

				Debug.Log("GooglyEyes: Flying Eye Pink");

				creatureConfig = new CreatureConfig();
				creatureConfig.DropConfigs = new DropConfig[]
				{
					new DropConfig(){ Item = "Trophy_FlyingEyePink_GE", MinAmount = 1, MaxAmount = 1, Chance = 2f},
					new DropConfig(){ Item = "Coins", MinAmount = 1, MaxAmount = 15, Chance = 100f},
					new DropConfig(){ Item = "Ooze", MinAmount = 1, MaxAmount = 1, Chance = 25f},
					new DropConfig(){ Item = "Guck", MinAmount = 1, MaxAmount = 1, Chance = 2f},
					new DropConfig(){ Item = "Entrails", MinAmount = 1, MaxAmount = 2, Chance = 5f}
				};

				CustomCreature customCreature5 = new CustomCreature(Eye5, false, creatureConfig);
				CreatureManager.Instance.AddCreature(customCreature5);

				
				Debug.Log("GooglyEyes: Flying Eye Purple");

				creatureConfig = new CreatureConfig();
				creatureConfig.DropConfigs = new DropConfig[]
				{
					new DropConfig(){ Item = "Trophy_FlyingEyePurple_GE", MinAmount = 1, MaxAmount = 1, Chance = 2f},
					new DropConfig(){ Item = "Coins", MinAmount = 1, MaxAmount = 15, Chance = 100f},
					new DropConfig(){ Item = "Ooze", MinAmount = 1, MaxAmount = 1, Chance = 25f},
					new DropConfig(){ Item = "Guck", MinAmount = 1, MaxAmount = 1, Chance = 2f},
					new DropConfig(){ Item = "Entrails", MinAmount = 1, MaxAmount = 2, Chance = 5f}
				};

				CustomCreature customCreature6 = new CustomCreature(Eye6, false, creatureConfig);
				CreatureManager.Instance.AddCreature(customCreature6);

				
				Debug.Log("GooglyEyes: Flying Eye White");

				creatureConfig = new CreatureConfig();
				creatureConfig.DropConfigs = new DropConfig[]
				{
					new DropConfig(){ Item = "Trophy_FlyingEyeWhite_GE", MinAmount = 1, MaxAmount = 1, Chance = 2f},
					new DropConfig(){ Item = "Coins", MinAmount = 1, MaxAmount = 15, Chance = 100f},
					new DropConfig(){ Item = "Ooze", MinAmount = 1, MaxAmount = 1, Chance = 25f},
					new DropConfig(){ Item = "Guck", MinAmount = 1, MaxAmount = 1, Chance = 2f},
					new DropConfig(){ Item = "Entrails", MinAmount = 1, MaxAmount = 2, Chance = 5f}
				};

				CustomCreature customCreature7 = new CustomCreature(Eye7, false, creatureConfig);
				CreatureManager.Instance.AddCreature(customCreature7);
			}
			catch (Exception ex) {
				base.Logger.LogWarning($"Exception caught while adding custom creatures from Googly Eyes: {ex}");
			}

		}

		/// <summary>
		/// Looks the sound prefabs up by name in Jotunn's cache, not through the static fields; the
		/// locals hide the fields of the same name. For each one found, it points the AudioSource's
		/// output at the game's ambient mixer group, so the sound goes through that group.
		/// Assigning the same group again changes nothing.
		/// </summary>
		private void FixSFX()
		{
			try {
				GameObject SFX1 = PrefabManager.Cache.GetPrefab<GameObject>("SFX_FlyingEyeAlert_GE");
				GameObject SFX2 = PrefabManager.Cache.GetPrefab<GameObject>("SFX_FlyingEyeAttack1_GE");
				GameObject SFX3 = PrefabManager.Cache.GetPrefab<GameObject>("SFX_FlyingEyeAttack2_GE");
				GameObject SFX4 = PrefabManager.Cache.GetPrefab<GameObject>("SFX_FlyingEyeAttack3_GE");
				GameObject SFX5 = PrefabManager.Cache.GetPrefab<GameObject>("SFX_FlyingEyeCast_GE");
				GameObject SFX6 = PrefabManager.Cache.GetPrefab<GameObject>("SFX_FlyingEyeDeath_GE");
				GameObject SFX7 = PrefabManager.Cache.GetPrefab<GameObject>("SFX_FlyingEyeHit_GE");
				GameObject SFX8 = PrefabManager.Cache.GetPrefab<GameObject>("SFX_FlyingEyeIdle_GE");
				GameObject SFX9 = PrefabManager.Cache.GetPrefab<GameObject>("SFX_FlyingEyeTaunt_GE");

				// A missing prefab is skipped. A found prefab without an AudioSource throws, and
				// the catch below then skips all the sounds after it.
				if (SFX1 != null) {
					AudioSource SFXAlert= SFX1.GetComponent<AudioSource>();
					SFXAlert.outputAudioMixerGroup = AudioMan.instance.m_ambientMixer;
				}
				if (SFX2 != null) {
					AudioSource SFXAttack1 = SFX2.GetComponent<AudioSource>();
					SFXAttack1.outputAudioMixerGroup = AudioMan.instance.m_ambientMixer;
				}
				if (SFX3 != null) {
					AudioSource SFXAttack2 = SFX3.GetComponent<AudioSource>();
					SFXAttack2.outputAudioMixerGroup = AudioMan.instance.m_ambientMixer;
				}
				if (SFX4 != null) {
					AudioSource SFXAttack3 = SFX4.GetComponent<AudioSource>();
					SFXAttack3.outputAudioMixerGroup = AudioMan.instance.m_ambientMixer;
				}
				if (SFX5 != null) {
					AudioSource SFXCast = SFX5.GetComponent<AudioSource>();
					SFXCast.outputAudioMixerGroup = AudioMan.instance.m_ambientMixer;
				}
				if (SFX6 != null) {
					AudioSource SFXDeath = SFX6.GetComponent<AudioSource>();
					SFXDeath.outputAudioMixerGroup = AudioMan.instance.m_ambientMixer;
				}
				if (SFX7 != null) {
					AudioSource SFXHit = SFX7.GetComponent<AudioSource>();
					SFXHit.outputAudioMixerGroup = AudioMan.instance.m_ambientMixer;
				}
				if (SFX8 != null) {
					AudioSource SFXIdle = SFX8.GetComponent<AudioSource>();
					SFXIdle.outputAudioMixerGroup = AudioMan.instance.m_ambientMixer;
				}
				if (SFX9 != null) {
					AudioSource SFXTaunt = SFX9.GetComponent<AudioSource>();
					SFXTaunt.outputAudioMixerGroup = AudioMan.instance.m_ambientMixer;
				}
			}
			catch {
				// The bare catch logs no exception detail, only that the fix failed.
				Debug.LogWarning("Googly Eyes: SFX Fix Failed");
			}
		}

		/// <summary>
		/// SpawnThat calls this when it builds its spawner configuration. It is static and takes
		/// the collection that the world spawners are added to.
		/// </summary>
		public static void ConfigureBiomeSpawners(SpawnThat.Spawners.ISpawnerConfigurationCollection config) {
			Debug.Log("Googley Eyes: Configure Spawns");

			try {
				ConfigureWorldSpawner(config);
            }
            catch (Exception exception) {
				// The inner method already catches and logs its own errors, so this handler only
				// sees exceptions thrown outside that inner try, such as from its catch block.
				Console.WriteLine("Something went horribly wrong: " + exception.Message + "\nStackTrace:\n" + exception.StackTrace);
            }
        }

		
		/// <summary>
		/// Adds one world spawner per colour, plus a slime entry, through SpawnThat's fluent
		/// builder. Every entry shares the "Evil Eye" template name, an 18 percent chance, a
		/// 210-second interval, at most 2 spawned, and a spawn ring of 75 to 125 units from the
		/// player. Each entry appears only after its boss key is set, for example
		/// "defeated_eikthyr" for the Meadows eye. Distinct ids from 26300 to 26306 keep the
		/// entries apart.
		/// </summary>
		private static void ConfigureWorldSpawner(SpawnThat.Spawners.ISpawnerConfigurationCollection config)
		{
			Debug.Log("Googley Eyes: Create Spawns");
			try {

				// Flying Eye Blue
				config.ConfigureWorldSpawner(26306).SetPrefabName("FlyingEyeBlue_GE").SetTemplateName("Evil Eye").SetConditionBiomes(Heightmap.Biome.Mountain).SetSpawnChance(18f).SetSpawnInterval(TimeSpan.FromSeconds(210)).SetPackSizeMin(1).SetPackSizeMax(2).SetMaxSpawned(2).SetConditionAltitudeMin(90).SetConditionAltitudeMax(3000).SetModifierFaction(Character.Faction.MountainMonsters).SetSpawnAtDistanceToPlayerMin(75).SetSpawnAtDistanceToPlayerMax(125).SetConditionRequiredGlobalKey("defeated_dragon");
				// Flying Eye Pink
				config.ConfigureWorldSpawner(26305).SetPrefabName("FlyingEyePink_GE").SetTemplateName("Evil Eye").SetConditionBiomes(Heightmap.Biome.Mistlands).SetSpawnChance(18f).SetSpawnInterval(TimeSpan.FromSeconds(210)).SetPackSizeMin(1).SetPackSizeMax(2).SetMaxSpawned(2).SetConditionAltitudeMin(1).SetModifierFaction(Character.Faction.PlainsMonsters).SetSpawnAtDistanceToPlayerMin(75).SetSpawnAtDistanceToPlayerMax(125).SetConditionRequiredGlobalKey("defeated_goblinking");
				// Flying Eye White
				config.ConfigureWorldSpawner(26304).SetPrefabName("FlyingEyeWhite_GE").SetTemplateName("Evil Eye").SetConditionBiomes(Heightmap.Biome.Plains).SetSpawnChance(18f).SetSpawnInterval(TimeSpan.FromSeconds(210)).SetPackSizeMin(1).SetPackSizeMax(2).SetMaxSpawned(2).SetConditionAltitudeMin(1).SetModifierFaction(Character.Faction.PlainsMonsters).SetSpawnAtDistanceToPlayerMin(75).SetSpawnAtDistanceToPlayerMax(125).SetConditionRequiredGlobalKey("defeated_goblinking");
				// Pink Slime
				config.ConfigureWorldSpawner(26303).SetPrefabName("SlimePinkPurple_HS").SetTemplateName("Evil Eye").SetConditionBiomes(Heightmap.Biome.BlackForest).SetSpawnChance(18f).SetSpawnInterval(TimeSpan.FromSeconds(210)).SetPackSizeMin(1).SetPackSizeMax(1).SetMaxSpawned(2).SetConditionAltitudeMin(1).SetSpawnAtDistanceToPlayerMin(75).SetSpawnAtDistanceToPlayerMax(125).SetConditionRequiredGlobalKey("defeated_gdking");
				// Flying Eye Black
				config.ConfigureWorldSpawner(26302).SetPrefabName("FlyingEyeBlack_GE").SetTemplateName("Evil Eye").SetConditionBiomes(Heightmap.Biome.AshLands).SetSpawnChance(18f).SetSpawnInterval(TimeSpan.FromSeconds(210)).SetPackSizeMin(1).SetPackSizeMax(2).SetMaxSpawned(2).SetConditionAltitudeMin(1).SetModifierFaction(Character.Faction.Demon).SetSpawnAtDistanceToPlayerMin(75).SetSpawnAtDistanceToPlayerMax(125).SetConditionRequiredGlobalKey("defeated_goblinking");
				// Flying Eye Green
				config.ConfigureWorldSpawner(26301).SetPrefabName("FlyingEyeGreen_GE").SetTemplateName("Evil Eye").SetConditionBiomes(Heightmap.Biome.Swamp).SetSpawnChance(18f).SetSpawnInterval(TimeSpan.FromSeconds(210)).SetPackSizeMin(1).SetPackSizeMax(2).SetMaxSpawned(2).SetConditionAltitudeMin(0).SetConditionAltitudeMax(1).SetModifierFaction(Character.Faction.Undead).SetSpawnAtDistanceToPlayerMin(75).SetSpawnAtDistanceToPlayerMax(125).SetConditionRequiredGlobalKey("defeated_bonemass");
				// Flying Eye
				config.ConfigureWorldSpawner(26300).SetPrefabName("FlyingEye_GE").SetTemplateName("Evil Eye").SetConditionBiomes(Heightmap.Biome.Meadows).SetSpawnChance(18f).SetSpawnInterval(TimeSpan.FromSeconds(210)).SetPackSizeMin(1).SetPackSizeMax(1).SetMaxSpawned(2).SetConditionAltitudeMin(1).SetSpawnAtDistanceToPlayerMin(75).SetSpawnAtDistanceToPlayerMax(125).SetConditionRequiredGlobalKey("defeated_eikthyr");
            }
			catch (Exception ex) {
				// Uses the static Log, which Awake assigns before SpawnThat can run this callback.
				Log.LogError(ex);
			}
		}

    }


}
