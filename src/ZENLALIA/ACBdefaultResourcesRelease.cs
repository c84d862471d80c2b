/*
 * Supplies a fixed catalog of in-game resources as JSON text, built into the program rather than
 * read from disk or a network. The single static method returns one verbatim string literal with
 * no parsing, no state and no inputs, so each call yields identical text. The JSON holds a
 * "status" field and a "resources" array. Each entry has a name, a version and a list of traits,
 * and most also carry a "context" object and a "metadata" object. Callers must parse the text
 * themselves and decide how to use each entry.
 */
namespace ZENLALIA
{
	/// <summary>
	/// Static and holding no fields, so no instance can be created and no call order or shared
	/// state is involved. The class exists only to host the embedded catalog text and to keep it
	/// apart from the code that parses or uses it.
	/// </summary>
	public static class ACBdefaultResourcesRelease
	{
		/// <summary>
		/// Builds nothing at run time: the result is the literal below, returned as is. Because the
		/// text is fixed at compile time, changing any resource means editing the literal and
		/// rebuilding. The method does not check the JSON, so a malformed edit surfaces only when a
		/// caller parses the result. Entries are not all the same shape. The final "DailyBoost"
		/// entry has only name, version and traits, with no created, available, modified, context
		/// or metadata fields. Any parser reading this text must therefore allow those fields to be
		/// missing.
		/// </summary>
		public static string GetResources()
		{
			// The @ prefix makes this a verbatim literal, so each doubled quote becomes one quote
			// in the returned text. A single unpaired quote added while editing would end the
			// string early and break the build. The text starts with a line break right after the
			// opening quote; JSON parsers skip that leading whitespace. Context blocks are keyed
			// by trait names. An entry tagged "buyable" has a "buyable" block with cost, worth and
			// often requirements, and the requirements name other entries such as "Level_16". In
			// mistake-save blocks with total_mistakes 2, "odds" holds two values split by "|", for
			// example "0.75|0".
			return @"
{
  ""status"": ""OK"",
  ""resources"": [
    {
      ""created"": 1456914280,
      ""available"": 1413763200,
      ""modified"": 1456914280,
      ""name"": ""MistakeInsaneSave_3"",
      ""version"": 475,
      ""traits"": [
        ""non-consumable"",
        ""buyable"",
        ""perk"",
        ""mistake-save"",
        ""MistakeInsaneSave_3""
      ],
      ""context"": {
        ""mistake-save"": {
          ""insanity_modes"": ""insane"",
          ""affected_mistake_type"": ""first"",
          ""total_mistakes"": 1,
          ""odds"": ""1"",
          ""play_session_modes"": ""quick_game,daily_boost,custom_workout"",
          ""energy_modes"": ""free,consumed"",
          ""time_modes"": ""timed,untimed""
        },
        ""buyable"": {
          ""cost"": {
            ""perk_points"": 6
          },
          ""worth"": {
            ""MistakeInsaneSave_3"": 1
          },
          ""requirements"": {
            ""Level_29"": 1
          }
        }
      },
      ""metadata"": {
        ""min_app_version"": ""0.4.20""
      }
    },
    {
      ""created"": 1456914274,
      ""available"": 1413763200,
      ""modified"": 1456914274,
      ""name"": ""MistakeInsaneSave_2"",
      ""version"": 474,
      ""traits"": [
        ""non-consumable"",
        ""buyable"",
        ""perk"",
        ""mistake-save"",
        ""MistakeInsaneSave_2""
      ],
      ""context"": {
        ""mistake-save"": {
          ""insanity_modes"": ""insane"",
          ""affected_mistake_type"": ""first"",
          ""total_mistakes"": 1,
          ""odds"": ""0.5"",
          ""play_session_modes"": ""quick_game,daily_boost,custom_workout"",
          ""energy_modes"": ""free,consumed"",
          ""time_modes"": ""timed,untimed""
        },
        ""buyable"": {
          ""cost"": {
            ""perk_points"": 4
          },
          ""worth"": {
            ""MistakeInsaneSave_2"": 1
          },
          ""requirements"": {
            ""Level_21"": 1
          }
        }
      },
      ""metadata"": {
        ""min_app_version"": ""0.4.20""
      }
    },
    {
      ""created"": 1456914260,
      ""available"": 1413763200,
      ""modified"": 1456914260,
      ""name"": ""MistakeInsaneSave_1"",
      ""version"": 471,
      ""traits"": [
        ""non-consumable"",
        ""buyable"",
        ""perk"",
        ""mistake-save"",
        ""valuable"",
        ""MistakeInsaneSave_1""
      ],
      ""context"": {
        ""mistake-save"": {
          ""insanity_modes"": ""insane"",
          ""affected_mistake_type"": ""first"",
          ""total_mistakes"": 1,
          ""odds"": ""0.25"",
          ""play_session_modes"": ""quick_game,daily_boost,custom_workout"",
          ""energy_modes"": ""free,consumed"",
          ""time_modes"": ""timed,untimed""
        },
        ""valuable"": {
          ""worth"": {
            ""MistakeInsaneSave_1"": 1
          },
          ""requirements"": {
            ""Level_16"": 1
          }
        },
        ""buyable"": {
          ""cost"": {
            ""perk_points"": 0
          },
          ""worth"": {
            ""MistakeInsaneSave_1"": 1
          },
          ""requirements"": {
            ""Level_16"": 1
          }
        }
      },
      ""metadata"": {
        ""min_app_version"": ""0.4.20""
      }
    },
    {
      ""created"": 1473281838,
      ""available"": 1473206400,
      ""modified"": 1473281838,
      ""name"": ""UnlimitedEnergyDay_2016_09_08"",
      ""version"": 655,
      ""traits"": [
        ""valuable"",
        ""consumable"",
        ""expiring-access"",
        ""free-energy"",
        ""UnlimitedEnergyDay_2016_09_08""
      ],
      ""context"": {
        ""expiring-access"": {
          ""features"": ""energy,free-energy"",
          ""start-date"": 1473336000,
          ""expiration-date"": 1473426000
        },
        ""valuable"": {
          ""worth"": {
            ""UnlimitedEnergyDay_2016_09_08"": 1
          }
        }
      },
      ""metadata"": {
        ""min_app_version"": ""2.5.0""
      }
    },
    {
      ""created"": 1459880500,
      ""available"": 1459036800,
      ""modified"": 1459880500,
      ""name"": ""WheelOfColors"",
      ""version"": 548,
      ""traits"": [
        ""non-consumable"",
        ""minigame"",
        ""WheelOfColors"",
        ""premium-game""
      ],
      ""context"": {},
      ""metadata"": {
        ""min_app_version"": ""2.0.7""
      }
    },
    {
      ""created"": 1456914149,
      ""available"": 1413763200,
      ""modified"": 1456914149,
      ""name"": ""TopView"",
      ""version"": 422,
      ""traits"": [
        ""non-consumable"",
        ""buyable"",
        ""minigame"",
        ""TopView""
      ],
      ""context"": {
        ""buyable"": {
          ""cost"": {
            ""tokens"": 12000
          },
          ""worth"": {
            ""TopView"": 1
          }
        }
      },
      ""metadata"": {
        ""min_app_version"": ""0.4.20""
      }
    },
    {
      ""created"": 1456914199,
      ""available"": 1413763200,
      ""modified"": 1456914199,
      ""name"": ""LabelIt"",
      ""version"": 445,
      ""traits"": [
        ""non-consumable"",
        ""buyable"",
        ""minigame"",
        ""LabelIt""
      ],
      ""context"": {
        ""buyable"": {
          ""cost"": {
            ""tokens"": 12000
          },
          ""worth"": {
            ""LabelIt"": 1
          }
        }
      },
      ""metadata"": {
        ""min_app_version"": ""0.4.20""
      }
    },
    {
      ""created"": 1456914236,
      ""available"": 1413763200,
      ""modified"": 1456914236,
      ""name"": ""EnergyExtension"",
      ""version"": 461,
      ""traits"": [
        ""non-consumable"",
        ""iap"",
        ""EnergyExtension""
      ],
      ""context"": {
        ""iap"": {
          ""iap_id"": ""com.fendenor.clkwrkbrain.energyextension"",
          ""worth"": {
            ""EnergyExtension"": 1
          }
        }
      },
      ""metadata"": {
        ""min_app_version"": ""0.4.20""
      }
    },
    {
      ""created"": 1469452076,
      ""available"": 1458518400,
      ""modified"": 1469452076,
      ""name"": ""FreePass_promo_15"",
      ""version"": 645,
      ""traits"": [
        ""non-consumable"",
        ""iap"",
        ""FreePass_promo_15""
      ],
      ""context"": {
        ""iap"": {
          ""iap_id"": ""com.fendenor.clkwrkbrain.freepass_promo_15"",
          ""worth"": {
            ""FreePass_promo_15"": 1,
            ""Stats"": 1,
            ""FreePass"": 1
          }
        }
      },
      ""metadata"": {
        ""min_app_version"": ""2.0.7""
      }
    },
    {
      ""created"": 1456914169,
      ""available"": 1413763200,
      ""modified"": 1456914169,
      ""name"": ""EnergyRefill"",
      ""version"": 432,
      ""traits"": [
        ""iap"",
        ""consumable"",
        ""EnergyRefill""
      ],
      ""context"": {
        ""iap"": {
          ""iap_id"": ""com.fendenor.clkwrkbrain.energyrefill"",
          ""worth"": {
            ""EnergyRefill"": 1
          }
        }
      },
      ""metadata"": {
        ""min_app_version"": ""0.4.20""
      }
    },
    {
      ""created"": 1456914141,
      ""available"": 1413763200,
      ""modified"": 1456914141,
      ""name"": ""FBConnectReward"",
      ""version"": 419,
      ""traits"": [
        ""non-consumable"",
        ""valuable"",
        ""force-unique"",
        ""action-reward"",
        ""FBConnectReward""
      ],
      ""context"": {
        ""valuable"": {
          ""worth"": {
            ""FBConnectReward"": 1,
            ""tokens"": 2000
          }
        }
      },
      ""metadata"": {
        ""min_app_version"": ""0.4.20""
      }
    },
    {
      ""created"": 1456914112,
      ""available"": 1413763200,
      ""modified"": 1456914112,
      ""name"": ""MistakeRegularSave_3"",
      ""version"": 404,
      ""traits"": [
        ""non-consumable"",
        ""buyable"",
        ""perk"",
        ""mistake-save"",
        ""MistakeRegularSave_3""
      ],
      ""context"": {
        ""mistake-save"": {
          ""insanity_modes"": ""normal"",
          ""affected_mistake_type"": ""first"",
          ""total_mistakes"": 2,
          ""odds"": ""0.75|0"",
          ""play_session_modes"": ""quick_game,daily_boost,custom_workout"",
          ""energy_modes"": ""free,consumed"",
          ""time_modes"": ""timed,untimed""
        },
        ""buyable"": {
          ""cost"": {
            ""perk_points"": 4
          },
          ""worth"": {
            ""MistakeRegularSave_3"": 1
          },
          ""requirements"": {
            ""Level_16"": 1
          }
        }
      },
      ""metadata"": {
        ""min_app_version"": ""0.4.20""
      }
    },
    {
      ""created"": 1469449335,
      ""available"": 1467331200,
      ""modified"": 1469449335,
      ""name"": ""WordLength"",
      ""version"": 629,
      ""traits"": [
        ""non-consumable"",
        ""minigame"",
        ""WordLength"",
        ""premium-game"",
        ""premium-legacy-free""
      ],
      ""context"": {},
      ""metadata"": {
        ""min_app_version"": ""2.6.0""
      }
    },
    {
      ""created"": 1456914351,
      ""available"": 1413763200,
      ""modified"": 1456914351,
      ""name"": ""TokensDuplicator"",
      ""version"": 485,
      ""traits"": [
        ""non-consumable"",
        ""iap"",
        ""tokens-store"",
        ""TokensDuplicator""
      ],
      ""context"": {
        ""iap"": {
          ""iap_id"": ""com.fendenor.clkwrkbrain.duplicator"",
          ""worth"": {
            ""TokensDuplicator"": 1
          }
        }
      },
      ""metadata"": {
        ""min_app_version"": ""0.4.20""
      }
    },
    {
      ""created"": 1456914075,
      ""available"": 1413763200,
      ""modified"": 1456914075,
      ""name"": ""GamePack4"",
      ""version"": 392,
      ""traits"": [
        ""non-consumable"",
        ""iap"",
        ""legacy-item"",
        ""GamePack4""
      ],
      ""context"": {
        ""iap"": {
          ""iap_id"": ""com.fendenor.clkwrkbrain.gamepack4"",
          ""worth"": {
            ""LogicTiles"": 1,
            ""GamePack4"": 1,
            ""SpeedMatch"": 1
          }
        }
      },
      ""metadata"": {
        ""min_app_version"": ""0.4.20""
      }
    },
    {
      ""created"": 1469449338,
      ""available"": 1467331200,
      ""modified"": 1469449338,
      ""name"": ""MissingTiles"",
      ""version"": 631,
      ""traits"": [
        ""non-consumable"",
        ""minigame"",
        ""MissingTiles"",
        ""premium-game"",
        ""premium-legacy-free""
      ],
      ""context"": {},
      ""metadata"": {
        ""min_app_version"": ""2.6.0""
      }
    },
    {
      ""created"": 1456914232,
      ""available"": 1454889600,
      ""modified"": 1456914232,
      ""name"": ""MatchingEnds"",
      ""version"": 459,
      ""traits"": [
        ""non-consumable"",
        ""minigame"",
        ""MatchingEnds"",
        ""premium-game""
      ],
      ""context"": {},
      ""metadata"": {
        ""min_app_version"": ""2.0.5""
      }
    },
    {
      ""created"": 1459516635,
      ""available"": 1459036800,
      ""modified"": 1459516635,
      ""name"": ""GamePack0"",
      ""version"": 516,
      ""traits"": [
        ""non-consumable"",
        ""legacy-item"",
        ""valuable"",
        ""GamePack0""
      ],
      ""context"": {
        ""valuable"": {
          ""worth"": {
            ""Anagram"": 1,
            ""ChaseTheNumbers"": 1,
            ""ScrollingSilhouettes"": 1,
            ""GamePack0"": 1,
            ""MissingTiles"": 1
          }
        }
      },
      ""metadata"": {
        ""min_app_version"": ""2.0.7""
      }
    },
    {
      ""created"": 1456914061,
      ""available"": 1413763200,
      ""modified"": 1456914061,
      ""name"": ""GamePack1"",
      ""version"": 386,
      ""traits"": [
        ""GamePack1"",
        ""non-consumable"",
        ""iap"",
        ""legacy-item""
      ],
      ""context"": {
        ""iap"": {
          ""iap_id"": ""com.fendenor.clkwrkbrain.gamepack1"",
          ""worth"": {
            ""Sculpt"": 1,
            ""WordLength"": 1,
            ""GamePack1"": 1
          }
        }
      },
      ""metadata"": {
        ""min_app_version"": ""0.4.20""
      }
    },
    {
      ""created"": 1463139891,
      ""available"": 1413763200,
      ""modified"": 1463139891,
      ""name"": ""Level_8"",
      ""version"": 612,
      ""traits"": [
        ""non-consumable"",
        ""valuable"",
        ""force-unique"",
        ""level"",
        ""Level_8""
      ],
      ""context"": {
        ""valuable"": {
          ""worth"": {
            ""Level_8"": 1,
            ""perk_points"": 1,
            ""FreeEnergyRefill"": 1,
            ""tokens"": 410
          }
        }
      },
      ""metadata"": {
        ""min_app_version"": ""0.4.20""
      }
    },
    {
      ""created"": 1469452067,
      ""available"": 1458518400,
      ""modified"": 1469452067,
      ""name"": ""FreePass_promo_70"",
      ""version"": 639,
      ""traits"": [
        ""non-consumable"",
        ""iap"",
        ""FreePass_promo_70""
      ],
      ""context"": {
        ""iap"": {
          ""iap_id"": ""com.fendenor.clkwrkbrain.freepass_promo_70"",
          ""worth"": {
            ""FreePass_promo_70"": 1,
            ""Stats"": 1,
            ""FreePass"": 1
          }
        }
      },
      ""metadata"": {
        ""min_app_version"": ""2.0.7""
      }
    },
    {
      ""created"": 1459959823,
      ""available"": 1413763200,
      ""modified"": 1459959823,
      ""name"": ""TimeExtraSecondsEnd_3"",
      ""version"": 561,
      ""traits"": [
        ""non-consumable"",
        ""buyable"",
        ""perk"",
        ""time-extension-end"",
        ""TimeExtraSecondsEnd_3""
      ],
      ""context"": {
        ""time-extension-end"": {
          ""time_bonus"": 8,
          ""odds"": ""0.75"",
          ""play_session_modes"": ""quick_game,daily_boost,custom_workout"",
          ""energy_modes"": ""free,consumed"",
          ""time_modes"": ""timed""
        },
        ""buyable"": {
          ""cost"": {
            ""perk_points"": 4
          },
          ""worth"": {
            ""TimeExtraSecondsEnd_3"": 1
          },
          ""requirements"": {
            ""Level_11"": 1
          }
        }
      },
      ""metadata"": {
        ""min_app_version"": ""0.4.20""
      }
    },
    {
      ""created"": 1459959824,
      ""available"": 1413763200,
      ""modified"": 1459959824,
      ""name"": ""TimeExtraSecondsEnd_2"",
      ""version"": 562,
      ""traits"": [
        ""non-consumable"",
        ""buyable"",
        ""perk"",
        ""time-extension-end"",
        ""TimeExtraSecondsEnd_2""
      ],
      ""context"": {
        ""time-extension-end"": {
          ""time_bonus"": 5,
          ""odds"": ""0.55"",
          ""play_session_modes"": ""quick_game,daily_boost,custom_workout"",
          ""energy_modes"": ""free,consumed"",
          ""time_modes"": ""timed""
        },
        ""buyable"": {
          ""cost"": {
            ""perk_points"": 3
          },
          ""worth"": {
            ""TimeExtraSecondsEnd_2"": 1
          },
          ""requirements"": {
            ""Level_5"": 1
          }
        }
      },
      ""metadata"": {
        ""min_app_version"": ""0.4.20""
      }
    },
    {
      ""created"": 1459959818,
      ""available"": 1413763200,
      ""modified"": 1459959818,
      ""name"": ""TimeExtraSecondsEnd_4"",
      ""version"": 558,
      ""traits"": [
        ""non-consumable"",
        ""buyable"",
        ""perk"",
        ""TimeExtraSecondsEnd_4"",
        ""time-extension-end""
      ],
      ""context"": {
        ""time-extension-end"": {
          ""time_bonus"": 8,
          ""odds"": ""1"",
          ""play_session_modes"": ""quick_game,daily_boost,custom_workout"",
          ""energy_modes"": ""free,consumed"",
          ""time_modes"": ""timed""
        },
        ""buyable"": {
          ""cost"": {
            ""perk_points"": 5
          },
          ""worth"": {
            ""TimeExtraSecondsEnd_4"": 1
          },
          ""requirements"": {
            ""Level_17"": 1
          }
        }
      },
      ""metadata"": {
        ""min_app_version"": ""0.4.20""
      }
    },
    {
      ""created"": 1458156747,
      ""available"": 1457827200,
      ""modified"": 1458156747,
      ""name"": ""Level_2"",
      ""version"": 508,
      ""traits"": [
        ""non-consumable"",
        ""valuable"",
        ""force-unique"",
        ""level"",
        ""Level_2""
      ],
      ""context"": {
        ""valuable"": {
          ""worth"": {
            ""perk_points"": 1,
            ""Level_2"": 1,
            ""FreeEnergyRefill"": 1,
            ""tokens"": 250
          }
        }
      },
      ""metadata"": {
        ""min_app_version"": ""2.0.6""
      }
    },
    {
      ""created"": 1463139882,
      ""available"": 1413763200,
      ""modified"": 1463139882,
      ""name"": ""Level_3"",
      ""version"": 607,
      ""traits"": [
        ""non-consumable"",
        ""valuable"",
        ""force-unique"",
        ""level"",
        ""Level_3""
      ],
      ""context"": {
        ""valuable"": {
          ""worth"": {
            ""perk_points"": 1,
            ""Level_3"": 1,
            ""FreeEnergyRefill"": 1,
            ""tokens"": 270
          }
        }
      },
      ""metadata"": {
        ""min_app_version"": ""0.4.20""
      }
    },
    {
      ""created"": 1463139880,
      ""available"": 1413763200,
      ""modified"": 1463139880,
      ""name"": ""Level_4"",
      ""version"": 606,
      ""traits"": [
        ""non-consumable"",
        ""valuable"",
        ""force-unique"",
        ""level"",
        ""Level_4""
      ],
      ""context"": {
        ""valuable"": {
          ""worth"": {
            ""Level_4"": 1,
            ""FreeEnergyRefill"": 1,
            ""tokens"": 290,
            ""perk_points"": 1
          }
        }
      },
      ""metadata"": {
        ""min_app_version"": ""0.4.20""
      }
    },
    {
      ""created"": 1463139886,
      ""available"": 1413763200,
      ""modified"": 1463139886,
      ""name"": ""Level_5"",
      ""version"": 609,
      ""traits"": [
        ""non-consumable"",
        ""valuable"",
        ""force-unique"",
        ""level"",
        ""Level_5""
      ],
      ""context"": {
        ""valuable"": {
          ""worth"": {
            ""perk_points"": 1,
            ""FreeEnergyRefill"": 1,
            ""perk_inventory_slots"": 1,
            ""tokens"": 320,
            ""Level_5"": 1
          }
        }
      },
      ""metadata"": {
        ""min_app_version"": ""0.4.20""
      }
    },
    {
      ""created"": 1463139884,
      ""available"": 1413763200,
      ""modified"": 1463139884,
      ""name"": ""Level_6"",
      ""version"": 608,
      ""traits"": [
        ""non-consumable"",
        ""valuable"",
        ""force-unique"",
        ""level"",
        ""Level_6""
      ],
      ""context"": {
        ""valuable"": {
          ""worth"": {
            ""perk_points"": 1,
            ""FreeEnergyRefill"": 1,
            ""tokens"": 350,
            ""Level_6"": 1
          }
        }
      },
      ""metadata"": {
        ""min_app_version"": ""0.4.20""
      }
    },
    {
      ""created"": 1463139893,
      ""available"": 1413763200,
      ""modified"": 1463139893,
      ""name"": ""Level_7"",
      ""version"": 613,
      ""traits"": [
        ""non-consumable"",
        ""valuable"",
        ""force-unique"",
        ""level"",
        ""Level_7""
      ],
      ""context"": {
        ""valuable"": {
          ""worth"": {
            ""ItemPack100"": 1,
            ""perk_points"": 1,
            ""FreeEnergyRefill"": 1,
            ""tokens"": 380,
            ""Level_7"": 1
          }
        }
      },
      ""metadata"": {
        ""min_app_version"": ""0.4.20""
      }
    },
    {
      ""created"": 1456914343,
      ""available"": 1413763200,
      ""modified"": 1456914343,
      ""name"": ""Solo"",
      ""version"": 483,
      ""traits"": [
        ""non-consumable"",
        ""buyable"",
        ""minigame"",
        ""Solo""
      ],
      ""context"": {
        ""buyable"": {
          ""cost"": {
            ""tokens"": 12000
          },
          ""worth"": {
            ""Solo"": 1
          }
        }
      },
      ""metadata"": {
        ""min_app_version"": ""0.4.20""
      }
    },
    {
      ""created"": 1456914220,
      ""available"": 1413763200,
      ""modified"": 1456914220,
      ""name"": ""ItemPack300"",
      ""version"": 454,
      ""traits"": [
        ""non-consumable"",
        ""buyable"",
        ""ItemPack300""
      ],
      ""context"": {
        ""buyable"": {
          ""cost"": {
            ""tokens"": 6000
          },
          ""worth"": {
            ""ItemPack300"": 1
          }
        }
      },
      ""metadata"": {
        ""min_app_version"": ""0.4.20""
      }
    },
    {
      ""created"": 1469451459,
      ""available"": 1458518400,
      ""modified"": 1469451459,
      ""name"": ""MonthlyPass_offer_retained_med"",
      ""version"": 633,
      ""traits"": [
        ""non-consumable"",
        ""offer"",
        ""limited-offer"",
        ""MonthlyPass_offer_retained_med""
      ],
      ""context"": {
        ""offer"": {
          ""item_id"": ""MonthlyPass"",
          ""associated_item_id"": ""MonthlyPass_promo_15"",
          ""discount_type"": ""relative""
        },
        ""limited-offer"": {
          ""duration"": 48,
          ""exp_date"": 0
        }
      },
      ""metadata"": {
        ""min_app_version"": ""2.3.0""
      }
    },
    {
      ""created"": 1469452068,
      ""available"": 1458518400,
      ""modified"": 1469452068,
      ""name"": ""FreePass_promo_80"",
      ""version"": 640,
      ""traits"": [
        ""non-consumable"",
        ""iap"",
        ""FreePass_promo_80""
      ],
      ""context"": {
        ""iap"": {
          ""iap_id"": ""com.fendenor.clkwrkbrain.freepass_promo_80"",
          ""worth"": {
            ""FreePass_promo_80"": 1,
            ""Stats"": 1,
            ""FreePass"": 1
          }
        }
      },
      ""metadata"": {
        ""min_app_version"": ""2.0.7""
      }
    },
    {
      ""created"": 1456914229,
      ""available"": 1413763200,
      ""modified"": 1456914229,
      ""name"": ""FacebookLike"",
      ""version"": 458,
      ""traits"": [
        ""non-consumable"",
        ""FacebookLike"",
        ""valuable"",
        ""force-unique"",
        ""action-reward""
      ],
      ""context"": {
        ""valuable"": {
          ""worth"": {
            ""FacebookLike"": 1,
            ""tokens"": 500
          }
        }
      },
      ""metadata"": {
        ""min_app_version"": ""0.4.20""
      }
    },
    {
      ""created"": 1456914303,
      ""available"": 1413763200,
      ""modified"": 1456914303,
      ""name"": ""Directions"",
      ""version"": 478,
      ""traits"": [
        ""non-consumable"",
        ""buyable"",
        ""minigame"",
        ""Directions""
      ],
      ""context"": {
        ""buyable"": {
          ""cost"": {
            ""tokens"": 12000
          },
          ""worth"": {
            ""Directions"": 1
          }
        }
      },
      ""metadata"": {
        ""min_app_version"": ""0.4.20""
      }
    },
    {
      ""created"": 1456914358,
      ""available"": 1413763200,
      ""modified"": 1456914358,
      ""name"": ""ChaseTheNumbers"",
      ""version"": 487,
      ""traits"": [
        ""non-consumable"",
        ""buyable"",
        ""minigame"",
        ""ChaseTheNumbers""
      ],
      ""context"": {
        ""buyable"": {
          ""cost"": {
            ""tokens"": 12000
          },
          ""worth"": {
            ""ChaseTheNumbers"": 1
          }
        }
      },
      ""metadata"": {
        ""min_app_version"": ""0.4.20""
      }
    },
    {
      ""created"": 1469717145,
      ""available"": 1468540800,
      ""modified"": 1469717145,
      ""name"": ""PremiumVoucherPack20"",
      ""version"": 649,
      ""traits"": [
        ""valuable"",
        ""consumable"",
        ""PremiumVoucherPack20""
      ],
      ""context"": {
        ""valuable"": {
          ""worth"": {
            ""premium_access_voucher"": 20
          }
        }
      },
      ""metadata"": {
        ""min_app_version"": ""2.7.0""
      }
    },
    {
      ""created"": 1476777743,
      ""available"": 1413763200,
      ""modified"": 1476777743,
      ""name"": ""RemoveAds"",
      ""version"": 672,
      ""traits"": [
        ""non-consumable"",
        ""iap"",
        ""RemoveAds""
      ],
      ""context"": {
        ""iap"": {
          ""iap_id"": ""com.fendenor.clkwrkbrain.removeads"",
          ""worth"": {
            ""RemoveAds"": 1
          }
        }
      },
      ""metadata"": {
        ""min_app_version"": ""0.4.20""
      }
    },
    {
      ""created"": 1459959816,
      ""available"": 1457827200,
      ""modified"": 1459959816,
      ""name"": ""ExtraMovesEnd_1"",
      ""version"": 557,
      ""traits"": [
        ""non-consumable"",
        ""perk"",
        ""valuable"",
        ""extra-moves-end"",
        ""ExtraMovesEnd_1""
      ],
      ""context"": {
        ""extra-moves-end"": {
          ""moves_percent"": 0.1,
          ""odds"": ""0.35"",
          ""play_session_modes"": ""quick_game,daily_boost,custom_workout"",
          ""energy_modes"": ""free,consumed"",
          ""time_modes"": ""untimed""
        },
        ""valuable"": {
          ""worth"": {
            ""ExtraMovesEnd_1"": 1
          },
          ""requirements"": {
            ""Level_14"": 1
          }
        }
      },
      ""metadata"": {
        ""min_app_version"": ""2.0.6""
      }
    },
    {
      ""created"": 1456914065,
      ""available"": 1413763200,
      ""modified"": 1456914065,
      ""name"": ""GamePack2"",
      ""version"": 388,
      ""traits"": [
        ""non-consumable"",
        ""iap"",
        ""legacy-item"",
        ""GamePack2""
      ],
      ""context"": {
        ""iap"": {
          ""iap_id"": ""com.fendenor.clkwrkbrain.gamepack2"",
          ""worth"": {
            ""GamePack2"": 1,
            ""TopView"": 1,
            ""Directions"": 1
          }
        }
      },
      ""metadata"": {
        ""min_app_version"": ""0.4.20""
      }
    },
    {
      ""created"": 1459959813,
      ""available"": 1457827200,
      ""modified"": 1459959813,
      ""name"": ""ExtraMovesEnd_3"",
      ""version"": 555,
      ""traits"": [
        ""non-consumable"",
        ""buyable"",
        ""perk"",
        ""extra-moves-end"",
        ""ExtraMovesEnd_3""
      ],
      ""context"": {
        ""extra-moves-end"": {
          ""moves_percent"": 0.2,
          ""odds"": ""0.75"",
          ""play_session_modes"": ""quick_game,daily_boost,custom_workout"",
          ""energy_modes"": ""free,consumed"",
          ""time_modes"": ""untimed""
        },
        ""buyable"": {
          ""cost"": {
            ""perk_points"": 4
          },
          ""worth"": {
            ""ExtraMovesEnd_3"": 1
          },
          ""requirements"": {
            ""Level_24"": 1
          }
        }
      },
      ""metadata"": {
        ""min_app_version"": ""2.0.6""
      }
    },
    {
      ""created"": 1459959811,
      ""available"": 1457827200,
      ""modified"": 1459959811,
      ""name"": ""ExtraMovesEnd_2"",
      ""version"": 554,
      ""traits"": [
        ""non-consumable"",
        ""buyable"",
        ""perk"",
        ""ExtraMovesEnd_2"",
        ""extra-moves-end""
      ],
      ""context"": {
        ""extra-moves-end"": {
          ""moves_percent"": 0.15,
          ""odds"": ""0.65"",
          ""play_session_modes"": ""quick_game,daily_boost,custom_workout"",
          ""energy_modes"": ""free,consumed"",
          ""time_modes"": ""untimed""
        },
        ""buyable"": {
          ""cost"": {
            ""perk_points"": 3
          },
          ""worth"": {
            ""ExtraMovesEnd_2"": 1
          },
          ""requirements"": {
            ""Level_18"": 1
          }
        }
      },
      ""metadata"": {
        ""min_app_version"": ""2.0.6""
      }
    },
    {
      ""created"": 1463139859,
      ""available"": 1413763200,
      ""modified"": 1463139859,
      ""name"": ""Level_18"",
      ""version"": 595,
      ""traits"": [
        ""non-consumable"",
        ""valuable"",
        ""force-unique"",
        ""level"",
        ""Level_18""
      ],
      ""context"": {
        ""valuable"": {
          ""worth"": {
            ""Level_18"": 1,
            ""FreeEnergyRefill"": 1,
            ""perk_inventory_slots"": 1,
            ""tokens"": 1020,
            ""perk_points"": 2
          }
        }
      },
      ""metadata"": {
        ""min_app_version"": ""0.4.20""
      }
    },
    {
      ""created"": 1463139861,
      ""available"": 1413763200,
      ""modified"": 1463139861,
      ""name"": ""Level_19"",
      ""version"": 596,
      ""traits"": [
        ""non-consumable"",
        ""valuable"",
        ""force-unique"",
        ""level"",
        ""Level_19""
      ],
      ""context"": {
        ""valuable"": {
          ""worth"": {
            ""perk_points"": 2,
            ""FreeEnergyRefill"": 1,
            ""Level_19"": 1,
            ""tokens"": 1120
          }
        }
      },
      ""metadata"": {
        ""min_app_version"": ""0.4.20""
      }
    },
    {
      ""created"": 1463139844,
      ""available"": 1413763200,
      ""modified"": 1463139844,
      ""name"": ""Level_14"",
      ""version"": 587,
      ""traits"": [
        ""non-consumable"",
        ""valuable"",
        ""force-unique"",
        ""level"",
        ""Level_14""
      ],
      ""context"": {
        ""valuable"": {
          ""worth"": {
            ""Level_14"": 1,
            ""perk_points"": 2,
            ""FreeEnergyRefill"": 1,
            ""tokens"": 710
          }
        }
      },
      ""metadata"": {
        ""min_app_version"": ""0.4.20""
      }
    },
    {
      ""created"": 1463139887,
      ""available"": 1458518400,
      ""modified"": 1463139887,
      ""name"": ""FreePass_offer_retained_med"",
      ""version"": 610,
      ""traits"": [
        ""non-consumable"",
        ""offer"",
        ""limited-offer"",
        ""FreePass_offer_retained_med""
      ],
      ""context"": {
        ""offer"": {
          ""item_id"": ""FreePass"",
          ""associated_item_id"": ""FreePass_promo_35"",
          ""discount_type"": ""relative""
        },
        ""limited-offer"": {
          ""duration"": 48,
          ""exp_date"": 0
        }
      },
      ""metadata"": {
        ""min_app_version"": ""2.0.7""
      }
    },
    {
      ""created"": 1475556187,
      ""available"": 1473206400,
      ""modified"": 1475556187,
      ""name"": ""DoubleTokensDay_2016_11_09"",
      ""version"": 665,
      ""traits"": [
        ""valuable"",
        ""consumable"",
        ""expiring-access"",
        ""double-tokens"",
        ""DoubleTokensDay_2016_11_09""
      ],
      ""context"": {
        ""expiring-access"": {
          ""features"": ""double-tokens"",
          ""start-date"": 1478692800,
          ""expiration-date"": 1478782800
        },
        ""valuable"": {
          ""worth"": {
            ""DoubleTokensDay_2016_11_09"": 1
          }
        }
      },
      ""metadata"": {
        ""min_app_version"": ""2.5.0""
      }
    },
    {
      ""created"": 1463139857,
      ""available"": 1413763200,
      ""modified"": 1463139857,
      ""name"": ""Level_17"",
      ""version"": 594,
      ""traits"": [
        ""non-consumable"",
        ""valuable"",
        ""force-unique"",
        ""level"",
        ""Level_17""
      ],
      ""context"": {
        ""valuable"": {
          ""worth"": {
            ""perk_points"": 2,
            ""Level_17"": 1,
            ""FreeEnergyRefill"": 1,
            ""tokens"": 930,
            ""ItemPack200"": 1
          }
        }
      },
      ""metadata"": {
        ""min_app_version"": ""0.4.20""
      }
    },
    {
      ""created"": 1463139850,
      ""available"": 1413763200,
      ""modified"": 1463139850,
      ""name"": ""Level_10"",
      ""version"": 590,
      ""traits"": [
        ""non-consumable"",
        ""valuable"",
        ""force-unique"",
        ""level"",
        ""Level_10""
      ],
      ""context"": {
        ""valuable"": {
          ""worth"": {
            ""Level_10"": 1,
            ""FreeEnergyRefill"": 1,
            ""tokens"": 490,
            ""perk_points"": 1
          }
        }
      },
      ""metadata"": {
        ""min_app_version"": ""0.4.20""
      }
    },
    {
      ""created"": 1463139852,
      ""available"": 1413763200,
      ""modified"": 1463139852,
      ""name"": ""Level_11"",
      ""version"": 591,
      ""traits"": [
        ""non-consumable"",
        ""valuable"",
        ""force-unique"",
        ""level"",
        ""Level_11""
      ],
      ""context"": {
        ""valuable"": {
          ""worth"": {
            ""perk_points"": 2,
            ""FreeEnergyRefill"": 1,
            ""Level_11"": 1,
            ""tokens"": 540,
            ""perk_inventory_slots"": 1
          }
        }
      },
      ""metadata"": {
        ""min_app_version"": ""0.4.20""
      }
    },
    {
      ""created"": 1463139841,
      ""available"": 1413763200,
      ""modified"": 1463139841,
      ""name"": ""Level_12"",
      ""version"": 585,
      ""traits"": [
        ""non-consumable"",
        ""valuable"",
        ""force-unique"",
        ""Level_12"",
        ""level""
      ],
      ""context"": {
        ""valuable"": {
          ""worth"": {
            ""perk_points"": 2,
            ""FreeEnergyRefill"": 1,
            ""tokens"": 590,
            ""Level_12"": 1
          }
        }
      },
      ""metadata"": {
        ""min_app_version"": ""0.4.20""
      }
    },
    {
      ""created"": 1476646332,
      ""available"": 1413763200,
      ""modified"": 1476646332,
      ""name"": ""GoogleConnectReward"",
      ""version"": 670,
      ""traits"": [
        ""non-consumable"",
        ""valuable"",
        ""force-unique"",
        ""action-reward"",
        ""GoogleConnectReward""
      ],
      ""context"": {
        ""valuable"": {
          ""worth"": {
            ""tokens"": 2000,
            ""GoogleConnectReward"": 1
          }
        }
      },
      ""metadata"": {
        ""min_app_version"": ""0.4.20""
      }
    },
    {
      ""created"": 1456914116,
      ""available"": 1454889600,
      ""modified"": 1456914116,
      ""name"": ""VideoRelaxedModeReward"",
      ""version"": 406,
      ""traits"": [
        ""valuable"",
        ""action-reward"",
        ""consumable"",
        ""VideoRelaxedModeReward""
      ],
      ""context"": {
        ""valuable"": {
          ""worth"": {
            ""VideoRelaxedModeReward"": 1
          }
        }
      },
      ""metadata"": {
        ""min_app_version"": ""2.0.5""
      }
    },
    {
      ""created"": 1469452062,
      ""available"": 1413763200,
      ""modified"": 1469452062,
      ""name"": ""FreePass"",
      ""version"": 636,
      ""traits"": [
        ""non-consumable"",
        ""iap"",
        ""FreePass""
      ],
      ""context"": {
        ""iap"": {
          ""iap_id"": ""com.fendenor.clkwrkbrain.freepass"",
          ""worth"": {
            ""Stats"": 1,
            ""FreePass"": 1
          }
        }
      },
      ""metadata"": {
        ""min_app_version"": ""0.4.20""
      }
    },
    {
      ""created"": 1459530328,
      ""available"": 1458518400,
      ""modified"": 1459530328,
      ""name"": ""EnergyExtension_offer_retained_low"",
      ""version"": 543,
      ""traits"": [
        ""non-consumable"",
        ""offer"",
        ""limited-offer"",
        ""EnergyExtension_offer_retained_low""
      ],
      ""context"": {
        ""offer"": {
          ""item_id"": ""EnergyExtension"",
          ""associated_item_id"": ""EnergyExtension_promo_50"",
          ""discount_type"": ""relative""
        },
        ""limited-offer"": {
          ""duration"": 2,
          ""exp_date"": 0
        }
      },
      ""metadata"": {
        ""min_app_version"": ""2.0.7""
      }
    },
    {
      ""created"": 1456914079,
      ""available"": 1413763200,
      ""modified"": 1456914079,
      ""name"": ""TellAFriend"",
      ""version"": 394,
      ""traits"": [
        ""valuable"",
        ""action-reward"",
        ""TellAFriend"",
        ""consumable""
      ],
      ""context"": {
        ""valuable"": {
          ""worth"": {
            ""TellAFriend"": 1,
            ""tokens"": 100
          }
        }
      },
      ""metadata"": {
        ""min_app_version"": ""0.4.20""
      }
    },
    {
      ""created"": 1469452065,
      ""available"": 1458518400,
      ""modified"": 1469452065,
      ""name"": ""FreePass_promo_35"",
      ""version"": 638,
      ""traits"": [
        ""non-consumable"",
        ""iap"",
        ""FreePass_promo_35""
      ],
      ""context"": {
        ""iap"": {
          ""iap_id"": ""com.fendenor.clkwrkbrain.freepass_promo_35"",
          ""worth"": {
            ""FreePass_promo_35"": 1,
            ""Stats"": 1,
            ""FreePass"": 1
          }
        }
      },
      ""metadata"": {
        ""min_app_version"": ""2.0.7""
      }
    },
    {
      ""created"": 1456914197,
      ""available"": 1413763200,
      ""modified"": 1456914197,
      ""name"": ""__UserData__"",
      ""version"": 444,
      ""traits"": [
        ""non-consumable"",
        ""__UserData__""
      ],
      ""context"": {},
      ""metadata"": {
        ""visible"": false,
        ""min_app_version"": ""0.4.20""
      }
    },
    {
      ""created"": 1469452074,
      ""available"": 1458518400,
      ""modified"": 1469452074,
      ""name"": ""FreePass_promo_30"",
      ""version"": 644,
      ""traits"": [
        ""non-consumable"",
        ""iap"",
        ""FreePass_promo_30""
      ],
      ""context"": {
        ""iap"": {
          ""iap_id"": ""com.fendenor.clkwrkbrain.freepass_promo_30"",
          ""worth"": {
            ""FreePass_promo_30"": 1,
            ""Stats"": 1,
            ""FreePass"": 1
          }
        }
      },
      ""metadata"": {
        ""min_app_version"": ""2.0.7""
      }
    },
    {
      ""created"": 1459530315,
      ""available"": 1458518400,
      ""modified"": 1459530315,
      ""name"": ""EnergyGenerator"",
      ""version"": 535,
      ""traits"": [
        ""iap"",
        ""consumable"",
        ""EnergyGenerator"",
        ""expiring-access""
      ],
      ""context"": {
        ""expiring-access"": {
          ""features"": ""energy"",
          ""duration"": 24
        },
        ""iap"": {
          ""iap_id"": ""com.fendenor.clkwrkbrain.energygenerator"",
          ""worth"": {
            ""EnergyGenerator"": 1
          }
        }
      },
      ""metadata"": {
        ""min_app_version"": ""2.0.7""
      }
    },
    {
      ""created"": 1456914295,
      ""available"": 1413763200,
      ""modified"": 1456914295,
      ""name"": ""MultiGamePack1"",
      ""version"": 477,
      ""traits"": [
        ""non-consumable"",
        ""iap"",
        ""legacy-item"",
        ""MultiGamePack1""
      ],
      ""context"": {
        ""iap"": {
          ""iap_id"": ""com.fendenor.clkwrkbrain.multigamepack1"",
          ""worth"": {
            ""LogicTiles"": 1,
            ""MultiGamePack1"": 1,
            ""WordLength"": 1,
            ""Anagram"": 1,
            ""SpeedMatch"": 1,
            ""Sculpt"": 1,
            ""ScrollingSilhouettes"": 1,
            ""Directions"": 1,
            ""ChaseTheNumbers"": 1,
            ""MissingTiles"": 1,
            ""WhatHasChanged"": 1,
            ""TopView"": 1,
            ""LabelIt"": 1
          }
        }
      },
      ""metadata"": {
        ""min_app_version"": ""0.4.20""
      }
    },
    {
      ""created"": 1463139839,
      ""available"": 1458518400,
      ""modified"": 1463139839,
      ""name"": ""FreePass_offer_old_players"",
      ""version"": 584,
      ""traits"": [
        ""non-consumable"",
        ""offer"",
        ""FreePass_offer_old_players"",
        ""limited-offer""
      ],
      ""context"": {
        ""offer"": {
          ""item_id"": ""FreePass"",
          ""associated_item_id"": ""FreePass_promo_40"",
          ""discount_type"": ""relative""
        },
        ""limited-offer"": {
          ""duration"": 48,
          ""exp_date"": 0
        }
      },
      ""metadata"": {
        ""min_app_version"": ""2.0.7""
      }
    },
    {
      ""created"": 1473281840,
      ""available"": 1473206400,
      ""modified"": 1473281840,
      ""name"": ""DoubleTokensDay_2016_09_14"",
      ""version"": 656,
      ""traits"": [
        ""valuable"",
        ""consumable"",
        ""expiring-access"",
        ""double-tokens"",
        ""DoubleTokensDay_2016_09_14""
      ],
      ""context"": {
        ""expiring-access"": {
          ""features"": ""double-tokens"",
          ""start-date"": 1473854400,
          ""expiration-date"": 1473944400
        },
        ""valuable"": {
          ""worth"": {
            ""DoubleTokensDay_2016_09_14"": 1
          }
        }
      },
      ""metadata"": {
        ""min_app_version"": ""2.5.0""
      }
    },
    {
      ""created"": 1467813570,
      ""available"": 1467676800,
      ""modified"": 1467813570,
      ""name"": ""FreeEnergyPromo_1"",
      ""version"": 622,
      ""traits"": [
        ""valuable"",
        ""consumable"",
        ""expiring-access"",
        ""FreeEnergyPromo_1"",
        ""free-energy""
      ],
      ""context"": {
        ""expiring-access"": {
          ""features"": ""energy,free-energy"",
          ""start-date"": 1467805803,
          ""expiration-date"": 1467903003
        },
        ""valuable"": {
          ""worth"": {
            ""FreeEnergyPromo_1"": 1
          }
        }
      },
      ""metadata"": {
        ""min_app_version"": ""2.5.0""
      }
    },
    {
      ""created"": 1456914063,
      ""available"": 1413763200,
      ""modified"": 1456914063,
      ""name"": ""RelaxedMode"",
      ""version"": 387,
      ""traits"": [
        ""non-consumable"",
        ""RelaxedMode"",
        ""buyable"",
        ""game-mode""
      ],
      ""context"": {
        ""buyable"": {
          ""cost"": {
            ""tokens"": 12000
          },
          ""worth"": {
            ""RelaxedMode"": 1
          }
        }
      },
      ""metadata"": {
        ""min_app_version"": ""0.4.20""
      }
    },
    {
      ""created"": 1456914246,
      ""available"": 1413763200,
      ""modified"": 1456914246,
      ""name"": ""ScoreSpeedComboMultiplier_1"",
      ""version"": 465,
      ""traits"": [
        ""non-consumable"",
        ""buyable"",
        ""perk"",
        ""valuable"",
        ""in-game-score-speed"",
        ""ScoreSpeedComboMultiplier_1""
      ],
      ""context"": {
        ""in-game-score-speed"": {
          ""score_multiplier"": 1.1,
          ""play_session_modes"": ""quick_game,daily_boost,custom_workout"",
          ""energy_modes"": ""free,consumed"",
          ""time_modes"": ""timed,untimed""
        },
        ""valuable"": {
          ""worth"": {
            ""ScoreSpeedComboMultiplier_1"": 1
          },
          ""requirements"": {
            ""Level_8"": 1
          }
        },
        ""buyable"": {
          ""cost"": {
            ""perk_points"": 0
          },
          ""worth"": {
            ""ScoreSpeedComboMultiplier_1"": 1
          },
          ""requirements"": {
            ""Level_8"": 1
          }
        }
      },
      ""metadata"": {
        ""min_app_version"": ""0.4.20""
      }
    },
    {
      ""created"": 1456914347,
      ""available"": 1413763200,
      ""modified"": 1456914347,
      ""name"": ""tokens"",
      ""version"": 484,
      ""traits"": [
        ""consumable"",
        ""currency"",
        ""tokens""
      ],
      ""context"": {},
      ""metadata"": {
        ""min_app_version"": ""0.4.20""
      }
    },
    {
      ""created"": 1456914238,
      ""available"": 1413763200,
      ""modified"": 1456914238,
      ""name"": ""ScoreSpeedComboMultiplier_3"",
      ""version"": 462,
      ""traits"": [
        ""non-consumable"",
        ""buyable"",
        ""perk"",
        ""ScoreSpeedComboMultiplier_3"",
        ""in-game-score-speed""
      ],
      ""context"": {
        ""in-game-score-speed"": {
          ""score_multiplier"": 1.4,
          ""play_session_modes"": ""quick_game,daily_boost,custom_workout"",
          ""energy_modes"": ""free,consumed"",
          ""time_modes"": ""timed,untimed""
        },
        ""buyable"": {
          ""cost"": {
            ""perk_points"": 4
          },
          ""worth"": {
            ""ScoreSpeedComboMultiplier_3"": 1
          },
          ""requirements"": {
            ""Level_18"": 1
          }
        }
      },
      ""metadata"": {
        ""min_app_version"": ""0.4.20""
      }
    },
    {
      ""created"": 1475556182,
      ""available"": 1473206400,
      ""modified"": 1475556182,
      ""name"": ""DoubleTokensDay_2016_10_26"",
      ""version"": 663,
      ""traits"": [
        ""valuable"",
        ""consumable"",
        ""expiring-access"",
        ""double-tokens"",
        ""DoubleTokensDay_2016_10_26""
      ],
      ""context"": {
        ""expiring-access"": {
          ""features"": ""double-tokens"",
          ""start-date"": 1477483200,
          ""expiration-date"": 1477573200
        },
        ""valuable"": {
          ""worth"": {
            ""DoubleTokensDay_2016_10_26"": 1
          }
        }
      },
      ""metadata"": {
        ""min_app_version"": ""2.5.0""
      }
    },
    {
      ""created"": 1456914185,
      ""available"": 1413763200,
      ""modified"": 1456914185,
      ""name"": ""TokenMultiplier_1"",
      ""version"": 439,
      ""traits"": [
        ""non-consumable"",
        ""buyable"",
        ""perk"",
        ""valuable"",
        ""TokenMultiplier_1"",
        ""end-game-tokens""
      ],
      ""context"": {
        ""end-game-tokens"": {
          ""token_multiplier"": 1.25,
          ""odds"": ""0.25"",
          ""play_session_modes"": ""quick_game,daily_boost,custom_workout"",
          ""energy_modes"": ""free,consumed"",
          ""time_modes"": ""timed,untimed""
        },
        ""valuable"": {
          ""worth"": {
            ""TokenMultiplier_1"": 1
          },
          ""requirements"": {
            ""Level_10"": 1
          }
        },
        ""buyable"": {
          ""cost"": {
            ""perk_points"": 0
          },
          ""worth"": {
            ""TokenMultiplier_1"": 1
          },
          ""requirements"": {
            ""Level_10"": 1
          }
        }
      },
      ""metadata"": {
        ""min_app_version"": ""0.4.20""
      }
    },
    {
      ""created"": 1456914243,
      ""available"": 1413763200,
      ""modified"": 1456914243,
      ""name"": ""ScoreSpeedComboMultiplier_2"",
      ""version"": 464,
      ""traits"": [
        ""non-consumable"",
        ""buyable"",
        ""perk"",
        ""in-game-score-speed"",
        ""ScoreSpeedComboMultiplier_2""
      ],
      ""context"": {
        ""in-game-score-speed"": {
          ""score_multiplier"": 1.2,
          ""play_session_modes"": ""quick_game,daily_boost,custom_workout"",
          ""energy_modes"": ""free,consumed"",
          ""time_modes"": ""timed,untimed""
        },
        ""buyable"": {
          ""cost"": {
            ""perk_points"": 3
          },
          ""worth"": {
            ""ScoreSpeedComboMultiplier_2"": 1
          },
          ""requirements"": {
            ""Level_12"": 1
          }
        }
      },
      ""metadata"": {
        ""min_app_version"": ""0.4.20""
      }
    },
    {
      ""created"": 1459959815,
      ""available"": 1457827200,
      ""modified"": 1459959815,
      ""name"": ""ExtraMovesEnd_4"",
      ""version"": 556,
      ""traits"": [
        ""non-consumable"",
        ""buyable"",
        ""perk"",
        ""extra-moves-end"",
        ""ExtraMovesEnd_4""
      ],
      ""context"": {
        ""extra-moves-end"": {
          ""moves_percent"": 0.35,
          ""odds"": ""1"",
          ""play_session_modes"": ""quick_game,daily_boost,custom_workout"",
          ""energy_modes"": ""free,consumed"",
          ""time_modes"": ""untimed""
        },
        ""buyable"": {
          ""cost"": {
            ""perk_points"": 5
          },
          ""worth"": {
            ""ExtraMovesEnd_4"": 1
          },
          ""requirements"": {
            ""Level_29"": 1
          }
        }
      },
      ""metadata"": {
        ""min_app_version"": ""2.0.6""
      }
    },
    {
      ""created"": 1467973365,
      ""available"": 1467849600,
      ""modified"": 1467973365,
      ""name"": ""UnlimitedEnergyDay_2016_07_08"",
      ""version"": 624,
      ""traits"": [
        ""valuable"",
        ""consumable"",
        ""expiring-access"",
        ""free-energy"",
        ""UnlimitedEnergyDay_2016_07_08""
      ],
      ""context"": {
        ""expiring-access"": {
          ""features"": ""energy,free-energy"",
          ""start-date"": 1467993000,
          ""expiration-date"": 1468083600
        },
        ""valuable"": {
          ""worth"": {
            ""UnlimitedEnergyDay_2016_07_08"": 1
          }
        }
      },
      ""metadata"": {
        ""min_app_version"": ""2.5.0""
      }
    },
    {
      ""created"": 1456914157,
      ""available"": 1413763200,
      ""modified"": 1456914157,
      ""name"": ""WhatHasChanged"",
      ""version"": 426,
      ""traits"": [
        ""non-consumable"",
        ""buyable"",
        ""minigame"",
        ""WhatHasChanged""
      ],
      ""context"": {
        ""buyable"": {
          ""cost"": {
            ""tokens"": 12000
          },
          ""worth"": {
            ""WhatHasChanged"": 1
          }
        }
      },
      ""metadata"": {
        ""min_app_version"": ""0.4.20""
      }
    },
    {
      ""created"": 1463139854,
      ""available"": 1458518400,
      ""modified"": 1463139854,
      ""name"": ""FreePass_offer_old_players_VIP"",
      ""version"": 592,
      ""traits"": [
        ""non-consumable"",
        ""offer"",
        ""limited-offer"",
        ""FreePass_offer_old_players_VIP""
      ],
      ""context"": {
        ""offer"": {
          ""item_id"": ""FreePass"",
          ""associated_item_id"": ""FreePass_promo_60"",
          ""discount_type"": ""relative""
        },
        ""limited-offer"": {
          ""duration"": 48,
          ""exp_date"": 0
        }
      },
      ""metadata"": {
        ""min_app_version"": ""2.0.7""
      }
    },
    {
      ""created"": 1469717142,
      ""available"": 1468540800,
      ""modified"": 1469717142,
      ""name"": ""premium_access_voucher"",
      ""version"": 648,
      ""traits"": [
        ""consumable"",
        ""premium_access_voucher""
      ],
      ""context"": {},
      ""metadata"": {
        ""min_app_version"": ""2.7.0""
      }
    },
    {
      ""created"": 1471956281,
      ""available"": 1458518400,
      ""modified"": 1471956281,
      ""name"": ""FreePass_offer_halfprice_snap_low"",
      ""version"": 652,
      ""traits"": [
        ""non-consumable"",
        ""offer"",
        ""limited-offer"",
        ""FreePass_offer_halfprice_snap_low""
      ],
      ""context"": {
        ""offer"": {
          ""item_id"": ""FreePass"",
          ""associated_item_id"": ""FreePass_promo_50"",
          ""discount_type"": ""relative""
        },
        ""limited-offer"": {
          ""duration"": 1,
          ""exp_date"": 0
        }
      },
      ""metadata"": {
        ""min_app_version"": ""2.0.7""
      }
    },
    {
      ""created"": 1469452064,
      ""available"": 1458518400,
      ""modified"": 1469452064,
      ""name"": ""FreePass_promo_20"",
      ""version"": 637,
      ""traits"": [
        ""non-consumable"",
        ""iap"",
        ""FreePass_promo_20""
      ],
      ""context"": {
        ""iap"": {
          ""iap_id"": ""com.fendenor.clkwrkbrain.freepass_promo_20"",
          ""worth"": {
            ""FreePass_promo_20"": 1,
            ""Stats"": 1,
            ""FreePass"": 1
          }
        }
      },
      ""metadata"": {
        ""min_app_version"": ""2.0.7""
      }
    },
    {
      ""created"": 1463177485,
      ""available"": 1463097600,
      ""modified"": 1463177485,
      ""name"": ""VideoExtraDailyReward"",
      ""version"": 615,
      ""traits"": [
        ""valuable"",
        ""action-reward"",
        ""consumable"",
        ""VideoExtraDailyReward""
      ],
      ""context"": {
        ""valuable"": {
          ""worth"": {
            ""VideoExtraDailyReward"": 1,
            ""tokens"": 120
          }
        }
      },
      ""metadata"": {
        ""min_app_version"": ""2.3.0""
      }
    },
    {
      ""created"": 1466156978,
      ""available"": 1466035200,
      ""modified"": 1466156978,
      ""name"": ""FreePass_offer_halfprice_sale"",
      ""version"": 617,
      ""traits"": [
        ""non-consumable"",
        ""offer"",
        ""limited-offer"",
        ""FreePass_offer_halfprice_sale""
      ],
      ""context"": {
        ""offer"": {
          ""item_id"": ""FreePass"",
          ""associated_item_id"": ""FreePass_promo_50"",
          ""discount_type"": ""relative""
        },
        ""limited-offer"": {
          ""duration"": 48,
          ""exp_date"": 0
        }
      },
      ""metadata"": {
        ""min_app_version"": ""2.0.7""
      }
    },
    {
      ""created"": 1463139876,
      ""available"": 1413763200,
      ""modified"": 1463139876,
      ""name"": ""Level_21"",
      ""version"": 604,
      ""traits"": [
        ""non-consumable"",
        ""valuable"",
        ""force-unique"",
        ""level"",
        ""Level_21""
      ],
      ""context"": {
        ""valuable"": {
          ""worth"": {
            ""Level_21"": 1,
            ""perk_points"": 3,
            ""FreeEnergyRefill"": 1,
            ""tokens"": 1350
          }
        }
      },
      ""metadata"": {
        ""min_app_version"": ""0.4.20""
      }
    },
    {
      ""created"": 1463139873,
      ""available"": 1458518400,
      ""modified"": 1463139873,
      ""name"": ""FreePass_offer_retained_low"",
      ""version"": 602,
      ""traits"": [
        ""non-consumable"",
        ""offer"",
        ""limited-offer"",
        ""FreePass_offer_retained_low""
      ],
      ""context"": {
        ""offer"": {
          ""item_id"": ""FreePass"",
          ""associated_item_id"": ""FreePass_promo_20"",
          ""discount_type"": ""relative""
        },
        ""limited-offer"": {
          ""duration"": 48,
          ""exp_date"": 0
        }
      },
      ""metadata"": {
        ""min_app_version"": ""2.0.7""
      }
    },
    {
      ""created"": 1463139865,
      ""available"": 1413763200,
      ""modified"": 1463139865,
      ""name"": ""Level_23"",
      ""version"": 598,
      ""traits"": [
        ""non-consumable"",
        ""valuable"",
        ""force-unique"",
        ""level"",
        ""Level_23""
      ],
      ""context"": {
        ""valuable"": {
          ""worth"": {
            ""perk_points"": 3,
            ""Level_23"": 1,
            ""FreeEnergyRefill"": 1,
            ""ItemPack300"": 1,
            ""tokens"": 1630
          }
        }
      },
      ""metadata"": {
        ""min_app_version"": ""0.4.20""
      }
    },
    {
      ""created"": 1463139878,
      ""available"": 1413763200,
      ""modified"": 1463139878,
      ""name"": ""Level_22"",
      ""version"": 605,
      ""traits"": [
        ""non-consumable"",
        ""valuable"",
        ""force-unique"",
        ""level"",
        ""Level_22""
      ],
      ""context"": {
        ""valuable"": {
          ""worth"": {
            ""perk_points"": 3,
            ""Level_22"": 1,
            ""FreeEnergyRefill"": 1,
            ""tokens"": 1490
          }
        }
      },
      ""metadata"": {
        ""min_app_version"": ""0.4.20""
      }
    },
    {
      ""created"": 1463139869,
      ""available"": 1413763200,
      ""modified"": 1463139869,
      ""name"": ""Level_25"",
      ""version"": 600,
      ""traits"": [
        ""non-consumable"",
        ""valuable"",
        ""force-unique"",
        ""level"",
        ""Level_25""
      ],
      ""context"": {
        ""valuable"": {
          ""worth"": {
            ""Level_25"": 1,
            ""FreeEnergyRefill"": 1,
            ""tokens"": 1970,
            ""perk_points"": 3
          }
        }
      },
      ""metadata"": {
        ""min_app_version"": ""0.4.20""
      }
    },
    {
      ""created"": 1463139867,
      ""available"": 1413763200,
      ""modified"": 1463139867,
      ""name"": ""Level_24"",
      ""version"": 599,
      ""traits"": [
        ""non-consumable"",
        ""valuable"",
        ""force-unique"",
        ""level"",
        ""Level_24""
      ],
      ""context"": {
        ""valuable"": {
          ""worth"": {
            ""perk_points"": 3,
            ""FreeEnergyRefill"": 1,
            ""Level_24"": 1,
            ""tokens"": 1800
          }
        }
      },
      ""metadata"": {
        ""min_app_version"": ""0.4.20""
      }
    },
    {
      ""created"": 1463139832,
      ""available"": 1413936000,
      ""modified"": 1463139832,
      ""name"": ""Level_27"",
      ""version"": 580,
      ""traits"": [
        ""non-consumable"",
        ""valuable"",
        ""force-unique"",
        ""level"",
        ""Level_27""
      ],
      ""context"": {
        ""valuable"": {
          ""worth"": {
            ""perk_points"": 3,
            ""FreeEnergyRefill"": 1,
            ""Level_27"": 1,
            ""tokens"": 2390
          }
        }
      },
      ""metadata"": {
        ""min_app_version"": ""0.4.20""
      }
    },
    {
      ""created"": 1463139871,
      ""available"": 1413849600,
      ""modified"": 1463139871,
      ""name"": ""Level_26"",
      ""version"": 601,
      ""traits"": [
        ""non-consumable"",
        ""valuable"",
        ""force-unique"",
        ""level"",
        ""Level_26""
      ],
      ""context"": {
        ""valuable"": {
          ""worth"": {
            ""perk_points"": 3,
            ""FreeEnergyRefill"": 1,
            ""tokens"": 2170,
            ""Level_26"": 1
          }
        }
      },
      ""metadata"": {
        ""min_app_version"": ""0.4.20""
      }
    },
    {
      ""created"": 1463139837,
      ""available"": 1414108800,
      ""modified"": 1463139837,
      ""name"": ""Level_29"",
      ""version"": 583,
      ""traits"": [
        ""non-consumable"",
        ""valuable"",
        ""force-unique"",
        ""level"",
        ""Level_29""
      ],
      ""context"": {
        ""valuable"": {
          ""worth"": {
            ""Level_29"": 1,
            ""perk_points"": 3,
            ""FreeEnergyRefill"": 1,
            ""tokens"": 2890
          }
        }
      },
      ""metadata"": {
        ""min_app_version"": ""0.4.20""
      }
    },
    {
      ""created"": 1463139833,
      ""available"": 1414022400,
      ""modified"": 1463139833,
      ""name"": ""Level_28"",
      ""version"": 581,
      ""traits"": [
        ""non-consumable"",
        ""valuable"",
        ""force-unique"",
        ""level"",
        ""Level_28""
      ],
      ""context"": {
        ""valuable"": {
          ""worth"": {
            ""Level_28"": 1,
            ""FreeEnergyRefill"": 1,
            ""tokens"": 2620,
            ""perk_points"": 3
          }
        }
      },
      ""metadata"": {
        ""min_app_version"": ""0.4.20""
      }
    },
    {
      ""created"": 1456914202,
      ""available"": 1456358400,
      ""modified"": 1456914202,
      ""name"": ""InitialInventoryReward"",
      ""version"": 446,
      ""traits"": [
        ""non-consumable"",
        ""valuable"",
        ""force-unique"",
        ""InitialInventoryReward""
      ],
      ""context"": {
        ""valuable"": {
          ""worth"": {
            ""InitialInventoryReward"": 1,
            ""perk_inventory_slots"": 1
          }
        }
      },
      ""metadata"": {
        ""min_app_version"": ""2.0.5""
      }
    },
    {
      ""created"": 1459880503,
      ""available"": 1459036800,
      ""modified"": 1459880503,
      ""name"": ""ScrambledWords"",
      ""version"": 550,
      ""traits"": [
        ""non-consumable"",
        ""minigame"",
        ""ScrambledWords"",
        ""premium-game""
      ],
      ""context"": {},
      ""metadata"": {
        ""min_app_version"": ""2.0.7""
      }
    },
    {
      ""created"": 1456914113,
      ""available"": 1413763200,
      ""modified"": 1456914113,
      ""name"": ""MistakeRegularSave_1"",
      ""version"": 405,
      ""traits"": [
        ""non-consumable"",
        ""buyable"",
        ""perk"",
        ""mistake-save"",
        ""valuable"",
        ""MistakeRegularSave_1""
      ],
      ""context"": {
        ""mistake-save"": {
          ""insanity_modes"": ""normal"",
          ""affected_mistake_type"": ""first"",
          ""total_mistakes"": 1,
          ""odds"": ""0.25"",
          ""play_session_modes"": ""quick_game,daily_boost,custom_workout"",
          ""energy_modes"": ""free,consumed"",
          ""time_modes"": ""timed,untimed""
        },
        ""valuable"": {
          ""worth"": {
            ""MistakeRegularSave_1"": 1
          },
          ""requirements"": {
            ""Level_4"": 1
          }
        },
        ""buyable"": {
          ""cost"": {
            ""perk_points"": 0
          },
          ""worth"": {
            ""MistakeRegularSave_1"": 1
          },
          ""requirements"": {
            ""Level_4"": 1
          }
        }
      },
      ""metadata"": {
        ""min_app_version"": ""0.4.20""
      }
    },
    {
      ""created"": 1456914110,
      ""available"": 1413763200,
      ""modified"": 1456914110,
      ""name"": ""MistakeRegularSave_2"",
      ""version"": 403,
      ""traits"": [
        ""non-consumable"",
        ""buyable"",
        ""perk"",
        ""mistake-save"",
        ""MistakeRegularSave_2""
      ],
      ""context"": {
        ""mistake-save"": {
          ""insanity_modes"": ""normal"",
          ""affected_mistake_type"": ""first"",
          ""total_mistakes"": 2,
          ""odds"": ""0.5|0"",
          ""play_session_modes"": ""quick_game,daily_boost,custom_workout"",
          ""energy_modes"": ""free,consumed"",
          ""time_modes"": ""timed,untimed""
        },
        ""buyable"": {
          ""cost"": {
            ""perk_points"": 3
          },
          ""worth"": {
            ""MistakeRegularSave_2"": 1
          },
          ""requirements"": {
            ""Level_9"": 1
          }
        }
      },
      ""metadata"": {
        ""min_app_version"": ""0.4.20""
      }
    },
    {
      ""created"": 1459516665,
      ""available"": 1458518400,
      ""modified"": 1459516665,
      ""name"": ""EnergyExtension_promo_50"",
      ""version"": 526,
      ""traits"": [
        ""non-consumable"",
        ""iap"",
        ""EnergyExtension_promo_50""
      ],
      ""context"": {
        ""iap"": {
          ""iap_id"": ""com.fendenor.clkwrkbrain.energyextension_promo_50"",
          ""worth"": {
            ""EnergyExtension_promo_50"": 1,
            ""EnergyExtension"": 1
          }
        }
      },
      ""metadata"": {
        ""min_app_version"": ""2.0.7""
      }
    },
    {
      ""created"": 1456914066,
      ""available"": 1413763200,
      ""modified"": 1456914066,
      ""name"": ""MistakeRegularSave_4"",
      ""version"": 389,
      ""traits"": [
        ""non-consumable"",
        ""buyable"",
        ""MistakeRegularSave_4"",
        ""perk"",
        ""mistake-save""
      ],
      ""context"": {
        ""mistake-save"": {
          ""insanity_modes"": ""normal"",
          ""affected_mistake_type"": ""first"",
          ""total_mistakes"": 2,
          ""odds"": ""1|0.25"",
          ""play_session_modes"": ""quick_game,daily_boost,custom_workout"",
          ""energy_modes"": ""free,consumed"",
          ""time_modes"": ""timed,untimed""
        },
        ""buyable"": {
          ""cost"": {
            ""perk_points"": 5
          },
          ""worth"": {
            ""MistakeRegularSave_4"": 1
          },
          ""requirements"": {
            ""Level_22"": 1
          }
        }
      },
      ""metadata"": {
        ""min_app_version"": ""0.4.20""
      }
    },
    {
      ""created"": 1456914178,
      ""available"": 1413763200,
      ""modified"": 1456914178,
      ""name"": ""VideoTokenReward"",
      ""version"": 436,
      ""traits"": [
        ""valuable"",
        ""action-reward"",
        ""consumable"",
        ""tokens-store"",
        ""VideoTokenReward"",
        ""free-tokens""
      ],
      ""context"": {
        ""valuable"": {
          ""worth"": {
            ""tokens"": 75,
            ""VideoTokenReward"": 1
          }
        }
      },
      ""metadata"": {
        ""min_app_version"": ""0.4.20""
      }
    },
    {
      ""created"": 1463139863,
      ""available"": 1458518400,
      ""modified"": 1463139863,
      ""name"": ""FreePass_offer_retained_high"",
      ""version"": 597,
      ""traits"": [
        ""non-consumable"",
        ""offer"",
        ""FreePass_offer_retained_high"",
        ""limited-offer""
      ],
      ""context"": {
        ""offer"": {
          ""item_id"": ""FreePass"",
          ""associated_item_id"": ""FreePass_promo_40"",
          ""discount_type"": ""relative""
        },
        ""limited-offer"": {
          ""duration"": 48,
          ""exp_date"": 0
        }
      },
      ""metadata"": {
        ""min_app_version"": ""2.0.7""
      }
    },
    {
      ""created"": 1475556184,
      ""available"": 1473206400,
      ""modified"": 1475556184,
      ""name"": ""UnlimitedEnergyDay_2016_11_02"",
      ""version"": 664,
      ""traits"": [
        ""valuable"",
        ""consumable"",
        ""expiring-access"",
        ""free-energy"",
        ""UnlimitedEnergyDay_2016_11_02""
      ],
      ""context"": {
        ""expiring-access"": {
          ""features"": ""energy,free-energy"",
          ""start-date"": 1478088000,
          ""expiration-date"": 1478178000
        },
        ""valuable"": {
          ""worth"": {
            ""UnlimitedEnergyDay_2016_11_02"": 1
          }
        }
      },
      ""metadata"": {
        ""min_app_version"": ""2.5.0""
      }
    },
    {
      ""created"": 1475556177,
      ""available"": 1473206400,
      ""modified"": 1475556177,
      ""name"": ""DoubleTokensDay_2016_10_12"",
      ""version"": 661,
      ""traits"": [
        ""valuable"",
        ""consumable"",
        ""expiring-access"",
        ""double-tokens"",
        ""DoubleTokensDay_2016_10_12""
      ],
      ""context"": {
        ""expiring-access"": {
          ""features"": ""double-tokens"",
          ""start-date"": 1476273600,
          ""expiration-date"": 1476363600
        },
        ""valuable"": {
          ""worth"": {
            ""DoubleTokensDay_2016_10_12"": 1
          }
        }
      },
      ""metadata"": {
        ""min_app_version"": ""2.5.0""
      }
    },
    {
      ""created"": 1456914121,
      ""available"": 1413763200,
      ""modified"": 1456914121,
      ""name"": ""TwitterFollow"",
      ""version"": 409,
      ""traits"": [
        ""non-consumable"",
        ""valuable"",
        ""force-unique"",
        ""action-reward"",
        ""TwitterFollow""
      ],
      ""context"": {
        ""valuable"": {
          ""worth"": {
            ""tokens"": 500,
            ""TwitterFollow"": 1
          }
        }
      },
      ""metadata"": {
        ""min_app_version"": ""0.4.20""
      }
    },
    {
      ""created"": 1458156760,
      ""available"": 1457827200,
      ""modified"": 1458156760,
      ""name"": ""Level2ForcedXPReward"",
      ""version"": 514,
      ""traits"": [
        ""non-consumable"",
        ""valuable"",
        ""force-unique"",
        ""Level2ForcedXPReward""
      ],
      ""context"": {
        ""valuable"": {
          ""worth"": {
            ""Level2ForcedXPReward"": 1
          }
        }
      },
      ""metadata"": {
        ""min_app_version"": ""2.0.6""
      }
    },
    {
      ""created"": 1456914182,
      ""available"": 1413763200,
      ""modified"": 1456914182,
      ""name"": ""TokenMultiplier_2"",
      ""version"": 438,
      ""traits"": [
        ""non-consumable"",
        ""buyable"",
        ""perk"",
        ""TokenMultiplier_2"",
        ""end-game-tokens""
      ],
      ""context"": {
        ""end-game-tokens"": {
          ""token_multiplier"": 1.4,
          ""odds"": ""0.4"",
          ""play_session_modes"": ""quick_game,daily_boost,custom_workout"",
          ""energy_modes"": ""free,consumed"",
          ""time_modes"": ""timed,untimed""
        },
        ""buyable"": {
          ""cost"": {
            ""perk_points"": 5
          },
          ""worth"": {
            ""TokenMultiplier_2"": 1
          },
          ""requirements"": {
            ""Level_20"": 1
          }
        }
      },
      ""metadata"": {
        ""min_app_version"": ""0.4.20""
      }
    },
    {
      ""created"": 1456914194,
      ""available"": 1413763200,
      ""modified"": 1456914194,
      ""name"": ""TokenMultiplier_3"",
      ""version"": 443,
      ""traits"": [
        ""non-consumable"",
        ""buyable"",
        ""perk"",
        ""TokenMultiplier_3"",
        ""end-game-tokens""
      ],
      ""context"": {
        ""end-game-tokens"": {
          ""token_multiplier"": 1.5,
          ""odds"": ""0.55"",
          ""play_session_modes"": ""quick_game,daily_boost,custom_workout"",
          ""energy_modes"": ""free,consumed"",
          ""time_modes"": ""timed,untimed""
        },
        ""buyable"": {
          ""cost"": {
            ""perk_points"": 10
          },
          ""worth"": {
            ""TokenMultiplier_3"": 1
          },
          ""requirements"": {
            ""Level_25"": 1
          }
        }
      },
      ""metadata"": {
        ""min_app_version"": ""0.4.20""
      }
    },
    {
      ""created"": 1469452061,
      ""available"": 1460592000,
      ""modified"": 1469452061,
      ""name"": ""MonthlyPass"",
      ""version"": 635,
      ""traits"": [
        ""iap"",
        ""consumable"",
        ""expiring-access"",
        ""MonthlyPass""
      ],
      ""context"": {
        ""expiring-access"": {
          ""features"": ""energy,premium,stats"",
          ""duration"": 720
        },
        ""iap"": {
          ""iap_id"": ""com.fendenor.clkwrkbrain.monthlypass"",
          ""worth"": {
            ""MonthlyPass"": 1
          }
        }
      },
      ""metadata"": {
        ""min_app_version"": ""2.3.0""
      }
    },
    {
      ""created"": 1469452070,
      ""available"": 1458518400,
      ""modified"": 1469452070,
      ""name"": ""FreePass_promo_50"",
      ""version"": 641,
      ""traits"": [
        ""non-consumable"",
        ""iap"",
        ""FreePass_promo_50""
      ],
      ""context"": {
        ""iap"": {
          ""iap_id"": ""com.fendenor.clkwrkbrain.freepass_promo_50"",
          ""worth"": {
            ""Stats"": 1,
            ""FreePass_promo_50"": 1,
            ""FreePass"": 1
          }
        }
      },
      ""metadata"": {
        ""min_app_version"": ""2.0.7""
      }
    },
    {
      ""created"": 1469832745,
      ""available"": 1468972800,
      ""modified"": 1469832745,
      ""name"": ""FreeEnergyUnitRefill"",
      ""version"": 651,
      ""traits"": [
        ""action-reward"",
        ""consumable"",
        ""FreeEnergyUnitRefill""
      ],
      ""context"": {},
      ""metadata"": {
        ""min_app_version"": ""2.7.0""
      }
    },
    {
      ""created"": 1456914353,
      ""available"": 1413763200,
      ""modified"": 1456914353,
      ""name"": ""CustomWorkout"",
      ""version"": 486,
      ""traits"": [
        ""non-consumable"",
        ""buyable"",
        ""game-mode"",
        ""CustomWorkout""
      ],
      ""context"": {
        ""buyable"": {
          ""cost"": {
            ""tokens"": 5000
          },
          ""worth"": {
            ""CustomWorkout"": 1
          }
        }
      },
      ""metadata"": {
        ""min_app_version"": ""0.4.20""
      }
    },
    {
      ""created"": 1469717139,
      ""available"": 1468540800,
      ""modified"": 1469717139,
      ""name"": ""relaxed_mode_voucher"",
      ""version"": 647,
      ""traits"": [
        ""consumable"",
        ""relaxed_mode_voucher""
      ],
      ""context"": {},
      ""metadata"": {
        ""min_app_version"": ""2.7.0""
      }
    },
    {
      ""created"": 1456914172,
      ""available"": 1413763200,
      ""modified"": 1456914172,
      ""name"": ""TokensBox"",
      ""version"": 434,
      ""traits"": [
        ""iap"",
        ""consumable"",
        ""tokens-store"",
        ""TokensBox""
      ],
      ""context"": {
        ""iap"": {
          ""iap_id"": ""com.fendenor.clkwrkbrain.tokensbundle3"",
          ""worth"": {
            ""TokensBox"": 1,
            ""tokens"": 55000
          }
        }
      },
      ""metadata"": {
        ""min_app_version"": ""0.4.20""
      }
    },
    {
      ""created"": 1456914105,
      ""available"": 1413763200,
      ""modified"": 1456914105,
      ""name"": ""FacebookShare"",
      ""version"": 400,
      ""traits"": [
        ""valuable"",
        ""action-reward"",
        ""consumable"",
        ""FacebookShare""
      ],
      ""context"": {
        ""valuable"": {
          ""worth"": {
            ""FacebookShare"": 1,
            ""tokens"": 50
          }
        }
      },
      ""metadata"": {
        ""min_app_version"": ""0.4.20""
      }
    },
    {
      ""created"": 1456914204,
      ""available"": 1413763200,
      ""modified"": 1456914204,
      ""name"": ""TokensPiggy"",
      ""version"": 447,
      ""traits"": [
        ""iap"",
        ""consumable"",
        ""tokens-store"",
        ""TokensPiggy""
      ],
      ""context"": {
        ""iap"": {
          ""iap_id"": ""com.fendenor.clkwrkbrain.tokensbundle2"",
          ""worth"": {
            ""TokensPiggy"": 1,
            ""tokens"": 30000
          }
        }
      },
      ""metadata"": {
        ""min_app_version"": ""0.4.20""
      }
    },
    {
      ""created"": 1463139848,
      ""available"": 1414195200,
      ""modified"": 1463139848,
      ""name"": ""Level_30"",
      ""version"": 589,
      ""traits"": [
        ""non-consumable"",
        ""valuable"",
        ""force-unique"",
        ""level"",
        ""Level_30""
      ],
      ""context"": {
        ""valuable"": {
          ""worth"": {
            ""perk_points"": 3,
            ""FreeEnergyRefill"": 1,
            ""tokens"": 3170,
            ""Level_30"": 1
          }
        }
      },
      ""metadata"": {
        ""min_app_version"": ""0.4.20""
      }
    },
    {
      ""created"": 1463139846,
      ""available"": 1413763200,
      ""modified"": 1463139846,
      ""name"": ""Level_15"",
      ""version"": 588,
      ""traits"": [
        ""non-consumable"",
        ""valuable"",
        ""force-unique"",
        ""level"",
        ""Level_15""
      ],
      ""context"": {
        ""valuable"": {
          ""worth"": {
            ""Level_15"": 1,
            ""FreeEnergyRefill"": 1,
            ""tokens"": 770,
            ""perk_points"": 2
          }
        }
      },
      ""metadata"": {
        ""min_app_version"": ""0.4.20""
      }
    },
    {
      ""created"": 1456914170,
      ""available"": 1413763200,
      ""modified"": 1456914170,
      ""name"": ""EnergyReward"",
      ""version"": 433,
      ""traits"": [
        ""valuable"",
        ""force-unique"",
        ""action-reward"",
        ""consumable"",
        ""EnergyReward""
      ],
      ""context"": {
        ""valuable"": {
          ""worth"": {
            ""EnergyReward"": 1
          }
        }
      },
      ""metadata"": {
        ""min_app_version"": ""0.4.20""
      }
    },
    {
      ""created"": 1463139855,
      ""available"": 1413763200,
      ""modified"": 1463139855,
      ""name"": ""Level_16"",
      ""version"": 593,
      ""traits"": [
        ""non-consumable"",
        ""valuable"",
        ""force-unique"",
        ""level"",
        ""Level_16""
      ],
      ""context"": {
        ""valuable"": {
          ""worth"": {
            ""perk_points"": 2,
            ""Level_16"": 1,
            ""FreeEnergyRefill"": 1,
            ""tokens"": 850
          }
        }
      },
      ""metadata"": {
        ""min_app_version"": ""0.4.20""
      }
    },
    {
      ""created"": 1456914174,
      ""available"": 1413763200,
      ""modified"": 1456914174,
      ""name"": ""MistakeScoreBonusFlawless_3"",
      ""version"": 435,
      ""traits"": [
        ""non-consumable"",
        ""buyable"",
        ""perk"",
        ""MistakeScoreBonusFlawless_3"",
        ""in-game-score-mistake""
      ],
      ""context"": {
        ""in-game-score-mistake"": {
          ""score_multiplier"": 2,
          ""score_penalty"": 1.25,
          ""play_session_modes"": ""quick_game,daily_boost,custom_workout"",
          ""energy_modes"": ""free,consumed"",
          ""time_modes"": ""timed,untimed""
        },
        ""buyable"": {
          ""cost"": {
            ""perk_points"": 4
          },
          ""worth"": {
            ""MistakeScoreBonusFlawless_3"": 1
          },
          ""requirements"": {
            ""Level_24"": 1
          }
        }
      },
      ""metadata"": {
        ""min_app_version"": ""0.4.20""
      }
    },
    {
      ""created"": 1458156734,
      ""available"": 1457827200,
      ""modified"": 1458156734,
      ""name"": ""FreeEnergyRefill"",
      ""version"": 501,
      ""traits"": [
        ""valuable"",
        ""consumable"",
        ""FreeEnergyRefill""
      ],
      ""context"": {
        ""valuable"": {
          ""worth"": {
            ""FreeEnergyRefill"": 1
          }
        }
      },
      ""metadata"": {
        ""min_app_version"": ""2.0.6""
      }
    },
    {
      ""created"": 1475556189,
      ""available"": 1473206400,
      ""modified"": 1475556189,
      ""name"": ""UnlimitedEnergyDay_2016_11_16"",
      ""version"": 666,
      ""traits"": [
        ""valuable"",
        ""consumable"",
        ""expiring-access"",
        ""free-energy"",
        ""UnlimitedEnergyDay_2016_11_16""
      ],
      ""context"": {
        ""expiring-access"": {
          ""features"": ""energy,free-energy"",
          ""start-date"": 1479297600,
          ""expiration-date"": 1479387600
        },
        ""valuable"": {
          ""worth"": {
            ""UnlimitedEnergyDay_2016_11_16"": 1
          }
        }
      },
      ""metadata"": {
        ""min_app_version"": ""2.5.0""
      }
    },
    {
      ""created"": 1456914267,
      ""available"": 1454889600,
      ""modified"": 1456914267,
      ""name"": ""Stats"",
      ""version"": 472,
      ""traits"": [
        ""non-consumable"",
        ""buyable"",
        ""Stats""
      ],
      ""context"": {
        ""buyable"": {
          ""cost"": {
            ""tokens"": 20000
          },
          ""worth"": {
            ""Stats"": 1
          }
        }
      },
      ""metadata"": {
        ""min_app_version"": ""2.0.5""
      }
    },
    {
      ""created"": 1463139843,
      ""available"": 1413763200,
      ""modified"": 1463139843,
      ""name"": ""Level_13"",
      ""version"": 586,
      ""traits"": [
        ""non-consumable"",
        ""valuable"",
        ""force-unique"",
        ""level"",
        ""Level_13""
      ],
      ""context"": {
        ""valuable"": {
          ""worth"": {
            ""perk_points"": 2,
            ""CustomWorkout"": 1,
            ""FreeEnergyRefill"": 1,
            ""tokens"": 640,
            ""Level_13"": 1
          }
        }
      },
      ""metadata"": {
        ""min_app_version"": ""0.4.20""
      }
    },
    {
      ""created"": 1472573007,
      ""available"": 1472515200,
      ""modified"": 1472573007,
      ""name"": ""DoubleTokensDay_2016_08_31"",
      ""version"": 654,
      ""traits"": [
        ""valuable"",
        ""consumable"",
        ""expiring-access"",
        ""double-tokens"",
        ""DoubleTokensDay_2016_08_31""
      ],
      ""context"": {
        ""expiring-access"": {
          ""features"": ""double-tokens"",
          ""start-date"": 1472612400,
          ""expiration-date"": 1472698800
        },
        ""valuable"": {
          ""worth"": {
            ""DoubleTokensDay_2016_08_31"": 1
          }
        }
      },
      ""metadata"": {
        ""min_app_version"": ""2.5.0""
      }
    },
    {
      ""created"": 1469452073,
      ""available"": 1458518400,
      ""modified"": 1469452073,
      ""name"": ""FreePass_promo_40"",
      ""version"": 643,
      ""traits"": [
        ""non-consumable"",
        ""iap"",
        ""FreePass_promo_40""
      ],
      ""context"": {
        ""iap"": {
          ""iap_id"": ""com.fendenor.clkwrkbrain.freepass_promo_40"",
          ""worth"": {
            ""Stats"": 1,
            ""FreePass_promo_40"": 1,
            ""FreePass"": 1
          }
        }
      },
      ""metadata"": {
        ""min_app_version"": ""2.0.7""
      }
    },
    {
      ""created"": 1456914241,
      ""available"": 1454889600,
      ""modified"": 1456914241,
      ""name"": ""StatsGift"",
      ""version"": 463,
      ""traits"": [
        ""non-consumable"",
        ""valuable"",
        ""force-unique"",
        ""StatsGift""
      ],
      ""context"": {
        ""valuable"": {
          ""worth"": {
            ""Stats"": 1,
            ""StatsGift"": 1
          }
        }
      },
      ""metadata"": {
        ""min_app_version"": ""2.0.5""
      }
    },
    {
      ""created"": 1469813316,
      ""available"": 1468540800,
      ""modified"": 1469813316,
      ""name"": ""GrandTokenPrize15K"",
      ""version"": 650,
      ""traits"": [
        ""valuable"",
        ""consumable"",
        ""GrandTokenPrize15K""
      ],
      ""context"": {
        ""valuable"": {
          ""worth"": {
            ""tokens"": 15000
          }
        }
      },
      ""metadata"": {
        ""min_app_version"": ""2.7.0""
      }
    },
    {
      ""created"": 1456914363,
      ""available"": 1413763200,
      ""modified"": 1456914363,
      ""name"": ""ScrollingSilhouettes"",
      ""version"": 488,
      ""traits"": [
        ""non-consumable"",
        ""buyable"",
        ""minigame"",
        ""ScrollingSilhouettes""
      ],
      ""context"": {
        ""buyable"": {
          ""cost"": {
            ""tokens"": 12000
          },
          ""worth"": {
            ""ScrollingSilhouettes"": 1
          }
        }
      },
      ""metadata"": {
        ""min_app_version"": ""0.4.20""
      }
    },
    {
      ""created"": 1459880506,
      ""available"": 1459036800,
      ""modified"": 1459880506,
      ""name"": ""SizeMatters"",
      ""version"": 552,
      ""traits"": [
        ""non-consumable"",
        ""minigame"",
        ""SizeMatters"",
        ""premium-game""
      ],
      ""context"": {},
      ""metadata"": {
        ""min_app_version"": ""2.0.7""
      }
    },
    {
      ""created"": 1456914251,
      ""available"": 1413763200,
      ""modified"": 1456914251,
      ""name"": ""perk_inventory_slots"",
      ""version"": 467,
      ""traits"": [
        ""consumable"",
        ""perk_inventory_slots"",
        ""currency""
      ],
      ""context"": {},
      ""metadata"": {
        ""min_app_version"": ""0.4.20""
      }
    },
    {
      ""created"": 1456914153,
      ""available"": 1413763200,
      ""modified"": 1456914153,
      ""name"": ""TokensHandful"",
      ""version"": 424,
      ""traits"": [
        ""iap"",
        ""consumable"",
        ""tokens-store"",
        ""TokensHandful""
      ],
      ""context"": {
        ""iap"": {
          ""iap_id"": ""com.fendenor.clkwrkbrain.tokensbundle1"",
          ""worth"": {
            ""TokensHandful"": 1,
            ""tokens"": 15000
          }
        }
      },
      ""metadata"": {
        ""min_app_version"": ""0.4.20""
      }
    },
    {
      ""created"": 1456914205,
      ""available"": 1413763200,
      ""modified"": 1456914205,
      ""name"": ""VideoEnergyReward"",
      ""version"": 448,
      ""traits"": [
        ""valuable"",
        ""action-reward"",
        ""consumable"",
        ""VideoEnergyReward""
      ],
      ""context"": {
        ""valuable"": {
          ""worth"": {
            ""VideoEnergyReward"": 1
          }
        }
      },
      ""metadata"": {
        ""min_app_version"": ""0.4.20""
      }
    },
    {
      ""created"": 1456914192,
      ""available"": 1413763200,
      ""modified"": 1456914192,
      ""name"": ""MistakeScoreBonusFlawless_1"",
      ""version"": 442,
      ""traits"": [
        ""non-consumable"",
        ""buyable"",
        ""perk"",
        ""valuable"",
        ""in-game-score-mistake"",
        ""MistakeScoreBonusFlawless_1""
      ],
      ""context"": {
        ""in-game-score-mistake"": {
          ""score_multiplier"": 1.5,
          ""score_penalty"": 2,
          ""play_session_modes"": ""quick_game,daily_boost,custom_workout"",
          ""energy_modes"": ""free,consumed"",
          ""time_modes"": ""timed,untimed""
        },
        ""valuable"": {
          ""worth"": {
            ""MistakeScoreBonusFlawless_1"": 1
          },
          ""requirements"": {
            ""Level_12"": 1
          }
        },
        ""buyable"": {
          ""cost"": {
            ""perk_points"": 0
          },
          ""worth"": {
            ""MistakeScoreBonusFlawless_1"": 1
          },
          ""requirements"": {
            ""Level_12"": 1
          }
        }
      },
      ""metadata"": {
        ""min_app_version"": ""0.4.20""
      }
    },
    {
      ""created"": 1456914189,
      ""available"": 1413763200,
      ""modified"": 1456914189,
      ""name"": ""MistakeScoreBonusFlawless_2"",
      ""version"": 441,
      ""traits"": [
        ""non-consumable"",
        ""buyable"",
        ""perk"",
        ""in-game-score-mistake"",
        ""MistakeScoreBonusFlawless_2""
      ],
      ""context"": {
        ""in-game-score-mistake"": {
          ""score_multiplier"": 1.7,
          ""score_penalty"": 1.5,
          ""play_session_modes"": ""quick_game,daily_boost,custom_workout"",
          ""energy_modes"": ""free,consumed"",
          ""time_modes"": ""timed,untimed""
        },
        ""buyable"": {
          ""cost"": {
            ""perk_points"": 3
          },
          ""worth"": {
            ""MistakeScoreBonusFlawless_2"": 1
          },
          ""requirements"": {
            ""Level_18"": 1
          }
        }
      },
      ""metadata"": {
        ""min_app_version"": ""0.4.20""
      }
    },
    {
      ""created"": 1461257891,
      ""available"": 1413763200,
      ""modified"": 1461257891,
      ""name"": ""SingleGameMode"",
      ""version"": 572,
      ""traits"": [
        ""non-consumable"",
        ""game-mode"",
        ""valuable"",
        ""SingleGameMode""
      ],
      ""context"": {
        ""valuable"": {
          ""worth"": {
            ""SingleGameMode"": 1
          }
        }
      },
      ""metadata"": {
        ""min_app_version"": ""0.4.20""
      }
    },
    {
      ""created"": 1473281843,
      ""available"": 1473206400,
      ""modified"": 1473281843,
      ""name"": ""UnlimitedEnergyDay_2016_09_21"",
      ""version"": 657,
      ""traits"": [
        ""valuable"",
        ""consumable"",
        ""expiring-access"",
        ""free-energy"",
        ""UnlimitedEnergyDay_2016_09_21""
      ],
      ""context"": {
        ""expiring-access"": {
          ""features"": ""energy,free-energy"",
          ""start-date"": 1474459200,
          ""expiration-date"": 1474549200
        },
        ""valuable"": {
          ""worth"": {
            ""UnlimitedEnergyDay_2016_09_21"": 1
          }
        }
      },
      ""metadata"": {
        ""min_app_version"": ""2.5.0""
      }
    },
    {
      ""created"": 1469449331,
      ""available"": 1467331200,
      ""modified"": 1469449331,
      ""name"": ""Sculpt"",
      ""version"": 626,
      ""traits"": [
        ""non-consumable"",
        ""Sculpt"",
        ""minigame"",
        ""premium-game"",
        ""premium-legacy-free""
      ],
      ""context"": {},
      ""metadata"": {
        ""min_app_version"": ""2.6.0""
      }
    },
    {
      ""created"": 1459530320,
      ""available"": 1457827200,
      ""modified"": 1459530320,
      ""name"": ""EnergyRefillForBestScore_3"",
      ""version"": 538,
      ""traits"": [
        ""non-consumable"",
        ""buyable"",
        ""perk"",
        ""energy-refill-best-score"",
        ""EnergyRefillForBestScore_3""
      ],
      ""context"": {
        ""energy-refill-best-score"": {
          ""energy_units"": 1,
          ""odds"": ""0.5"",
          ""play_session_modes"": ""quick_game,daily_boost,custom_workout"",
          ""energy_modes"": ""consumed"",
          ""time_modes"": ""timed,untimed""
        },
        ""buyable"": {
          ""cost"": {
            ""perk_points"": 5
          },
          ""worth"": {
            ""EnergyRefillForBestScore_3"": 1
          },
          ""requirements"": {
            ""Level_18"": 1
          }
        }
      },
      ""metadata"": {
        ""min_app_version"": ""2.0.6""
      }
    },
    {
      ""created"": 1459530321,
      ""available"": 1457827200,
      ""modified"": 1459530321,
      ""name"": ""EnergyRefillForBestScore_2"",
      ""version"": 539,
      ""traits"": [
        ""non-consumable"",
        ""buyable"",
        ""perk"",
        ""energy-refill-best-score"",
        ""EnergyRefillForBestScore_2""
      ],
      ""context"": {
        ""energy-refill-best-score"": {
          ""energy_units"": 1,
          ""odds"": ""0.35"",
          ""play_session_modes"": ""quick_game,daily_boost,custom_workout"",
          ""energy_modes"": ""consumed"",
          ""time_modes"": ""timed,untimed""
        },
        ""buyable"": {
          ""cost"": {
            ""perk_points"": 3
          },
          ""worth"": {
            ""EnergyRefillForBestScore_2"": 1
          },
          ""requirements"": {
            ""Level_12"": 1
          }
        }
      },
      ""metadata"": {
        ""min_app_version"": ""2.0.6""
      }
    },
    {
      ""created"": 1463139830,
      ""available"": 1460937600,
      ""modified"": 1463139830,
      ""name"": ""FreePass_offer_zenlalia2_launch"",
      ""version"": 579,
      ""traits"": [
        ""non-consumable"",
        ""offer"",
        ""limited-offer"",
        ""FreePass_offer_zenlalia2_launch""
      ],
      ""context"": {
        ""offer"": {
          ""item_id"": ""FreePass"",
          ""associated_item_id"": ""FreePass_promo_20"",
          ""discount_type"": ""relative""
        },
        ""limited-offer"": {
          ""duration"": 48,
          ""exp_date"": 0
        }
      },
      ""metadata"": {
        ""min_app_version"": ""2.0.7""
      }
    },
    {
      ""created"": 1459530317,
      ""available"": 1457827200,
      ""modified"": 1459530317,
      ""name"": ""EnergyRefillForBestScore_1"",
      ""version"": 536,
      ""traits"": [
        ""non-consumable"",
        ""perk"",
        ""valuable"",
        ""EnergyRefillForBestScore_1"",
        ""energy-refill-best-score""
      ],
      ""context"": {
        ""valuable"": {
          ""worth"": {
            ""EnergyRefillForBestScore_1"": 1
          },
          ""requirements"": {
            ""Level_6"": 1
          }
        },
        ""energy-refill-best-score"": {
          ""energy_units"": 1,
          ""odds"": ""0.2"",
          ""play_session_modes"": ""quick_game,daily_boost,custom_workout"",
          ""energy_modes"": ""consumed"",
          ""time_modes"": ""timed,untimed""
        }
      },
      ""metadata"": {
        ""min_app_version"": ""2.0.6""
      }
    },
    {
      ""created"": 1473281845,
      ""available"": 1473206400,
      ""modified"": 1473281845,
      ""name"": ""DoubleTokensDay_2016_09_28"",
      ""version"": 658,
      ""traits"": [
        ""valuable"",
        ""consumable"",
        ""expiring-access"",
        ""double-tokens"",
        ""DoubleTokensDay_2016_09_28""
      ],
      ""context"": {
        ""expiring-access"": {
          ""features"": ""double-tokens"",
          ""start-date"": 1475064000,
          ""expiration-date"": 1475154000
        },
        ""valuable"": {
          ""worth"": {
            ""DoubleTokensDay_2016_09_28"": 1
          }
        }
      },
      ""metadata"": {
        ""min_app_version"": ""2.5.0""
      }
    },
    {
      ""created"": 1459530334,
      ""available"": 1457827200,
      ""modified"": 1459530334,
      ""name"": ""EnergyRefillForBestScore_4"",
      ""version"": 547,
      ""traits"": [
        ""non-consumable"",
        ""buyable"",
        ""perk"",
        ""energy-refill-best-score"",
        ""EnergyRefillForBestScore_4""
      ],
      ""context"": {
        ""energy-refill-best-score"": {
          ""energy_units"": 1,
          ""odds"": ""0.75"",
          ""play_session_modes"": ""quick_game,daily_boost,custom_workout"",
          ""energy_modes"": ""consumed"",
          ""time_modes"": ""timed,untimed""
        },
        ""buyable"": {
          ""cost"": {
            ""perk_points"": 10
          },
          ""worth"": {
            ""EnergyRefillForBestScore_4"": 1
          },
          ""requirements"": {
            ""Level_25"": 1
          }
        }
      },
      ""metadata"": {
        ""min_app_version"": ""2.0.6""
      }
    },
    {
      ""created"": 1456914235,
      ""available"": 1413763200,
      ""modified"": 1456914235,
      ""name"": ""TokensSafe"",
      ""version"": 460,
      ""traits"": [
        ""iap"",
        ""consumable"",
        ""TokensSafe"",
        ""tokens-store""
      ],
      ""context"": {
        ""iap"": {
          ""iap_id"": ""com.fendenor.clkwrkbrain.tokensbundle4"",
          ""worth"": {
            ""TokensSafe"": 1,
            ""tokens"": 125000
          }
        }
      },
      ""metadata"": {
        ""min_app_version"": ""0.4.20"",
        ""custom"": {
          ""best_value"": ""1""
        }
      }
    },
    {
      ""created"": 1456914257,
      ""available"": 1413763200,
      ""modified"": 1456914257,
      ""name"": ""LogicTiles"",
      ""version"": 470,
      ""traits"": [
        ""non-consumable"",
        ""buyable"",
        ""minigame"",
        ""LogicTiles""
      ],
      ""context"": {
        ""buyable"": {
          ""cost"": {
            ""tokens"": 12000
          },
          ""worth"": {
            ""LogicTiles"": 1
          }
        }
      },
      ""metadata"": {
        ""min_app_version"": ""0.4.20""
      }
    },
    {
      ""created"": 1475556179,
      ""available"": 1473206400,
      ""modified"": 1475556179,
      ""name"": ""UnlimitedEnergyDay_2016_10_19"",
      ""version"": 662,
      ""traits"": [
        ""valuable"",
        ""consumable"",
        ""expiring-access"",
        ""free-energy"",
        ""UnlimitedEnergyDay_2016_10_19""
      ],
      ""context"": {
        ""expiring-access"": {
          ""features"": ""energy,free-energy"",
          ""start-date"": 1476878400,
          ""expiration-date"": 1476968400
        },
        ""valuable"": {
          ""worth"": {
            ""UnlimitedEnergyDay_2016_10_19"": 1
          }
        }
      },
      ""metadata"": {
        ""min_app_version"": ""2.5.0""
      }
    },
    {
      ""created"": 1456914096,
      ""available"": 1413763200,
      ""modified"": 1456914096,
      ""name"": ""RateGame"",
      ""version"": 397,
      ""traits"": [
        ""non-consumable"",
        ""valuable"",
        ""force-unique"",
        ""action-reward"",
        ""RateGame""
      ],
      ""context"": {
        ""valuable"": {
          ""worth"": {
            ""RateGame"": 1,
            ""tokens"": 500
          }
        }
      },
      ""metadata"": {
        ""min_app_version"": ""0.4.20""
      }
    },
    {
      ""created"": 1463139889,
      ""available"": 1458518400,
      ""modified"": 1463139889,
      ""name"": ""FreePass_offer_retained_vhigh"",
      ""version"": 611,
      ""traits"": [
        ""non-consumable"",
        ""offer"",
        ""limited-offer"",
        ""FreePass_offer_retained_vhigh""
      ],
      ""context"": {
        ""offer"": {
          ""item_id"": ""FreePass"",
          ""associated_item_id"": ""FreePass_promo_60"",
          ""discount_type"": ""relative""
        },
        ""limited-offer"": {
          ""duration"": 48,
          ""exp_date"": 0
        }
      },
      ""metadata"": {
        ""min_app_version"": ""2.0.7""
      }
    },
    {
      ""created"": 1469635653,
      ""available"": 1468972800,
      ""modified"": 1469635653,
      ""name"": ""VideoLuckySpinReward"",
      ""version"": 646,
      ""traits"": [
        ""valuable"",
        ""action-reward"",
        ""consumable"",
        ""VideoLuckySpinReward""
      ],
      ""context"": {
        ""valuable"": {
          ""worth"": {
            ""VideoLuckySpinReward"": 1
          }
        }
      },
      ""metadata"": {
        ""min_app_version"": ""2.7.0""
      }
    },
    {
      ""created"": 1469452059,
      ""available"": 1460592000,
      ""modified"": 1469452059,
      ""name"": ""MonthlyPass_promo_15"",
      ""version"": 634,
      ""traits"": [
        ""iap"",
        ""consumable"",
        ""expiring-access"",
        ""MonthlyPass_promo_15""
      ],
      ""context"": {
        ""expiring-access"": {
          ""features"": ""energy,premium,stats"",
          ""duration"": 720
        },
        ""iap"": {
          ""iap_id"": ""com.fendenor.clkwrkbrain.monthlypass_promo_15"",
          ""worth"": {
            ""MonthlyPass_promo_15"": 1
          }
        }
      },
      ""metadata"": {
        ""min_app_version"": ""2.3.0""
      }
    },
    {
      ""created"": 1472042401,
      ""available"": 1471910400,
      ""modified"": 1472042401,
      ""name"": ""UnlimitedEnergyDay_2016_08_24"",
      ""version"": 653,
      ""traits"": [
        ""valuable"",
        ""consumable"",
        ""expiring-access"",
        ""free-energy"",
        ""UnlimitedEnergyDay_2016_08_24""
      ],
      ""context"": {
        ""expiring-access"": {
          ""features"": ""energy,free-energy"",
          ""start-date"": 1472043600,
          ""expiration-date"": 1472130000
        },
        ""valuable"": {
          ""worth"": {
            ""UnlimitedEnergyDay_2016_08_24"": 1
          }
        }
      },
      ""metadata"": {
        ""min_app_version"": ""2.5.0""
      }
    },
    {
      ""created"": 1456914133,
      ""available"": 1413763200,
      ""modified"": 1456914133,
      ""name"": ""perk_points"",
      ""version"": 416,
      ""traits"": [
        ""consumable"",
        ""currency"",
        ""perk_points""
      ],
      ""context"": {},
      ""metadata"": {
        ""min_app_version"": ""0.4.20""
      }
    },
    {
      ""created"": 1456914254,
      ""available"": 1413763200,
      ""modified"": 1456914254,
      ""name"": ""SpeedMatch"",
      ""version"": 469,
      ""traits"": [
        ""non-consumable"",
        ""buyable"",
        ""minigame"",
        ""SpeedMatch""
      ],
      ""context"": {
        ""buyable"": {
          ""cost"": {
            ""tokens"": 12000
          },
          ""worth"": {
            ""SpeedMatch"": 1
          }
        }
      },
      ""metadata"": {
        ""min_app_version"": ""0.4.20""
      }
    },
    {
      ""created"": 1456914072,
      ""available"": 1413763200,
      ""modified"": 1456914072,
      ""name"": ""GamePack3"",
      ""version"": 391,
      ""traits"": [
        ""non-consumable"",
        ""iap"",
        ""legacy-item"",
        ""GamePack3""
      ],
      ""context"": {
        ""iap"": {
          ""iap_id"": ""com.fendenor.clkwrkbrain.gamepack3"",
          ""worth"": {
            ""WhatHasChanged"": 1,
            ""GamePack3"": 1,
            ""LabelIt"": 1
          }
        }
      },
      ""metadata"": {
        ""min_app_version"": ""0.4.20""
      }
    },
    {
      ""created"": 1456914376,
      ""available"": 1413763200,
      ""modified"": 1456914376,
      ""name"": ""ItemPack100"",
      ""version"": 490,
      ""traits"": [
        ""non-consumable"",
        ""buyable"",
        ""ItemPack100""
      ],
      ""context"": {
        ""buyable"": {
          ""cost"": {
            ""tokens"": 2000
          },
          ""worth"": {
            ""ItemPack100"": 1
          }
        }
      },
      ""metadata"": {
        ""min_app_version"": ""0.4.20""
      }
    },
    {
      ""created"": 1476777685,
      ""available"": 1413763200,
      ""modified"": 1476777685,
      ""name"": ""AccountReward"",
      ""version"": 671,
      ""traits"": [
        ""non-consumable"",
        ""valuable"",
        ""force-unique"",
        ""action-reward"",
        ""AccountReward""
      ],
      ""context"": {
        ""valuable"": {
          ""worth"": {
            ""AccountReward"": 1,
            ""tokens"": 2000
          }
        }
      },
      ""metadata"": {
        ""min_app_version"": ""0.4.20""
      }
    },
    {
      ""created"": 1475246003,
      ""available"": 1458518400,
      ""modified"": 1475246003,
      ""name"": ""FreePass_offer_999_sale"",
      ""version"": 659,
      ""traits"": [
        ""non-consumable"",
        ""offer"",
        ""limited-offer"",
        ""FreePass_offer_999_sale""
      ],
      ""context"": {
        ""offer"": {
          ""item_id"": ""FreePass"",
          ""associated_item_id"": ""FreePass_promo_60"",
          ""discount_type"": ""relative""
        },
        ""limited-offer"": {
          ""duration"": 0.5,
          ""exp_date"": 0
        }
      },
      ""metadata"": {
        ""min_app_version"": ""2.0.7""
      }
    },
    {
      ""created"": 1461258778,
      ""available"": 1413763200,
      ""modified"": 1461258778,
      ""name"": ""xp"",
      ""version"": 573,
      ""traits"": [
        ""consumable"",
        ""xp""
      ],
      ""context"": {},
      ""metadata"": {
        ""min_app_version"": ""0.4.20""
      }
    },
    {
      ""created"": 1469449286,
      ""available"": 1413763200,
      ""modified"": 1469449286,
      ""name"": ""ForcedVideoEnergyReward"",
      ""version"": 625,
      ""traits"": [
        ""valuable"",
        ""action-reward"",
        ""consumable"",
        ""ForcedVideoEnergyReward""
      ],
      ""context"": {
        ""valuable"": {
          ""worth"": {
            ""ForcedVideoEnergyReward"": 1
          }
        }
      },
      ""metadata"": {
        ""min_app_version"": ""2.6.0""
      }
    },
    {
      ""created"": 1463139874,
      ""available"": 1413763200,
      ""modified"": 1463139874,
      ""name"": ""Level_20"",
      ""version"": 603,
      ""traits"": [
        ""non-consumable"",
        ""valuable"",
        ""force-unique"",
        ""level"",
        ""Level_20""
      ],
      ""context"": {
        ""valuable"": {
          ""worth"": {
            ""Level_20"": 1,
            ""RelaxedMode"": 1,
            ""FreeEnergyRefill"": 1,
            ""tokens"": 1230,
            ""perk_points"": 3
          }
        }
      },
      ""metadata"": {
        ""min_app_version"": ""0.4.20""
      }
    },
    {
      ""created"": 1475663014,
      ""available"": 1473206400,
      ""modified"": 1475663014,
      ""name"": ""UnlimitedEnergyDay_2016_11_30"",
      ""version"": 669,
      ""traits"": [
        ""valuable"",
        ""consumable"",
        ""expiring-access"",
        ""free-energy"",
        ""UnlimitedEnergyDay_2016_11_30""
      ],
      ""context"": {
        ""expiring-access"": {
          ""features"": ""energy,free-energy"",
          ""start-date"": 1480507200,
          ""expiration-date"": 1480597200
        },
        ""valuable"": {
          ""worth"": {
            ""UnlimitedEnergyDay_2016_11_30"": 1
          }
        }
      },
      ""metadata"": {
        ""min_app_version"": ""2.5.0""
      }
    },
    {
      ""created"": 1459959821,
      ""available"": 1456444800,
      ""modified"": 1459959821,
      ""name"": ""TimeExtraSecondsEnd_1"",
      ""version"": 560,
      ""traits"": [
        ""non-consumable"",
        ""perk"",
        ""valuable"",
        ""time-extension-end"",
        ""TimeExtraSecondsEnd_1""
      ],
      ""context"": {
        ""valuable"": {
          ""worth"": {
            ""TimeExtraSecondsEnd_1"": 1
          }
        },
        ""time-extension-end"": {
          ""time_bonus"": 5,
          ""odds"": ""0.35"",
          ""play_session_modes"": ""quick_game,daily_boost,custom_workout"",
          ""energy_modes"": ""free,consumed"",
          ""time_modes"": ""timed""
        }
      },
      ""metadata"": {
        ""min_app_version"": ""2.0.5""
      }
    },
    {
      ""created"": 1456914164,
      ""available"": 1413763200,
      ""modified"": 1456914164,
      ""name"": ""FeedbackSurvey"",
      ""version"": 430,
      ""traits"": [
        ""non-consumable"",
        ""valuable"",
        ""force-unique"",
        ""action-reward"",
        ""FeedbackSurvey""
      ],
      ""context"": {
        ""valuable"": {
          ""worth"": {
            ""tokens"": 500,
            ""FeedbackSurvey"": 1
          }
        }
      },
      ""metadata"": {
        ""min_app_version"": ""0.4.20""
      }
    },
    {
      ""created"": 1463139895,
      ""available"": 1413763200,
      ""modified"": 1463139895,
      ""name"": ""Level_9"",
      ""version"": 614,
      ""traits"": [
        ""non-consumable"",
        ""valuable"",
        ""force-unique"",
        ""level"",
        ""Level_9""
      ],
      ""context"": {
        ""valuable"": {
          ""worth"": {
            ""Level_9"": 1,
            ""FreeEnergyRefill"": 1,
            ""tokens"": 450,
            ""perk_points"": 1
          }
        }
      },
      ""metadata"": {
        ""min_app_version"": ""0.4.20""
      }
    },
    {
      ""created"": 1475660416,
      ""available"": 1473206400,
      ""modified"": 1475660416,
      ""name"": ""UnlimitedEnergyDay_2016_10_05"",
      ""version"": 668,
      ""traits"": [
        ""valuable"",
        ""consumable"",
        ""expiring-access"",
        ""free-energy"",
        ""UnlimitedEnergyDay_2016_10_05""
      ],
      ""context"": {
        ""expiring-access"": {
          ""features"": ""energy,free-energy"",
          ""start-date"": 1475668800,
          ""expiration-date"": 1475758800
        },
        ""valuable"": {
          ""worth"": {
            ""UnlimitedEnergyDay_2016_10_05"": 1
          }
        }
      },
      ""metadata"": {
        ""min_app_version"": ""2.5.0""
      }
    },
    {
      ""created"": 1467813572,
      ""available"": 1467676800,
      ""modified"": 1467813572,
      ""name"": ""DoubleTokensPromo_1"",
      ""version"": 623,
      ""traits"": [
        ""valuable"",
        ""consumable"",
        ""expiring-access"",
        ""DoubleTokensPromo_1"",
        ""double-tokens""
      ],
      ""context"": {
        ""expiring-access"": {
          ""features"": ""double-tokens"",
          ""start-date"": 1467805803,
          ""expiration-date"": 1467903003
        },
        ""valuable"": {
          ""worth"": {
            ""DoubleTokensPromo_1"": 1
          }
        }
      },
      ""metadata"": {
        ""min_app_version"": ""2.5.0""
      }
    },
    {
      ""created"": 1463139828,
      ""available"": 1458518400,
      ""modified"": 1463139828,
      ""name"": ""FreePass_offer_bought_monthlyPremium"",
      ""version"": 578,
      ""traits"": [
        ""non-consumable"",
        ""offer"",
        ""limited-offer"",
        ""FreePass_offer_bought_monthlyPremium""
      ],
      ""context"": {
        ""offer"": {
          ""item_id"": ""FreePass"",
          ""associated_item_id"": ""FreePass_promo_60"",
          ""discount_type"": ""relative""
        },
        ""limited-offer"": {
          ""duration"": 48,
          ""exp_date"": 0
        }
      },
      ""metadata"": {
        ""min_app_version"": ""2.0.7""
      }
    },
    {
      ""created"": 1463139835,
      ""available"": 1458518400,
      ""modified"": 1463139835,
      ""name"": ""FreePass_offer_bought_extension"",
      ""version"": 582,
      ""traits"": [
        ""non-consumable"",
        ""FreePass_offer_bought_extension"",
        ""offer"",
        ""limited-offer""
      ],
      ""context"": {
        ""offer"": {
          ""item_id"": ""FreePass"",
          ""associated_item_id"": ""FreePass_promo_60"",
          ""discount_type"": ""relative""
        },
        ""limited-offer"": {
          ""duration"": 48,
          ""exp_date"": 0
        }
      },
      ""metadata"": {
        ""min_app_version"": ""2.0.7""
      }
    },
    {
      ""created"": 1456914167,
      ""available"": 1413763200,
      ""modified"": 1456914167,
      ""name"": ""ItemPack200"",
      ""version"": 431,
      ""traits"": [
        ""non-consumable"",
        ""buyable"",
        ""ItemPack200""
      ],
      ""context"": {
        ""buyable"": {
          ""cost"": {
            ""tokens"": 4000
          },
          ""worth"": {
            ""ItemPack200"": 1
          }
        }
      },
      ""metadata"": {
        ""min_app_version"": ""0.4.20""
      }
    },
    {
      ""created"": 1456914268,
      ""available"": 1413763200,
      ""modified"": 1456914268,
      ""name"": ""Anagram"",
      ""version"": 473,
      ""traits"": [
        ""non-consumable"",
        ""buyable"",
        ""minigame"",
        ""Anagram""
      ],
      ""context"": {
        ""buyable"": {
          ""cost"": {
            ""tokens"": 12000
          },
          ""worth"": {
            ""Anagram"": 1
          }
        }
      },
      ""metadata"": {
        ""min_app_version"": ""0.4.20""
      }
    },
    {
      ""created"": 1456914123,
      ""available"": 1413763200,
      ""modified"": 1456914123,
      ""name"": ""WatchCredits"",
      ""version"": 410,
      ""traits"": [
        ""non-consumable"",
        ""valuable"",
        ""force-unique"",
        ""action-reward"",
        ""WatchCredits""
      ],
      ""context"": {
        ""valuable"": {
          ""worth"": {
            ""WatchCredits"": 1,
            ""tokens"": 50
          }
        }
      },
      ""metadata"": {
        ""min_app_version"": ""0.4.20""
      }
    },
    {
      ""created"": 1475556192,
      ""available"": 1473206400,
      ""modified"": 1475556192,
      ""name"": ""DoubleTokensDay_2016_11_23"",
      ""version"": 667,
      ""traits"": [
        ""valuable"",
        ""consumable"",
        ""expiring-access"",
        ""double-tokens"",
        ""DoubleTokensDay_2016_11_23""
      ],
      ""context"": {
        ""expiring-access"": {
          ""features"": ""double-tokens"",
          ""start-date"": 1479902400,
          ""expiration-date"": 1479992400
        },
        ""valuable"": {
          ""worth"": {
            ""DoubleTokensDay_2016_11_23"": 1
          }
        }
      },
      ""metadata"": {
        ""min_app_version"": ""2.5.0""
      }
    },
    {
      ""created"": 1469452071,
      ""available"": 1458518400,
      ""modified"": 1469452071,
      ""name"": ""FreePass_promo_60"",
      ""version"": 642,
      ""traits"": [
        ""non-consumable"",
        ""iap"",
        ""FreePass_promo_60""
      ],
      ""context"": {
        ""iap"": {
          ""iap_id"": ""com.fendenor.clkwrkbrain.freepass_promo_60"",
          ""worth"": {
            ""FreePass_promo_60"": 1,
            ""Stats"": 1,
            ""FreePass"": 1
          }
        }
      },
      ""metadata"": {
        ""min_app_version"": ""2.0.7""
      }
    },
    {
      ""name"": ""DailyBoost"",
      ""version"": 1,
      ""traits"": [
        ""non-consumable"",
        ""DailyBoost""
      ]
    }
  ]
}";
		}
	}
}
