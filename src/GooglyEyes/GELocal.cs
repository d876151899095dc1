/*
 * Adds translated names and descriptions for the flying-eye trophies and enemies to the game's
 * Localization each time it sets up a language. A nested Harmony postfix on
 * Localization.SetupLanguage calls init, which stores the Localization instance and picks one of
 * four hard-coded tables by language name. UpdateDictionary then runs, and AddWord passes each
 * pair to the game's own AddWord method by reflection. init must run before UpdateDictionary,
 * because both the instance and activeTable are static fields that init fills.
 */
using System.Collections.Generic;
using System.Reflection;
using HarmonyLib;

namespace GooglyEyes
{
	/// <summary>
	/// The patch target is named on the nested GELocalizationPatch class; this attribute on the
	/// outer class carries no target of its own.
	/// </summary>
	[HarmonyPatch]
	public class GELocal
	{
		/// <summary>
		/// Instance that AddWord invokes against; it stays null until the first SetupLanguage
		/// postfix runs init.
		/// </summary>
		private static Localization localization;

		/// <summary>
		/// The English table also serves as the master key list for UpdateDictionary, so a key that
		/// appears only in another table is never registered. Every colour variant shares the same
		/// name and description.
		/// </summary>
		private static Dictionary<string, string> english = new Dictionary<string, string>
		{
			{
				"item_trophy_flyingeye_ge",
				"Evil Eye"
			},
			{
				"item_trophy_flyingeye_desc_ge",
				"Animated trophy of an Evil Eye"
			},
			{
				"item_trophy_flyingeyeblack_ge",
				"Evil Eye"
			},
			{
				"item_trophy_flyingeyeblack_desc_ge",
				"Animated trophy of an Evil Eye"
			},
			{
				"item_trophy_flyingeyeblue_ge",
				"Evil Eye"
			},
			{
				"item_trophy_flyingeyeblue_desc_ge",
				"Animated trophy of an Evil Eye"
			},
			{
				"item_trophy_flyingeyegreen_ge",
				"Evil Eye"
			},
			{
				"item_trophy_flyingeyegreen_desc_ge",
				"Animated trophy of an Evil Eye"
			},
			{
				"item_trophy_flyingeyepink_ge",
				"Evil Eye"
			},
			{
				"item_trophy_flyingeyepink_desc_ge",
				"Animated trophy of an Evil Eye"
			},
			{
				"item_trophy_flyingeyepurple_ge",
				"Evil Eye"
			},
			{
				"item_trophy_flyingeyepurple_desc_ge",
				"Animated trophy of an Evil Eye"
			},
			{
				"item_trophy_flyingeyewhite_ge",
				"Evil Eye"
			},
			{
				"item_trophy_flyingeyewhite_desc_ge",
				"Animated trophy of an Evil Eye"
			},
			{
				"enemy_flyingeye_ge",
				"Evil Eye"
			},
			{
				"enemy_flyingeyewhite_ge",
				"Evil Eye"
			},
			{
				"enemy_flyingeyepurple_ge",
				"Evil Eye"
			},
			{
				"enemy_flyingeyepink_ge",
				"Evil Eye"
			},
			{
				"enemy_flyingeyeblack_ge",
				"Evil Eye"
			},
			{
				"enemy_flyingeyeblue_ge",
				"Evil Eye"
			},
			{
				"enemy_flyingeyegreen_ge",
				"Evil Eye"
			}
		};

		/// <summary>
		/// Russian table with the same 21 keys as the English one.
		/// </summary>
		private static Dictionary<string, string> russian = new Dictionary<string, string>
		{
			{
				"item_trophy_flyingeye_ge",
				"Сглаз"
			},
			{
				"item_trophy_flyingeye_desc_ge",
				"Анимированный трофей сглаза"
			},
			{
				"item_trophy_flyingeyeblack_ge",
				"Сглаз"
			},
			{
				"item_trophy_flyingeyeblack_desc_ge",
				"Анимированный трофей сглаза"
			},
			{
				"item_trophy_flyingeyeblue_ge",
				"Сглаз"
			},
			{
				"item_trophy_flyingeyeblue_desc_ge",
				"Анимированный трофей сглаза"
			},
			{
				"item_trophy_flyingeyegreen_ge",
				"Сглаз"
			},
			{
				"item_trophy_flyingeyegreen_desc_ge",
				"Анимированный трофей сглаза"
			},
			{
				"item_trophy_flyingeyepink_ge",
				"Сглаз"
			},
			{
				"item_trophy_flyingeyepink_desc_ge",
				"Анимированный трофей сглаза"
			},
			{
				"item_trophy_flyingeyepurple_ge",
				"Сглаз"
			},
			{
				"item_trophy_flyingeyepurple_desc_ge",
				"Анимированный трофей сглаза"
			},
			{
				"item_trophy_flyingeyewhite_ge",
				"Сглаз"
			},
			{
				"item_trophy_flyingeyewhite_desc_ge",
				"Анимированный трофей сглаза"
			},
			{
				"enemy_flyingeye_ge",
				"Сглаз"
			},
			{
				"enemy_flyingeyewhite_ge",
				"Сглаз"
			},
			{
				"enemy_flyingeyepurple_ge",
				"Сглаз"
			},
			{
				"enemy_flyingeyepink_ge",
				"Сглаз"
			},
			{
				"enemy_flyingeyeblack_ge",
				"Сглаз"
			},
			{
				"enemy_flyingeyeblue_ge",
				"Сглаз"
			},
			{
				"enemy_flyingeyegreen_ge",
				"Сглаз"
			}
		};

		/// <summary>
		/// German table with the same keys; init also uses it for any language name it does not
		/// match.
		/// </summary>
		private static Dictionary<string, string> german = new Dictionary<string, string>
		{
			{
				"item_trophy_flyingeye_ge",
				"Böser Blick"
			},
			{
				"item_trophy_flyingeye_desc_ge",
				"Animierte Trophäe eines Bösen Blicks"
			},
			{
				"item_trophy_flyingeyeblack_ge",
				"Böser Blick"
			},
			{
				"item_trophy_flyingeyeblack_desc_ge",
				"Animierte Trophäe eines Bösen Blicks"
			},
			{
				"item_trophy_flyingeyeblue_ge",
				"Böser Blick"
			},
			{
				"item_trophy_flyingeyeblue_desc_ge",
				"Animierte Trophäe eines Bösen Blicks"
			},
			{
				"item_trophy_flyingeyegreen_ge",
				"Böser Blick"
			},
			{
				"item_trophy_flyingeyegreen_desc_ge",
				"Animierte Trophäe eines Bösen Blicks"
			},
			{
				"item_trophy_flyingeyepink_ge",
				"Böser Blick"
			},
			{
				"item_trophy_flyingeyepink_desc_ge",
				"Animierte Trophäe eines Bösen Blicks"
			},
			{
				"item_trophy_flyingeyepurple_ge",
				"Böser Blick"
			},
			{
				"item_trophy_flyingeyepurple_desc_ge",
				"Animierte Trophäe eines Bösen Blicks"
			},
			{
				"item_trophy_flyingeyewhite_ge",
				"Böser Blick"
			},
			{
				"item_trophy_flyingeyewhite_desc_ge",
				"Animierte Trophäe eines Bösen Blicks"
			},
			{
				"enemy_flyingeye_ge",
				"Böser Blick"
			},
			{
				"enemy_flyingeyewhite_ge",
				"Böser Blick"
			},
			{
				"enemy_flyingeyepurple_ge",
				"Böser Blick"
			},
			{
				"enemy_flyingeyepink_ge",
				"Böser Blick"
			},
			{
				"enemy_flyingeyeblack_ge",
				"Böser Blick"
			},
			{
				"enemy_flyingeyeblue_ge",
				"Böser Blick"
			},
			{
				"enemy_flyingeyegreen_ge",
				"Böser Blick"
			}
		};

		/// <summary>
		/// Turkish table with the same keys as the English one.
		/// </summary>
		private static Dictionary<string, string> turkish = new Dictionary<string, string>
		{
			{
				"item_trophy_flyingeye_ge",
				"Kem göz"
			},
			{
				"item_trophy_flyingeye_desc_ge",
				"Bir Nazarın animasyonlu kupası"
			},
			{
				"item_trophy_flyingeyeblack_ge",
				"Kem göz"
			},
			{
				"item_trophy_flyingeyeblack_desc_ge",
				"Bir Nazarın animasyonlu kupası"
			},
			{
				"item_trophy_flyingeyeblue_ge",
				"Kem göz"
			},
			{
				"item_trophy_flyingeyeblue_desc_ge",
				"Bir Nazarın animasyonlu kupası"
			},
			{
				"item_trophy_flyingeyegreen_ge",
				"Kem göz"
			},
			{
				"item_trophy_flyingeyegreen_desc_ge",
				"Bir Nazarın animasyonlu kupası"
			},
			{
				"item_trophy_flyingeyepink_ge",
				"Kem göz"
			},
			{
				"item_trophy_flyingeyepink_desc_ge",
				"Bir Nazarın animasyonlu kupası"
			},
			{
				"item_trophy_flyingeyepurple_ge",
				"Kem göz"
			},
			{
				"item_trophy_flyingeyepurple_desc_ge",
				"Bir Nazarın animasyonlu kupası"
			},
			{
				"item_trophy_flyingeyewhite_ge",
				"Kem göz"
			},
			{
				"item_trophy_flyingeyewhite_desc_ge",
				"Bir Nazarın animasyonlu kupası"
			},
			{
				"enemy_flyingeye_ge",
				"Kem göz"
			},
			{
				"enemy_flyingeyewhite_ge",
				"Kem göz"
			},
			{
				"enemy_flyingeyepurple_ge",
				"Kem göz"
			},
			{
				"enemy_flyingeyepink_ge",
				"Kem göz"
			},
			{
				"enemy_flyingeyeblack_ge",
				"Kem göz"
			},
			{
				"enemy_flyingeyeblue_ge",
				"Kem göz"
			},
			{
				"enemy_flyingeyegreen_ge",
				"Kem göz"
			}
		};

		/// <summary>
		/// Table chosen by init and read by UpdateDictionary; it is null until init has run once.
		/// </summary>
		public static Dictionary<string, string> activeTable;

		/// <summary>
		/// The comparisons are exact and case-sensitive, so "French" or "russian" both fall through
		/// to the German table.
		/// </summary>
		public static void init(string lang, Localization instance)
		{
			// The instance is stored before branching, so every path records it, including the
			// German fallback.
			localization = instance;
			if (lang == "Russian")
			{
				activeTable = russian;
				return;
			}
			if (lang == "English")
			{
				activeTable = english;
				return;
			}
			if (lang == "Turkish")
			{
				activeTable = turkish;
				return;
			}
			// Fallback for every language name not matched above.
			activeTable = german;
		}

		/// <summary>
		/// element must match the parameter list of Localization.AddWord, here the key followed by
		/// the text. AccessTools.Method finds the method by name even when it is not public.
		/// </summary>
		public static void AddWord(object[] element)
		{
			MethodInfo method = AccessTools.Method(typeof(Localization), "AddWord");
			method.Invoke(localization, element);
		}

		/// <summary>
		/// Registers one word for each English key, using the active table's text when the key
		/// exists there and the English text otherwise. For example, with Russian active,
		/// "enemy_flyingeyeblue_ge" is added as "Сглаз".
		/// </summary>
		public static void UpdateDictionary()
		{
			string missingWords = "Missing Words:";
			foreach (KeyValuePair<string, string> item in english)
			{
				if (activeTable.ContainsKey(item.Key))
				{
					AddWord(new object[]
					{
						item.Key,
						activeTable[item.Key]
					});
					// Skips the English fallback below once the translated text has been added.
					continue;
				}
				// This line is reached only when the active table lacks the key, and the English
				// value is used instead.
				AddWord(new object[]
				{
					item.Key,
					item.Value
				});
				missingWords += item.Key;
			}
		}

		/// <summary>
		/// Runs on every SetupLanguage call, so the words are added again after each language
		/// change.
		/// </summary>
		[HarmonyPatch(typeof(Localization), "SetupLanguage")]
		public static class GELocalizationPatch
		{
			/// <summary>
			/// Harmony fills __instance and language by parameter name. Because this is a postfix,
			/// the words are added after the game's own language setup has finished.
			/// </summary>
			public static void Postfix(Localization __instance, string language)
			{
				init(language, __instance);
				UpdateDictionary();
			}
		}
	}
}
