/*
 * Supplies a fixed catalogue of resources as JSON text, built into the program as one string
 * constant. The single static method does no parsing, I/O or caching: it hands back the same
 * literal on every call, and any reader of that text has to decode it. The JSON is an object with
 * a "status" field and a "resources" array. The entries in that array refer to one another by
 * name, through worth maps, requirements and offer item ids. So renaming an entry means updating
 * every place that mentions it.
 */
namespace ZENLALIA
{
	/// <summary>
	/// Holds no fields or state, so the class cannot be instantiated and GetResources can be called
	/// from any thread in any order. Its whole content is the literal returned below. Changing the
	/// catalogue means editing that text by hand: the compiler checks only that the string literal
	/// is well formed, not that the JSON inside it is valid.
	/// </summary>
	public static class ACBdefaultResourcesDev
	{
		/// <summary>
		/// Returns the catalogue text exactly as written, starting with a line break because the
		/// literal opens on the line after @". The result is never null or empty and takes no
		/// input, so there are no argument cases to handle. Entries use a shared shape: numeric
		/// created, available, modified and version fields, a name, and a traits array whose first
		/// element repeats the name (for example "Level_5"). They also carry a context object keyed
		/// by trait names such as "buyable", "valuable", "iap" or "offer", and a metadata object
		/// with a "min_app_version" string.
		/// </summary>
		public static string GetResources ()
		{
			// Inside this verbatim literal every JSON quote is written as two quote characters, so
			// a single quote added during an edit would end the string and stop compilation.
			// Backslashes are not escapes here. The text must also stay valid JSON, since a
			// missing or trailing comma between entries would make it unparseable. In a "buyable"
			// block, "cost" names what is spent, "worth" lists what is granted, and "requirements"
			// lists entries that must already be held; ExtraMovesEnd_2 costs 3 perk_points and
			// requires Level_18. A "valuable" block has no cost, so Level_5 simply grants Level_5
			// 1, perk_inventory_slots 1, perk_points 1, tokens 320 and FreeEnergyRefill 1.
			return
@"
{
  ""status"": ""OK"",
  ""resources"": [
    {
      ""created"": 1458633431,
      ""available"": 1413763200,
      ""modified"": 1458633431,
      ""name"": ""TellAFriend"",
      ""version"": 733,
      ""traits"": [
        ""TellAFriend"",
        ""consumable"",
        ""valuable"",
        ""action-reward""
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
      ""created"": 1456459719,
      ""available"": 1413763200,
      ""modified"": 1456459719,
      ""name"": ""ScoreSpeedComboMultiplier_3"",
      ""version"": 661,
      ""traits"": [
        ""ScoreSpeedComboMultiplier_3"",
        ""non-consumable"",
        ""buyable"",
        ""perk"",
        ""in-game-score-speed""
      ],
      ""context"": {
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
        },
        ""in-game-score-speed"": {
          ""score_multiplier"": 1.4,
          ""play_session_modes"": ""quick_game,daily_boost,custom_workout"",
          ""energy_modes"": ""free,consumed"",
          ""time_modes"": ""timed,untimed""
        }
      },
      ""metadata"": {
        ""min_app_version"": ""0.4.20""
      }
    },
    {
      ""created"": 1467813176,
      ""available"": 1466640000,
      ""modified"": 1467813176,
      ""name"": ""FreeEnergyPromo_1"",
      ""version"": 915,
      ""traits"": [
        ""FreeEnergyPromo_1"",
        ""consumable"",
        ""valuable"",
        ""expiring-access"",
        ""free-energy""
      ],
      ""context"": {
        ""valuable"": {
          ""worth"": {
            ""FreeEnergyPromo_1"": 1
          }
        },
        ""expiring-access"": {
          ""features"": ""energy,free-energy"",
          ""start-date"": 1467805803,
          ""expiration-date"": 1467903003
        }
      },
      ""metadata"": {
        ""min_app_version"": ""2.4.0""
      }
    },
    {
      ""created"": 1466156511,
      ""available"": 1466035200,
      ""modified"": 1466156511,
      ""name"": ""FreePass_offer_halfprice_sale"",
      ""version"": 895,
      ""traits"": [
        ""FreePass_offer_halfprice_sale"",
        ""non-consumable"",
        ""offer"",
        ""limited-offer""
      ],
      ""context"": {
        ""limited-offer"": {
          ""duration"": 48,
          ""exp_date"": 0
        },
        ""offer"": {
          ""item_id"": ""FreePass"",
          ""associated_item_id"": ""FreePass_promo_50"",
          ""discount_type"": ""relative""
        }
      },
      ""metadata"": {
        ""min_app_version"": ""2.0.7""
      }
    },
    {
      ""created"": 1458047844,
      ""available"": 1457827200,
      ""modified"": 1458047844,
      ""name"": ""FreeEnergyRefill"",
      ""version"": 711,
      ""traits"": [
        ""FreeEnergyRefill"",
        ""consumable"",
        ""valuable""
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
      ""created"": 1468493853,
      ""available"": 1458518400,
      ""modified"": 1468493853,
      ""name"": ""FreePass_promo_40"",
      ""version"": 957,
      ""traits"": [
        ""FreePass_promo_40"",
        ""non-consumable"",
        ""iap""
      ],
      ""context"": {
        ""iap"": {
          ""iap_id"": ""com.fendenor.clkwrkbrain.freepass_promo_40"",
          ""worth"": {
            ""Stats"": 1,
            ""FreePass"": 1,
            ""FreePass_promo_40"": 1
          }
        }
      },
      ""metadata"": {
        ""min_app_version"": ""2.0.7""
      }
    },
    {
      ""created"": 1468799733,
      ""available"": 1468540800,
      ""modified"": 1468799733,
      ""name"": ""PremiumGamesSingleVoucher"",
      ""version"": 964,
      ""traits"": [
        ""PremiumGamesSingleVoucher"",
        ""consumable"",
        ""valuable""
      ],
      ""context"": {
        ""valuable"": {
          ""worth"": {
            ""premium_access_voucher"": 1
          }
        }
      },
      ""metadata"": {
        ""min_app_version"": ""2.7.0""
      }
    },
    {
      ""created"": 1458633439,
      ""available"": 1457827200,
      ""modified"": 1458633439,
      ""name"": ""EnergyRefillForBestScore_1"",
      ""version"": 737,
      ""traits"": [
        ""EnergyRefillForBestScore_1"",
        ""non-consumable"",
        ""valuable"",
        ""perk"",
        ""energy-refill-best-score""
      ],
      ""context"": {
        ""energy-refill-best-score"": {
          ""energy_units"": 1,
          ""odds"": ""0.2"",
          ""play_session_modes"": ""quick_game,daily_boost,custom_workout"",
          ""energy_modes"": ""consumed"",
          ""time_modes"": ""timed,untimed""
        },
        ""valuable"": {
          ""worth"": {
            ""EnergyRefillForBestScore_1"": 1
          },
          ""requirements"": {
            ""Level_6"": 1
          }
        }
      },
      ""metadata"": {
        ""min_app_version"": ""2.0.6""
      }
    },
    {
      ""created"": 1459953175,
      ""available"": 1457827200,
      ""modified"": 1459953175,
      ""name"": ""ExtraMovesEnd_1"",
      ""version"": 832,
      ""traits"": [
        ""ExtraMovesEnd_1"",
        ""non-consumable"",
        ""valuable"",
        ""perk"",
        ""extra-moves-end""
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
      ""created"": 1459953170,
      ""available"": 1457827200,
      ""modified"": 1459953170,
      ""name"": ""ExtraMovesEnd_2"",
      ""version"": 829,
      ""traits"": [
        ""ExtraMovesEnd_2"",
        ""non-consumable"",
        ""buyable"",
        ""perk"",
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
      ""created"": 1459953172,
      ""available"": 1457827200,
      ""modified"": 1459953172,
      ""name"": ""ExtraMovesEnd_3"",
      ""version"": 830,
      ""traits"": [
        ""ExtraMovesEnd_3"",
        ""non-consumable"",
        ""buyable"",
        ""perk"",
        ""extra-moves-end""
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
      ""created"": 1459953174,
      ""available"": 1457827200,
      ""modified"": 1459953174,
      ""name"": ""ExtraMovesEnd_4"",
      ""version"": 831,
      ""traits"": [
        ""ExtraMovesEnd_4"",
        ""non-consumable"",
        ""buyable"",
        ""perk"",
        ""extra-moves-end""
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
      ""created"": 1458633467,
      ""available"": 1457827200,
      ""modified"": 1458633467,
      ""name"": ""EnergyRefillForBestScore_4"",
      ""version"": 751,
      ""traits"": [
        ""EnergyRefillForBestScore_4"",
        ""non-consumable"",
        ""buyable"",
        ""perk"",
        ""energy-refill-best-score""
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
      ""created"": 1458633522,
      ""available"": 1413763200,
      ""modified"": 1458633522,
      ""name"": ""TokensBox"",
      ""version"": 782,
      ""traits"": [
        ""TokensBox"",
        ""consumable"",
        ""iap"",
        ""tokens-store""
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
      ""created"": 1458633526,
      ""available"": 1413763200,
      ""modified"": 1458633526,
      ""name"": ""VideoTokenReward"",
      ""version"": 784,
      ""traits"": [
        ""VideoTokenReward"",
        ""consumable"",
        ""valuable"",
        ""tokens-store"",
        ""free-tokens"",
        ""action-reward""
      ],
      ""context"": {
        ""valuable"": {
          ""worth"": {
            ""VideoTokenReward"": 1,
            ""tokens"": 75
          }
        }
      },
      ""metadata"": {
        ""min_app_version"": ""0.4.20""
      }
    },
    {
      ""created"": 1469717112,
      ""available"": 1468540800,
      ""modified"": 1469717112,
      ""name"": ""relaxed_mode_voucher"",
      ""version"": 971,
      ""traits"": [
        ""relaxed_mode_voucher"",
        ""consumable""
      ],
      ""context"": {},
      ""metadata"": {
        ""min_app_version"": ""2.7.0""
      }
    },
    {
      ""created"": 1458633543,
      ""available"": 1413763200,
      ""modified"": 1458633543,
      ""name"": ""__UserData__"",
      ""version"": 792,
      ""traits"": [
        ""__UserData__"",
        ""non-consumable""
      ],
      ""context"": {},
      ""metadata"": {
        ""visible"": false,
        ""min_app_version"": ""0.4.20""
      }
    },
    {
      ""created"": 1458633519,
      ""available"": 1413763200,
      ""modified"": 1458633519,
      ""name"": ""EnergyRefill"",
      ""version"": 780,
      ""traits"": [
        ""EnergyRefill"",
        ""consumable"",
        ""iap""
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
      ""created"": 1471950474,
      ""available"": 1458518400,
      ""modified"": 1471950474,
      ""name"": ""FreePass_offer_halfprice_snap_low"",
      ""version"": 975,
      ""traits"": [
        ""FreePass_offer_halfprice_snap_low"",
        ""non-consumable"",
        ""offer"",
        ""limited-offer""
      ],
      ""context"": {
        ""limited-offer"": {
          ""duration"": 1,
          ""exp_date"": 0
        },
        ""offer"": {
          ""item_id"": ""FreePass"",
          ""associated_item_id"": ""FreePass_promo_50"",
          ""discount_type"": ""relative""
        }
      },
      ""metadata"": {
        ""min_app_version"": ""2.0.7""
      }
    },
    {
      ""created"": 1456459723,
      ""available"": 1413763200,
      ""modified"": 1456459723,
      ""name"": ""ScoreSpeedComboMultiplier_2"",
      ""version"": 663,
      ""traits"": [
        ""ScoreSpeedComboMultiplier_2"",
        ""non-consumable"",
        ""buyable"",
        ""perk"",
        ""in-game-score-speed""
      ],
      ""context"": {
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
        },
        ""in-game-score-speed"": {
          ""score_multiplier"": 1.2,
          ""play_session_modes"": ""quick_game,daily_boost,custom_workout"",
          ""energy_modes"": ""free,consumed"",
          ""time_modes"": ""timed,untimed""
        }
      },
      ""metadata"": {
        ""min_app_version"": ""0.4.20""
      }
    },
    {
      ""created"": 1456459725,
      ""available"": 1413763200,
      ""modified"": 1456459725,
      ""name"": ""ScoreSpeedComboMultiplier_1"",
      ""version"": 664,
      ""traits"": [
        ""ScoreSpeedComboMultiplier_1"",
        ""non-consumable"",
        ""buyable"",
        ""valuable"",
        ""perk"",
        ""in-game-score-speed""
      ],
      ""context"": {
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
        },
        ""valuable"": {
          ""worth"": {
            ""ScoreSpeedComboMultiplier_1"": 1
          },
          ""requirements"": {
            ""Level_8"": 1
          }
        },
        ""in-game-score-speed"": {
          ""score_multiplier"": 1.1,
          ""play_session_modes"": ""quick_game,daily_boost,custom_workout"",
          ""energy_modes"": ""free,consumed"",
          ""time_modes"": ""timed,untimed""
        }
      },
      ""metadata"": {
        ""min_app_version"": ""0.4.20""
      }
    },
    {
      ""created"": 1458633517,
      ""available"": 1413763200,
      ""modified"": 1458633517,
      ""name"": ""ItemPack200"",
      ""version"": 779,
      ""traits"": [
        ""ItemPack200"",
        ""non-consumable"",
        ""buyable""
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
      ""created"": 1459177116,
      ""available"": 1459036800,
      ""modified"": 1459177116,
      ""name"": ""ScrambledWords"",
      ""version"": 813,
      ""traits"": [
        ""ScrambledWords"",
        ""non-consumable"",
        ""premium-game"",
        ""minigame""
      ],
      ""context"": {},
      ""metadata"": {
        ""min_app_version"": ""2.0.7""
      }
    },
    {
      ""created"": 1463054533,
      ""available"": 1414022400,
      ""modified"": 1463054533,
      ""name"": ""Level_28"",
      ""version"": 858,
      ""traits"": [
        ""Level_28"",
        ""non-consumable"",
        ""valuable"",
        ""level"",
        ""force-unique""
      ],
      ""context"": {
        ""valuable"": {
          ""worth"": {
            ""Level_28"": 1,
            ""perk_points"": 3,
            ""tokens"": 2620,
            ""FreeEnergyRefill"": 1
          }
        }
      },
      ""metadata"": {
        ""min_app_version"": ""0.4.20""
      }
    },
    {
      ""created"": 1463054537,
      ""available"": 1414108800,
      ""modified"": 1463054537,
      ""name"": ""Level_29"",
      ""version"": 860,
      ""traits"": [
        ""Level_29"",
        ""non-consumable"",
        ""valuable"",
        ""level"",
        ""force-unique""
      ],
      ""context"": {
        ""valuable"": {
          ""worth"": {
            ""Level_29"": 1,
            ""perk_points"": 3,
            ""tokens"": 2890,
            ""FreeEnergyRefill"": 1
          }
        }
      },
      ""metadata"": {
        ""min_app_version"": ""0.4.20""
      }
    },
    {
      ""created"": 1456459767,
      ""available"": 1413763200,
      ""modified"": 1456459767,
      ""name"": ""ChaseTheNumbers"",
      ""version"": 686,
      ""traits"": [
        ""ChaseTheNumbers"",
        ""non-consumable"",
        ""buyable"",
        ""minigame""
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
      ""created"": 1475237130,
      ""available"": 1458518400,
      ""modified"": 1475237130,
      ""name"": ""FreePass_offer_999_sale"",
      ""version"": 1015,
      ""traits"": [
        ""FreePass_offer_999_sale"",
        ""non-consumable"",
        ""offer"",
        ""limited-offer""
      ],
      ""context"": {
        ""limited-offer"": {
          ""duration"": 0.5,
          ""exp_date"": 0
        },
        ""offer"": {
          ""item_id"": ""FreePass"",
          ""associated_item_id"": ""FreePass_promo_60"",
          ""discount_type"": ""relative""
        }
      },
      ""metadata"": {
        ""min_app_version"": ""2.0.7""
      }
    },
    {
      ""created"": 1463054568,
      ""available"": 1413763200,
      ""modified"": 1463054568,
      ""name"": ""Level_23"",
      ""version"": 875,
      ""traits"": [
        ""Level_23"",
        ""non-consumable"",
        ""valuable"",
        ""level"",
        ""force-unique""
      ],
      ""context"": {
        ""valuable"": {
          ""worth"": {
            ""Level_23"": 1,
            ""ItemPack300"": 1,
            ""perk_points"": 3,
            ""tokens"": 1630,
            ""FreeEnergyRefill"": 1
          }
        }
      },
      ""metadata"": {
        ""min_app_version"": ""0.4.20""
      }
    },
    {
      ""created"": 1463054579,
      ""available"": 1413763200,
      ""modified"": 1463054579,
      ""name"": ""Level_20"",
      ""version"": 880,
      ""traits"": [
        ""Level_20"",
        ""non-consumable"",
        ""valuable"",
        ""level"",
        ""force-unique""
      ],
      ""context"": {
        ""valuable"": {
          ""worth"": {
            ""Level_20"": 1,
            ""perk_points"": 3,
            ""tokens"": 1230,
            ""RelaxedMode"": 1,
            ""FreeEnergyRefill"": 1
          }
        }
      },
      ""metadata"": {
        ""min_app_version"": ""0.4.20""
      }
    },
    {
      ""created"": 1463054581,
      ""available"": 1413763200,
      ""modified"": 1463054581,
      ""name"": ""Level_21"",
      ""version"": 881,
      ""traits"": [
        ""Level_21"",
        ""non-consumable"",
        ""valuable"",
        ""level"",
        ""force-unique""
      ],
      ""context"": {
        ""valuable"": {
          ""worth"": {
            ""Level_21"": 1,
            ""perk_points"": 3,
            ""tokens"": 1350,
            ""FreeEnergyRefill"": 1
          }
        }
      },
      ""metadata"": {
        ""min_app_version"": ""0.4.20""
      }
    },
    {
      ""created"": 1463054575,
      ""available"": 1413849600,
      ""modified"": 1463054575,
      ""name"": ""Level_26"",
      ""version"": 878,
      ""traits"": [
        ""Level_26"",
        ""non-consumable"",
        ""valuable"",
        ""level"",
        ""force-unique""
      ],
      ""context"": {
        ""valuable"": {
          ""worth"": {
            ""perk_points"": 3,
            ""Level_26"": 1,
            ""tokens"": 2170,
            ""FreeEnergyRefill"": 1
          }
        }
      },
      ""metadata"": {
        ""min_app_version"": ""0.4.20""
      }
    },
    {
      ""created"": 1463054531,
      ""available"": 1413936000,
      ""modified"": 1463054531,
      ""name"": ""Level_27"",
      ""version"": 857,
      ""traits"": [
        ""Level_27"",
        ""non-consumable"",
        ""valuable"",
        ""level"",
        ""force-unique""
      ],
      ""context"": {
        ""valuable"": {
          ""worth"": {
            ""perk_points"": 3,
            ""tokens"": 2390,
            ""Level_27"": 1,
            ""FreeEnergyRefill"": 1
          }
        }
      },
      ""metadata"": {
        ""min_app_version"": ""0.4.20""
      }
    },
    {
      ""created"": 1463054570,
      ""available"": 1413763200,
      ""modified"": 1463054570,
      ""name"": ""Level_24"",
      ""version"": 876,
      ""traits"": [
        ""Level_24"",
        ""non-consumable"",
        ""valuable"",
        ""level"",
        ""force-unique""
      ],
      ""context"": {
        ""valuable"": {
          ""worth"": {
            ""perk_points"": 3,
            ""tokens"": 1800,
            ""Level_24"": 1,
            ""FreeEnergyRefill"": 1
          }
        }
      },
      ""metadata"": {
        ""min_app_version"": ""0.4.20""
      }
    },
    {
      ""created"": 1469635640,
      ""available"": 1468972800,
      ""modified"": 1469635640,
      ""name"": ""VideoLuckySpinReward"",
      ""version"": 970,
      ""traits"": [
        ""VideoLuckySpinReward"",
        ""consumable"",
        ""valuable"",
        ""action-reward""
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
      ""created"": 1461258762,
      ""available"": 1413763200,
      ""modified"": 1461258762,
      ""name"": ""xp"",
      ""version"": 849,
      ""traits"": [
        ""xp"",
        ""consumable""
      ],
      ""context"": {},
      ""metadata"": {
        ""min_app_version"": ""0.4.20""
      }
    },
    {
      ""created"": 1456459721,
      ""available"": 1454889600,
      ""modified"": 1456459721,
      ""name"": ""StatsGift"",
      ""version"": 662,
      ""traits"": [
        ""StatsGift"",
        ""non-consumable"",
        ""valuable"",
        ""force-unique""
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
      ""created"": 1458633469,
      ""available"": 1454889600,
      ""modified"": 1458633469,
      ""name"": ""VideoRelaxedModeReward"",
      ""version"": 752,
      ""traits"": [
        ""VideoRelaxedModeReward"",
        ""consumable"",
        ""valuable"",
        ""action-reward""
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
      ""created"": 1468799731,
      ""available"": 1468540800,
      ""modified"": 1468799731,
      ""name"": ""RelaxedModeSingleVoucher"",
      ""version"": 963,
      ""traits"": [
        ""RelaxedModeSingleVoucher"",
        ""consumable"",
        ""valuable""
      ],
      ""context"": {
        ""valuable"": {
          ""worth"": {
            ""relaxed_mode_voucher"": 1
          }
        }
      },
      ""metadata"": {
        ""min_app_version"": ""2.7.0""
      }
    },
    {
      ""created"": 1472569021,
      ""available"": 1472515200,
      ""modified"": 1472569021,
      ""name"": ""DoubleTokensDay_2016_08_31"",
      ""version"": 978,
      ""traits"": [
        ""DoubleTokensDay_2016_08_31"",
        ""consumable"",
        ""valuable"",
        ""expiring-access"",
        ""double-tokens""
      ],
      ""context"": {
        ""valuable"": {
          ""worth"": {
            ""DoubleTokensDay_2016_08_31"": 1
          }
        },
        ""expiring-access"": {
          ""features"": ""double-tokens"",
          ""start-date"": 1472565328,
          ""expiration-date"": 1472687999
        }
      },
      ""metadata"": {
        ""min_app_version"": ""2.5.0""
      }
    },
    {
      ""created"": 1468493847,
      ""available"": 1458518400,
      ""modified"": 1468493847,
      ""name"": ""FreePass_promo_70"",
      ""version"": 953,
      ""traits"": [
        ""FreePass_promo_70"",
        ""non-consumable"",
        ""iap""
      ],
      ""context"": {
        ""iap"": {
          ""iap_id"": ""com.fendenor.clkwrkbrain.freepass_promo_70"",
          ""worth"": {
            ""Stats"": 1,
            ""FreePass"": 1,
            ""FreePass_promo_70"": 1
          }
        }
      },
      ""metadata"": {
        ""min_app_version"": ""2.0.7""
      }
    },
    {
      ""created"": 1458633462,
      ""available"": 1413763200,
      ""modified"": 1458633462,
      ""name"": ""MistakeRegularSave_3"",
      ""version"": 749,
      ""traits"": [
        ""MistakeRegularSave_3"",
        ""non-consumable"",
        ""buyable"",
        ""perk"",
        ""mistake-save""
      ],
      ""context"": {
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
        },
        ""mistake-save"": {
          ""insanity_modes"": ""normal"",
          ""affected_mistake_type"": ""first"",
          ""total_mistakes"": 2,
          ""odds"": ""0.75|0"",
          ""play_session_modes"": ""quick_game,daily_boost,custom_workout"",
          ""energy_modes"": ""free,consumed"",
          ""time_modes"": ""timed,untimed""
        }
      },
      ""metadata"": {
        ""min_app_version"": ""0.4.20""
      }
    },
    {
      ""created"": 1458633460,
      ""available"": 1413763200,
      ""modified"": 1458633460,
      ""name"": ""MistakeRegularSave_2"",
      ""version"": 748,
      ""traits"": [
        ""MistakeRegularSave_2"",
        ""non-consumable"",
        ""buyable"",
        ""perk"",
        ""mistake-save""
      ],
      ""context"": {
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
        },
        ""mistake-save"": {
          ""insanity_modes"": ""normal"",
          ""affected_mistake_type"": ""first"",
          ""total_mistakes"": 2,
          ""odds"": ""0.5|0"",
          ""play_session_modes"": ""quick_game,daily_boost,custom_workout"",
          ""energy_modes"": ""free,consumed"",
          ""time_modes"": ""timed,untimed""
        }
      },
      ""metadata"": {
        ""min_app_version"": ""0.4.20""
      }
    },
    {
      ""created"": 1459177113,
      ""available"": 1459036800,
      ""modified"": 1459177113,
      ""name"": ""WheelOfColors"",
      ""version"": 811,
      ""traits"": [
        ""WheelOfColors"",
        ""non-consumable"",
        ""premium-game"",
        ""minigame""
      ],
      ""context"": {},
      ""metadata"": {
        ""min_app_version"": ""2.0.7""
      }
    },
    {
      ""created"": 1468493842,
      ""available"": 1460592000,
      ""modified"": 1468493842,
      ""name"": ""MonthlyPass"",
      ""version"": 949,
      ""traits"": [
        ""MonthlyPass"",
        ""consumable"",
        ""iap"",
        ""expiring-access""
      ],
      ""context"": {
        ""iap"": {
          ""iap_id"": ""com.fendenor.clkwrkbrain.monthlypass"",
          ""worth"": {
            ""MonthlyPass"": 1
          }
        },
        ""expiring-access"": {
          ""features"": ""energy,premium,stats"",
          ""duration"": 720
        }
      },
      ""metadata"": {
        ""min_app_version"": ""2.3.0""
      }
    },
    {
      ""created"": 1458633422,
      ""available"": 1413763200,
      ""modified"": 1458633422,
      ""name"": ""MistakeRegularSave_4"",
      ""version"": 728,
      ""traits"": [
        ""MistakeRegularSave_4"",
        ""non-consumable"",
        ""buyable"",
        ""perk"",
        ""mistake-save""
      ],
      ""context"": {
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
        },
        ""mistake-save"": {
          ""insanity_modes"": ""normal"",
          ""affected_mistake_type"": ""first"",
          ""total_mistakes"": 2,
          ""odds"": ""1|0.25"",
          ""play_session_modes"": ""quick_game,daily_boost,custom_workout"",
          ""energy_modes"": ""free,consumed"",
          ""time_modes"": ""timed,untimed""
        }
      },
      ""metadata"": {
        ""min_app_version"": ""0.4.20""
      }
    },
    {
      ""created"": 1469450489,
      ""available"": 1467849600,
      ""modified"": 1469450489,
      ""name"": ""UnlimitedEnergyDay_2016_07_08"",
      ""version"": 969,
      ""traits"": [
        ""UnlimitedEnergyDay_2016_07_08"",
        ""consumable"",
        ""valuable"",
        ""expiring-access"",
        ""free-energy""
      ],
      ""context"": {
        ""valuable"": {
          ""worth"": {
            ""UnlimitedEnergyDay_2016_07_08"": 1
          }
        },
        ""expiring-access"": {
          ""features"": ""energy,free-energy"",
          ""start-date"": 1469450324,
          ""expiration-date"": 1469968724
        }
      },
      ""metadata"": {
        ""min_app_version"": ""2.5.0""
      }
    },
    {
      ""created"": 1463054556,
      ""available"": 1458518400,
      ""modified"": 1463054556,
      ""name"": ""FreePass_offer_old_players_VIP"",
      ""version"": 869,
      ""traits"": [
        ""FreePass_offer_old_players_VIP"",
        ""non-consumable"",
        ""offer"",
        ""limited-offer""
      ],
      ""context"": {
        ""limited-offer"": {
          ""duration"": 48,
          ""exp_date"": 0
        },
        ""offer"": {
          ""item_id"": ""FreePass"",
          ""associated_item_id"": ""FreePass_promo_60"",
          ""discount_type"": ""relative""
        }
      },
      ""metadata"": {
        ""min_app_version"": ""2.0.7""
      }
    },
    {
      ""created"": 1458633488,
      ""available"": 1413763200,
      ""modified"": 1458633488,
      ""name"": ""perk_points"",
      ""version"": 763,
      ""traits"": [
        ""perk_points"",
        ""currency"",
        ""consumable""
      ],
      ""context"": {},
      ""metadata"": {
        ""min_app_version"": ""0.4.20""
      }
    },
    {
      ""created"": 1458633503,
      ""available"": 1413763200,
      ""modified"": 1458633503,
      ""name"": ""TokensHandful"",
      ""version"": 771,
      ""traits"": [
        ""TokensHandful"",
        ""consumable"",
        ""iap"",
        ""tokens-store""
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
      ""created"": 1469448322,
      ""available"": 1460592000,
      ""modified"": 1469448322,
      ""name"": ""MonthlyPass_promo_15"",
      ""version"": 967,
      ""traits"": [
        ""MonthlyPass_promo_15"",
        ""consumable"",
        ""iap""
      ],
      ""context"": {
        ""iap"": {
          ""iap_id"": ""com.fendenor.clkwrkbrain.monthlypass_promo_15"",
          ""worth"": {
            ""MonthlyPass_promo_15"": 1,
            ""MonthlyPass"": 1
          }
        }
      },
      ""metadata"": {
        ""min_app_version"": ""2.3.0""
      }
    },
    {
      ""created"": 1458660815,
      ""available"": 1458518400,
      ""modified"": 1458660815,
      ""name"": ""EnergyExtension_promo_50"",
      ""version"": 805,
      ""traits"": [
        ""EnergyExtension_promo_50"",
        ""non-consumable"",
        ""iap""
      ],
      ""context"": {
        ""iap"": {
          ""iap_id"": ""com.fendenor.clkwrkbrain.energyextension_promo_50"",
          ""worth"": {
            ""EnergyExtension"": 1,
            ""EnergyExtension_promo_50"": 1
          }
        }
      },
      ""metadata"": {
        ""min_app_version"": ""2.0.7""
      }
    },
    {
      ""created"": 1469810370,
      ""available"": 1468540800,
      ""modified"": 1469810370,
      ""name"": ""GrandTokenPrize15K"",
      ""version"": 974,
      ""traits"": [
        ""GrandTokenPrize15K"",
        ""consumable"",
        ""valuable""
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
      ""created"": 1468493843,
      ""available"": 1413763200,
      ""modified"": 1468493843,
      ""name"": ""FreePass"",
      ""version"": 950,
      ""traits"": [
        ""FreePass"",
        ""non-consumable"",
        ""iap""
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
      ""created"": 1458633447,
      ""available"": 1457827200,
      ""modified"": 1458633447,
      ""name"": ""EnergyRefillForBestScore_3"",
      ""version"": 741,
      ""traits"": [
        ""EnergyRefillForBestScore_3"",
        ""non-consumable"",
        ""buyable"",
        ""perk"",
        ""energy-refill-best-score""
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
      ""created"": 1475660403,
      ""available"": 1473206400,
      ""modified"": 1475660403,
      ""name"": ""UnlimitedEnergyDay_2016_10_05"",
      ""version"": 1024,
      ""traits"": [
        ""UnlimitedEnergyDay_2016_10_05"",
        ""consumable"",
        ""valuable"",
        ""expiring-access"",
        ""free-energy""
      ],
      ""context"": {
        ""valuable"": {
          ""worth"": {
            ""UnlimitedEnergyDay_2016_10_05"": 1
          }
        },
        ""expiring-access"": {
          ""features"": ""energy,free-energy"",
          ""start-date"": 1475668800,
          ""expiration-date"": 1475758800
        }
      },
      ""metadata"": {
        ""min_app_version"": ""2.5.0""
      }
    },
    {
      ""created"": 1458633451,
      ""available"": 1457827200,
      ""modified"": 1458633451,
      ""name"": ""EnergyRefillForBestScore_2"",
      ""version"": 743,
      ""traits"": [
        ""EnergyRefillForBestScore_2"",
        ""non-consumable"",
        ""buyable"",
        ""perk"",
        ""energy-refill-best-score""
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
      ""created"": 1468493844,
      ""available"": 1458518400,
      ""modified"": 1468493844,
      ""name"": ""FreePass_promo_20"",
      ""version"": 951,
      ""traits"": [
        ""FreePass_promo_20"",
        ""non-consumable"",
        ""iap""
      ],
      ""context"": {
        ""iap"": {
          ""iap_id"": ""com.fendenor.clkwrkbrain.freepass_promo_20"",
          ""worth"": {
            ""Stats"": 1,
            ""FreePass"": 1,
            ""FreePass_promo_20"": 1
          }
        }
      },
      ""metadata"": {
        ""min_app_version"": ""2.0.7""
      }
    },
    {
      ""created"": 1456459718,
      ""available"": 1413763200,
      ""modified"": 1456459718,
      ""name"": ""EnergyExtension"",
      ""version"": 660,
      ""traits"": [
        ""EnergyExtension"",
        ""non-consumable"",
        ""iap""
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
      ""created"": 1476646287,
      ""available"": 1413763200,
      ""modified"": 1476646287,
      ""name"": ""GoogleConnectReward"",
      ""version"": 1028,
      ""traits"": [
        ""GoogleConnectReward"",
        ""non-consumable"",
        ""valuable"",
        ""force-unique"",
        ""action-reward""
      ],
      ""context"": {
        ""valuable"": {
          ""worth"": {
            ""GoogleConnectReward"": 1,
            ""tokens"": 2000
          }
        }
      },
      ""metadata"": {
        ""min_app_version"": ""0.4.20""
      }
    },
    {
      ""created"": 1458633465,
      ""available"": 1413763200,
      ""modified"": 1458633465,
      ""name"": ""MistakeRegularSave_1"",
      ""version"": 750,
      ""traits"": [
        ""MistakeRegularSave_1"",
        ""non-consumable"",
        ""buyable"",
        ""valuable"",
        ""perk"",
        ""mistake-save""
      ],
      ""context"": {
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
        },
        ""valuable"": {
          ""worth"": {
            ""MistakeRegularSave_1"": 1
          },
          ""requirements"": {
            ""Level_4"": 1
          }
        },
        ""mistake-save"": {
          ""insanity_modes"": ""normal"",
          ""affected_mistake_type"": ""first"",
          ""total_mistakes"": 1,
          ""odds"": ""0.25"",
          ""play_session_modes"": ""quick_game,daily_boost,custom_workout"",
          ""energy_modes"": ""free,consumed"",
          ""time_modes"": ""timed,untimed""
        }
      },
      ""metadata"": {
        ""min_app_version"": ""0.4.20""
      }
    },
    {
      ""created"": 1463177422,
      ""available"": 1463097600,
      ""modified"": 1463177422,
      ""name"": ""VideoExtraDailyReward"",
      ""version"": 893,
      ""traits"": [
        ""VideoExtraDailyReward"",
        ""consumable"",
        ""valuable"",
        ""action-reward""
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
      ""created"": 1458633541,
      ""available"": 1413763200,
      ""modified"": 1458633541,
      ""name"": ""TokenMultiplier_3"",
      ""version"": 791,
      ""traits"": [
        ""TokenMultiplier_3"",
        ""non-consumable"",
        ""buyable"",
        ""perk"",
        ""end-game-tokens""
      ],
      ""context"": {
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
        },
        ""end-game-tokens"": {
          ""token_multiplier"": 1.5,
          ""odds"": ""0.55"",
          ""play_session_modes"": ""quick_game,daily_boost,custom_workout"",
          ""energy_modes"": ""free,consumed"",
          ""time_modes"": ""timed,untimed""
        }
      },
      ""metadata"": {
        ""min_app_version"": ""0.4.20""
      }
    },
    {
      ""created"": 1458633530,
      ""available"": 1413763200,
      ""modified"": 1458633530,
      ""name"": ""TokenMultiplier_2"",
      ""version"": 786,
      ""traits"": [
        ""TokenMultiplier_2"",
        ""non-consumable"",
        ""buyable"",
        ""perk"",
        ""end-game-tokens""
      ],
      ""context"": {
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
        },
        ""end-game-tokens"": {
          ""token_multiplier"": 1.4,
          ""odds"": ""0.4"",
          ""play_session_modes"": ""quick_game,daily_boost,custom_workout"",
          ""energy_modes"": ""free,consumed"",
          ""time_modes"": ""timed,untimed""
        }
      },
      ""metadata"": {
        ""min_app_version"": ""0.4.20""
      }
    },
    {
      ""created"": 1458633531,
      ""available"": 1413763200,
      ""modified"": 1458633531,
      ""name"": ""TokenMultiplier_1"",
      ""version"": 787,
      ""traits"": [
        ""TokenMultiplier_1"",
        ""non-consumable"",
        ""buyable"",
        ""valuable"",
        ""perk"",
        ""end-game-tokens""
      ],
      ""context"": {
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
        },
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
        }
      },
      ""metadata"": {
        ""min_app_version"": ""0.4.20""
      }
    },
    {
      ""created"": 1456459772,
      ""available"": 1413763200,
      ""modified"": 1456459772,
      ""name"": ""ItemPack100"",
      ""version"": 689,
      ""traits"": [
        ""ItemPack100"",
        ""non-consumable"",
        ""buyable""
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
      ""created"": 1456459748,
      ""available"": 1413763200,
      ""modified"": 1456459748,
      ""name"": ""MultiGamePack1"",
      ""version"": 676,
      ""traits"": [
        ""MultiGamePack1"",
        ""non-consumable"",
        ""iap"",
        ""legacy-item""
      ],
      ""context"": {
        ""iap"": {
          ""iap_id"": ""com.fendenor.clkwrkbrain.multigamepack1"",
          ""worth"": {
            ""TopView"": 1,
            ""Directions"": 1,
            ""LogicTiles"": 1,
            ""WordLength"": 1,
            ""ChaseTheNumbers"": 1,
            ""SpeedMatch"": 1,
            ""WhatHasChanged"": 1,
            ""ScrollingSilhouettes"": 1,
            ""MissingTiles"": 1,
            ""LabelIt"": 1,
            ""Anagram"": 1,
            ""Sculpt"": 1,
            ""MultiGamePack1"": 1
          }
        }
      },
      ""metadata"": {
        ""min_app_version"": ""0.4.20""
      }
    },
    {
      ""created"": 1459417521,
      ""available"": 1458518400,
      ""modified"": 1459417521,
      ""name"": ""EnergyGenerator"",
      ""version"": 820,
      ""traits"": [
        ""EnergyGenerator"",
        ""consumable"",
        ""expiring-access"",
        ""iap""
      ],
      ""context"": {
        ""iap"": {
          ""iap_id"": ""com.fendenor.clkwrkbrain.energygenerator"",
          ""worth"": {
            ""EnergyGenerator"": 1
          }
        },
        ""expiring-access"": {
          ""features"": ""energy"",
          ""duration"": 24
        }
      },
      ""metadata"": {
        ""min_app_version"": ""2.0.7""
      }
    },
    {
      ""created"": 1468421773,
      ""available"": 1467331200,
      ""modified"": 1468421773,
      ""name"": ""MissingTiles"",
      ""version"": 930,
      ""traits"": [
        ""MissingTiles"",
        ""non-consumable"",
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
      ""created"": 1463066985,
      ""available"": 1458518400,
      ""modified"": 1463066985,
      ""name"": ""FreePass_offer_retained_med"",
      ""version"": 892,
      ""traits"": [
        ""FreePass_offer_retained_med"",
        ""non-consumable"",
        ""offer"",
        ""limited-offer""
      ],
      ""context"": {
        ""limited-offer"": {
          ""duration"": 48,
          ""exp_date"": 0
        },
        ""offer"": {
          ""item_id"": ""FreePass"",
          ""associated_item_id"": ""FreePass_promo_35"",
          ""discount_type"": ""relative""
        }
      },
      ""metadata"": {
        ""min_app_version"": ""2.0.7""
      }
    },
    {
      ""created"": 1458633443,
      ""available"": 1413763200,
      ""modified"": 1458633443,
      ""name"": ""RateGame"",
      ""version"": 739,
      ""traits"": [
        ""RateGame"",
        ""non-consumable"",
        ""valuable"",
        ""force-unique"",
        ""action-reward""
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
      ""created"": 1468493850,
      ""available"": 1458518400,
      ""modified"": 1468493850,
      ""name"": ""FreePass_promo_50"",
      ""version"": 955,
      ""traits"": [
        ""FreePass_promo_50"",
        ""non-consumable"",
        ""iap""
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
      ""created"": 1461257906,
      ""available"": 1413763200,
      ""modified"": 1461257906,
      ""name"": ""SingleGameMode"",
      ""version"": 848,
      ""traits"": [
        ""SingleGameMode"",
        ""non-consumable"",
        ""valuable"",
        ""game-mode""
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
      ""created"": 1456459765,
      ""available"": 1413763200,
      ""modified"": 1456459765,
      ""name"": ""CustomWorkout"",
      ""version"": 685,
      ""traits"": [
        ""CustomWorkout"",
        ""non-consumable"",
        ""buyable"",
        ""game-mode""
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
      ""created"": 1456459712,
      ""available"": 1413763200,
      ""modified"": 1456459712,
      ""name"": ""FacebookLike"",
      ""version"": 657,
      ""traits"": [
        ""FacebookLike"",
        ""non-consumable"",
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
      ""created"": 1458633499,
      ""available"": 1413763200,
      ""modified"": 1458633499,
      ""name"": ""TopView"",
      ""version"": 769,
      ""traits"": [
        ""TopView"",
        ""non-consumable"",
        ""buyable"",
        ""minigame""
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
      ""created"": 1456459750,
      ""available"": 1413763200,
      ""modified"": 1456459750,
      ""name"": ""Directions"",
      ""version"": 677,
      ""traits"": [
        ""Directions"",
        ""non-consumable"",
        ""buyable"",
        ""minigame""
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
      ""created"": 1458633474,
      ""available"": 1413763200,
      ""modified"": 1458633474,
      ""name"": ""TwitterFollow"",
      ""version"": 755,
      ""traits"": [
        ""TwitterFollow"",
        ""non-consumable"",
        ""valuable"",
        ""force-unique"",
        ""action-reward""
      ],
      ""context"": {
        ""valuable"": {
          ""worth"": {
            ""TwitterFollow"": 1,
            ""tokens"": 500
          }
        }
      },
      ""metadata"": {
        ""min_app_version"": ""0.4.20""
      }
    },
    {
      ""created"": 1458633427,
      ""available"": 1413763200,
      ""modified"": 1458633427,
      ""name"": ""GamePack4"",
      ""version"": 731,
      ""traits"": [
        ""GamePack4"",
        ""non-consumable"",
        ""iap"",
        ""legacy-item""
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
      ""created"": 1458633425,
      ""available"": 1413763200,
      ""modified"": 1458633425,
      ""name"": ""GamePack3"",
      ""version"": 730,
      ""traits"": [
        ""GamePack3"",
        ""non-consumable"",
        ""iap"",
        ""legacy-item""
      ],
      ""context"": {
        ""iap"": {
          ""iap_id"": ""com.fendenor.clkwrkbrain.gamepack3"",
          ""worth"": {
            ""GamePack3"": 1,
            ""WhatHasChanged"": 1,
            ""LabelIt"": 1
          }
        }
      },
      ""metadata"": {
        ""min_app_version"": ""0.4.20""
      }
    },
    {
      ""created"": 1458633420,
      ""available"": 1413763200,
      ""modified"": 1458633420,
      ""name"": ""GamePack2"",
      ""version"": 727,
      ""traits"": [
        ""GamePack2"",
        ""non-consumable"",
        ""iap"",
        ""legacy-item""
      ],
      ""context"": {
        ""iap"": {
          ""iap_id"": ""com.fendenor.clkwrkbrain.gamepack2"",
          ""worth"": {
            ""TopView"": 1,
            ""Directions"": 1,
            ""GamePack2"": 1
          }
        }
      },
      ""metadata"": {
        ""min_app_version"": ""0.4.20""
      }
    },
    {
      ""created"": 1458633416,
      ""available"": 1413763200,
      ""modified"": 1458633416,
      ""name"": ""GamePack1"",
      ""version"": 725,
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
            ""WordLength"": 1,
            ""Sculpt"": 1,
            ""GamePack1"": 1
          }
        }
      },
      ""metadata"": {
        ""min_app_version"": ""0.4.20""
      }
    },
    {
      ""created"": 1459177123,
      ""available"": 1459036800,
      ""modified"": 1459177123,
      ""name"": ""GamePack0"",
      ""version"": 817,
      ""traits"": [
        ""GamePack0"",
        ""non-consumable"",
        ""valuable"",
        ""legacy-item""
      ],
      ""context"": {
        ""valuable"": {
          ""worth"": {
            ""MissingTiles"": 1,
            ""ScrollingSilhouettes"": 1,
            ""Anagram"": 1,
            ""ChaseTheNumbers"": 1,
            ""GamePack0"": 1
          }
        }
      },
      ""metadata"": {
        ""min_app_version"": ""2.0.7""
      }
    },
    {
      ""created"": 1458633546,
      ""available"": 1456358400,
      ""modified"": 1458633546,
      ""name"": ""InitialInventoryReward"",
      ""version"": 794,
      ""traits"": [
        ""InitialInventoryReward"",
        ""non-consumable"",
        ""valuable"",
        ""force-unique""
      ],
      ""context"": {
        ""valuable"": {
          ""worth"": {
            ""perk_inventory_slots"": 1,
            ""InitialInventoryReward"": 1
          }
        }
      },
      ""metadata"": {
        ""min_app_version"": ""2.0.5""
      }
    },
    {
      ""created"": 1463054535,
      ""available"": 1458518400,
      ""modified"": 1463054535,
      ""name"": ""FreePass_offer_bought_extension"",
      ""version"": 859,
      ""traits"": [
        ""FreePass_offer_bought_extension"",
        ""non-consumable"",
        ""offer"",
        ""limited-offer""
      ],
      ""context"": {
        ""limited-offer"": {
          ""duration"": 48,
          ""exp_date"": 0
        },
        ""offer"": {
          ""item_id"": ""FreePass"",
          ""associated_item_id"": ""FreePass_promo_60"",
          ""discount_type"": ""relative""
        }
      },
      ""metadata"": {
        ""min_app_version"": ""2.0.7""
      }
    },
    {
      ""created"": 1468497680,
      ""available"": 1458518400,
      ""modified"": 1468497680,
      ""name"": ""MonthlyPass_offer_retained_med"",
      ""version"": 960,
      ""traits"": [
        ""MonthlyPass_offer_retained_med"",
        ""non-consumable"",
        ""offer"",
        ""limited-offer""
      ],
      ""context"": {
        ""limited-offer"": {
          ""duration"": 48,
          ""exp_date"": 0
        },
        ""offer"": {
          ""item_id"": ""MonthlyPass"",
          ""associated_item_id"": ""MonthlyPass_promo_15"",
          ""discount_type"": ""relative""
        }
      },
      ""metadata"": {
        ""min_app_version"": ""2.3.0""
      }
    },
    {
      ""created"": 1456459763,
      ""available"": 1413763200,
      ""modified"": 1456459763,
      ""name"": ""TokensDuplicator"",
      ""version"": 684,
      ""traits"": [
        ""TokensDuplicator"",
        ""non-consumable"",
        ""iap"",
        ""tokens-store""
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
      ""created"": 1463054527,
      ""available"": 1458518400,
      ""modified"": 1463054527,
      ""name"": ""FreePass_offer_bought_monthlyPremium"",
      ""version"": 855,
      ""traits"": [
        ""FreePass_offer_bought_monthlyPremium"",
        ""non-consumable"",
        ""offer"",
        ""limited-offer""
      ],
      ""context"": {
        ""limited-offer"": {
          ""duration"": 48,
          ""exp_date"": 0
        },
        ""offer"": {
          ""item_id"": ""FreePass"",
          ""associated_item_id"": ""FreePass_promo_60"",
          ""discount_type"": ""relative""
        }
      },
      ""metadata"": {
        ""min_app_version"": ""2.0.7""
      }
    },
    {
      ""created"": 1456459734,
      ""available"": 1413763200,
      ""modified"": 1456459734,
      ""name"": ""LogicTiles"",
      ""version"": 669,
      ""traits"": [
        ""LogicTiles"",
        ""non-consumable"",
        ""buyable"",
        ""minigame""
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
      ""created"": 1458633494,
      ""available"": 1413763200,
      ""modified"": 1458633494,
      ""name"": ""FBConnectReward"",
      ""version"": 766,
      ""traits"": [
        ""FBConnectReward"",
        ""non-consumable"",
        ""valuable"",
        ""force-unique"",
        ""action-reward""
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
      ""created"": 1468493849,
      ""available"": 1458518400,
      ""modified"": 1468493849,
      ""name"": ""FreePass_promo_80"",
      ""version"": 954,
      ""traits"": [
        ""FreePass_promo_80"",
        ""non-consumable"",
        ""iap""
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
      ""created"": 1463054529,
      ""available"": 1460937600,
      ""modified"": 1463054529,
      ""name"": ""FreePass_offer_zenlalia2_launch"",
      ""version"": 856,
      ""traits"": [
        ""FreePass_offer_zenlalia2_launch"",
        ""non-consumable"",
        ""offer"",
        ""limited-offer""
      ],
      ""context"": {
        ""limited-offer"": {
          ""duration"": 48,
          ""exp_date"": 0
        },
        ""offer"": {
          ""item_id"": ""FreePass"",
          ""associated_item_id"": ""FreePass_promo_20"",
          ""discount_type"": ""relative""
        }
      },
      ""metadata"": {
        ""min_app_version"": ""2.0.7""
      }
    },
    {
      ""created"": 1463054592,
      ""available"": 1413763200,
      ""modified"": 1463054592,
      ""name"": ""Level_5"",
      ""version"": 886,
      ""traits"": [
        ""Level_5"",
        ""non-consumable"",
        ""valuable"",
        ""level"",
        ""force-unique""
      ],
      ""context"": {
        ""valuable"": {
          ""worth"": {
            ""Level_5"": 1,
            ""perk_inventory_slots"": 1,
            ""perk_points"": 1,
            ""tokens"": 320,
            ""FreeEnergyRefill"": 1
          }
        }
      },
      ""metadata"": {
        ""min_app_version"": ""0.4.20""
      }
    },
    {
      ""created"": 1463054585,
      ""available"": 1413763200,
      ""modified"": 1463054585,
      ""name"": ""Level_4"",
      ""version"": 883,
      ""traits"": [
        ""Level_4"",
        ""non-consumable"",
        ""valuable"",
        ""level"",
        ""force-unique""
      ],
      ""context"": {
        ""valuable"": {
          ""worth"": {
            ""Level_4"": 1,
            ""perk_points"": 1,
            ""tokens"": 290,
            ""FreeEnergyRefill"": 1
          }
        }
      },
      ""metadata"": {
        ""min_app_version"": ""0.4.20""
      }
    },
    {
      ""created"": 1463054600,
      ""available"": 1413763200,
      ""modified"": 1463054600,
      ""name"": ""Level_7"",
      ""version"": 890,
      ""traits"": [
        ""Level_7"",
        ""non-consumable"",
        ""valuable"",
        ""level"",
        ""force-unique""
      ],
      ""context"": {
        ""valuable"": {
          ""worth"": {
            ""ItemPack100"": 1,
            ""Level_7"": 1,
            ""perk_points"": 1,
            ""tokens"": 380,
            ""FreeEnergyRefill"": 1
          }
        }
      },
      ""metadata"": {
        ""min_app_version"": ""0.4.20""
      }
    },
    {
      ""created"": 1463054590,
      ""available"": 1413763200,
      ""modified"": 1463054590,
      ""name"": ""Level_6"",
      ""version"": 885,
      ""traits"": [
        ""Level_6"",
        ""non-consumable"",
        ""valuable"",
        ""level"",
        ""force-unique""
      ],
      ""context"": {
        ""valuable"": {
          ""worth"": {
            ""Level_6"": 1,
            ""perk_points"": 1,
            ""tokens"": 350,
            ""FreeEnergyRefill"": 1
          }
        }
      },
      ""metadata"": {
        ""min_app_version"": ""0.4.20""
      }
    },
    {
      ""created"": 1459177120,
      ""available"": 1459036800,
      ""modified"": 1459177120,
      ""name"": ""SizeMatters"",
      ""version"": 815,
      ""traits"": [
        ""SizeMatters"",
        ""non-consumable"",
        ""premium-game"",
        ""minigame""
      ],
      ""context"": {},
      ""metadata"": {
        ""min_app_version"": ""2.0.7""
      }
    },
    {
      ""created"": 1463054588,
      ""available"": 1413763200,
      ""modified"": 1463054588,
      ""name"": ""Level_3"",
      ""version"": 884,
      ""traits"": [
        ""Level_3"",
        ""non-consumable"",
        ""valuable"",
        ""level"",
        ""force-unique""
      ],
      ""context"": {
        ""valuable"": {
          ""worth"": {
            ""perk_points"": 1,
            ""tokens"": 270,
            ""Level_3"": 1,
            ""FreeEnergyRefill"": 1
          }
        }
      },
      ""metadata"": {
        ""min_app_version"": ""0.4.20""
      }
    },
    {
      ""created"": 1458047847,
      ""available"": 1457827200,
      ""modified"": 1458047847,
      ""name"": ""Level_2"",
      ""version"": 713,
      ""traits"": [
        ""Level_2"",
        ""non-consumable"",
        ""valuable"",
        ""level"",
        ""force-unique""
      ],
      ""context"": {
        ""valuable"": {
          ""worth"": {
            ""Level_2"": 1,
            ""perk_points"": 1,
            ""tokens"": 250,
            ""FreeEnergyRefill"": 1
          }
        }
      },
      ""metadata"": {
        ""min_app_version"": ""2.0.6""
      }
    },
    {
      ""created"": 1463054539,
      ""available"": 1458518400,
      ""modified"": 1463054539,
      ""name"": ""FreePass_offer_old_players"",
      ""version"": 861,
      ""traits"": [
        ""FreePass_offer_old_players"",
        ""non-consumable"",
        ""offer"",
        ""limited-offer""
      ],
      ""context"": {
        ""limited-offer"": {
          ""duration"": 48,
          ""exp_date"": 0
        },
        ""offer"": {
          ""item_id"": ""FreePass"",
          ""associated_item_id"": ""FreePass_promo_40"",
          ""discount_type"": ""relative""
        }
      },
      ""metadata"": {
        ""min_app_version"": ""2.0.7""
      }
    },
    {
      ""created"": 1475555272,
      ""available"": 1473206400,
      ""modified"": 1475555272,
      ""name"": ""UnlimitedEnergyDay_2016_11_16"",
      ""version"": 1022,
      ""traits"": [
        ""UnlimitedEnergyDay_2016_11_16"",
        ""consumable"",
        ""valuable"",
        ""expiring-access"",
        ""free-energy""
      ],
      ""context"": {
        ""valuable"": {
          ""worth"": {
            ""UnlimitedEnergyDay_2016_11_16"": 1
          }
        },
        ""expiring-access"": {
          ""features"": ""energy,free-energy"",
          ""start-date"": 1479297600,
          ""expiration-date"": 1479387600
        }
      },
      ""metadata"": {
        ""min_app_version"": ""2.5.0""
      }
    },
    {
      ""created"": 1463054602,
      ""available"": 1413763200,
      ""modified"": 1463054602,
      ""name"": ""Level_9"",
      ""version"": 891,
      ""traits"": [
        ""Level_9"",
        ""non-consumable"",
        ""valuable"",
        ""level"",
        ""force-unique""
      ],
      ""context"": {
        ""valuable"": {
          ""worth"": {
            ""perk_points"": 1,
            ""Level_9"": 1,
            ""tokens"": 450,
            ""FreeEnergyRefill"": 1
          }
        }
      },
      ""metadata"": {
        ""min_app_version"": ""0.4.20""
      }
    },
    {
      ""created"": 1463054598,
      ""available"": 1413763200,
      ""modified"": 1463054598,
      ""name"": ""Level_8"",
      ""version"": 889,
      ""traits"": [
        ""Level_8"",
        ""non-consumable"",
        ""valuable"",
        ""level"",
        ""force-unique""
      ],
      ""context"": {
        ""valuable"": {
          ""worth"": {
            ""perk_points"": 1,
            ""Level_8"": 1,
            ""tokens"": 410,
            ""FreeEnergyRefill"": 1
          }
        }
      },
      ""metadata"": {
        ""min_app_version"": ""0.4.20""
      }
    },
    {
      ""created"": 1463054543,
      ""available"": 1413763200,
      ""modified"": 1463054543,
      ""name"": ""Level_13"",
      ""version"": 863,
      ""traits"": [
        ""Level_13"",
        ""non-consumable"",
        ""valuable"",
        ""level"",
        ""force-unique""
      ],
      ""context"": {
        ""valuable"": {
          ""worth"": {
            ""Level_13"": 1,
            ""CustomWorkout"": 1,
            ""perk_points"": 2,
            ""tokens"": 640,
            ""FreeEnergyRefill"": 1
          }
        }
      },
      ""metadata"": {
        ""min_app_version"": ""0.4.20""
      }
    },
    {
      ""created"": 1463054541,
      ""available"": 1413763200,
      ""modified"": 1463054541,
      ""name"": ""Level_12"",
      ""version"": 862,
      ""traits"": [
        ""Level_12"",
        ""non-consumable"",
        ""valuable"",
        ""level"",
        ""force-unique""
      ],
      ""context"": {
        ""valuable"": {
          ""worth"": {
            ""Level_12"": 1,
            ""perk_points"": 2,
            ""tokens"": 590,
            ""FreeEnergyRefill"": 1
          }
        }
      },
      ""metadata"": {
        ""min_app_version"": ""0.4.20""
      }
    },
    {
      ""created"": 1463054553,
      ""available"": 1413763200,
      ""modified"": 1463054553,
      ""name"": ""Level_11"",
      ""version"": 868,
      ""traits"": [
        ""Level_11"",
        ""non-consumable"",
        ""valuable"",
        ""level"",
        ""force-unique""
      ],
      ""context"": {
        ""valuable"": {
          ""worth"": {
            ""Level_11"": 1,
            ""tokens"": 540,
            ""perk_points"": 2,
            ""perk_inventory_slots"": 1,
            ""FreeEnergyRefill"": 1
          }
        }
      },
      ""metadata"": {
        ""min_app_version"": ""0.4.20""
      }
    },
    {
      ""created"": 1463054551,
      ""available"": 1413763200,
      ""modified"": 1463054551,
      ""name"": ""Level_10"",
      ""version"": 867,
      ""traits"": [
        ""Level_10"",
        ""non-consumable"",
        ""valuable"",
        ""level"",
        ""force-unique""
      ],
      ""context"": {
        ""valuable"": {
          ""worth"": {
            ""Level_10"": 1,
            ""perk_points"": 1,
            ""tokens"": 490,
            ""FreeEnergyRefill"": 1
          }
        }
      },
      ""metadata"": {
        ""min_app_version"": ""0.4.20""
      }
    },
    {
      ""created"": 1463054560,
      ""available"": 1413763200,
      ""modified"": 1463054560,
      ""name"": ""Level_17"",
      ""version"": 871,
      ""traits"": [
        ""Level_17"",
        ""non-consumable"",
        ""valuable"",
        ""level"",
        ""force-unique""
      ],
      ""context"": {
        ""valuable"": {
          ""worth"": {
            ""perk_points"": 2,
            ""ItemPack200"": 1,
            ""Level_17"": 1,
            ""tokens"": 930,
            ""FreeEnergyRefill"": 1
          }
        }
      },
      ""metadata"": {
        ""min_app_version"": ""0.4.20""
      }
    },
    {
      ""created"": 1463054558,
      ""available"": 1413763200,
      ""modified"": 1463054558,
      ""name"": ""Level_16"",
      ""version"": 870,
      ""traits"": [
        ""Level_16"",
        ""non-consumable"",
        ""valuable"",
        ""level"",
        ""force-unique""
      ],
      ""context"": {
        ""valuable"": {
          ""worth"": {
            ""perk_points"": 2,
            ""Level_16"": 1,
            ""tokens"": 850,
            ""FreeEnergyRefill"": 1
          }
        }
      },
      ""metadata"": {
        ""min_app_version"": ""0.4.20""
      }
    },
    {
      ""created"": 1463054547,
      ""available"": 1413763200,
      ""modified"": 1463054547,
      ""name"": ""Level_15"",
      ""version"": 865,
      ""traits"": [
        ""Level_15"",
        ""non-consumable"",
        ""valuable"",
        ""level"",
        ""force-unique""
      ],
      ""context"": {
        ""valuable"": {
          ""worth"": {
            ""perk_points"": 2,
            ""tokens"": 770,
            ""Level_15"": 1,
            ""FreeEnergyRefill"": 1
          }
        }
      },
      ""metadata"": {
        ""min_app_version"": ""0.4.20""
      }
    },
    {
      ""created"": 1463054545,
      ""available"": 1413763200,
      ""modified"": 1463054545,
      ""name"": ""Level_14"",
      ""version"": 864,
      ""traits"": [
        ""Level_14"",
        ""non-consumable"",
        ""valuable"",
        ""level"",
        ""force-unique""
      ],
      ""context"": {
        ""valuable"": {
          ""worth"": {
            ""Level_14"": 1,
            ""perk_points"": 2,
            ""tokens"": 710,
            ""FreeEnergyRefill"": 1
          }
        }
      },
      ""metadata"": {
        ""min_app_version"": ""0.4.20""
      }
    },
    {
      ""created"": 1473281307,
      ""available"": 1473206400,
      ""modified"": 1473281307,
      ""name"": ""DoubleTokensDay_2016_09_14"",
      ""version"": 1012,
      ""traits"": [
        ""DoubleTokensDay_2016_09_14"",
        ""consumable"",
        ""valuable"",
        ""expiring-access"",
        ""double-tokens""
      ],
      ""context"": {
        ""valuable"": {
          ""worth"": {
            ""DoubleTokensDay_2016_09_14"": 1
          }
        },
        ""expiring-access"": {
          ""features"": ""double-tokens"",
          ""start-date"": 1473854400,
          ""expiration-date"": 1473944400
        }
      },
      ""metadata"": {
        ""min_app_version"": ""2.5.0""
      }
    },
    {
      ""created"": 1463054562,
      ""available"": 1413763200,
      ""modified"": 1463054562,
      ""name"": ""Level_18"",
      ""version"": 872,
      ""traits"": [
        ""Level_18"",
        ""non-consumable"",
        ""valuable"",
        ""level"",
        ""force-unique""
      ],
      ""context"": {
        ""valuable"": {
          ""worth"": {
            ""perk_inventory_slots"": 1,
            ""Level_18"": 1,
            ""perk_points"": 2,
            ""tokens"": 1020,
            ""FreeEnergyRefill"": 1
          }
        }
      },
      ""metadata"": {
        ""min_app_version"": ""0.4.20""
      }
    },
    {
      ""created"": 1463054577,
      ""available"": 1458518400,
      ""modified"": 1463054577,
      ""name"": ""FreePass_offer_retained_low"",
      ""version"": 879,
      ""traits"": [
        ""FreePass_offer_retained_low"",
        ""non-consumable"",
        ""offer"",
        ""limited-offer""
      ],
      ""context"": {
        ""limited-offer"": {
          ""duration"": 48,
          ""exp_date"": 0
        },
        ""offer"": {
          ""item_id"": ""FreePass"",
          ""associated_item_id"": ""FreePass_promo_20"",
          ""discount_type"": ""relative""
        }
      },
      ""metadata"": {
        ""min_app_version"": ""2.0.7""
      }
    },
    {
      ""created"": 1456459714,
      ""available"": 1454889600,
      ""modified"": 1456459714,
      ""name"": ""MatchingEnds"",
      ""version"": 658,
      ""traits"": [
        ""MatchingEnds"",
        ""non-consumable"",
        ""premium-game"",
        ""minigame""
      ],
      ""context"": {},
      ""metadata"": {
        ""min_app_version"": ""2.0.5""
      }
    },
    {
      ""created"": 1456459738,
      ""available"": 1454889600,
      ""modified"": 1456459738,
      ""name"": ""Stats"",
      ""version"": 671,
      ""traits"": [
        ""Stats"",
        ""non-consumable"",
        ""buyable""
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
      ""created"": 1456459769,
      ""available"": 1413763200,
      ""modified"": 1456459769,
      ""name"": ""ScrollingSilhouettes"",
      ""version"": 687,
      ""traits"": [
        ""ScrollingSilhouettes"",
        ""non-consumable"",
        ""buyable"",
        ""minigame""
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
      ""created"": 1458633508,
      ""available"": 1413763200,
      ""modified"": 1458633508,
      ""name"": ""WhatHasChanged"",
      ""version"": 774,
      ""traits"": [
        ""WhatHasChanged"",
        ""non-consumable"",
        ""buyable"",
        ""minigame""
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
      ""created"": 1467813178,
      ""available"": 1466640000,
      ""modified"": 1467813178,
      ""name"": ""DoubleTokensPromo_1"",
      ""version"": 916,
      ""traits"": [
        ""DoubleTokensPromo_1"",
        ""consumable"",
        ""valuable"",
        ""expiring-access"",
        ""double-tokens""
      ],
      ""context"": {
        ""valuable"": {
          ""worth"": {
            ""DoubleTokensPromo_1"": 1
          }
        },
        ""expiring-access"": {
          ""features"": ""double-tokens"",
          ""start-date"": 1467805803,
          ""expiration-date"": 1467903003
        }
      },
      ""metadata"": {
        ""min_app_version"": ""2.4.0""
      }
    },
    {
      ""created"": 1475555262,
      ""available"": 1473206400,
      ""modified"": 1475555262,
      ""name"": ""UnlimitedEnergyDay_2016_10_19"",
      ""version"": 1018,
      ""traits"": [
        ""UnlimitedEnergyDay_2016_10_19"",
        ""consumable"",
        ""valuable"",
        ""expiring-access"",
        ""free-energy""
      ],
      ""context"": {
        ""valuable"": {
          ""worth"": {
            ""UnlimitedEnergyDay_2016_10_19"": 1
          }
        },
        ""expiring-access"": {
          ""features"": ""energy,free-energy"",
          ""start-date"": 1476878400,
          ""expiration-date"": 1476968400
        }
      },
      ""metadata"": {
        ""min_app_version"": ""2.5.0""
      }
    },
    {
      ""created"": 1475555265,
      ""available"": 1473206400,
      ""modified"": 1475555265,
      ""name"": ""DoubleTokensDay_2016_10_26"",
      ""version"": 1019,
      ""traits"": [
        ""DoubleTokensDay_2016_10_26"",
        ""consumable"",
        ""valuable"",
        ""expiring-access"",
        ""double-tokens""
      ],
      ""context"": {
        ""valuable"": {
          ""worth"": {
            ""DoubleTokensDay_2016_10_26"": 1
          }
        },
        ""expiring-access"": {
          ""features"": ""double-tokens"",
          ""start-date"": 1477483200,
          ""expiration-date"": 1477573200
        }
      },
      ""metadata"": {
        ""min_app_version"": ""2.5.0""
      }
    },
    {
      ""created"": 1458633539,
      ""available"": 1413763200,
      ""modified"": 1458633539,
      ""name"": ""MistakeScoreBonusFlawless_1"",
      ""version"": 790,
      ""traits"": [
        ""MistakeScoreBonusFlawless_1"",
        ""non-consumable"",
        ""buyable"",
        ""valuable"",
        ""perk"",
        ""in-game-score-mistake""
      ],
      ""context"": {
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
        },
        ""valuable"": {
          ""worth"": {
            ""MistakeScoreBonusFlawless_1"": 1
          },
          ""requirements"": {
            ""Level_12"": 1
          }
        },
        ""in-game-score-mistake"": {
          ""score_multiplier"": 1.5,
          ""score_penalty"": 2,
          ""play_session_modes"": ""quick_game,daily_boost,custom_workout"",
          ""energy_modes"": ""free,consumed"",
          ""time_modes"": ""timed,untimed""
        }
      },
      ""metadata"": {
        ""min_app_version"": ""0.4.20""
      }
    },
    {
      ""created"": 1458633524,
      ""available"": 1413763200,
      ""modified"": 1458633524,
      ""name"": ""MistakeScoreBonusFlawless_3"",
      ""version"": 783,
      ""traits"": [
        ""MistakeScoreBonusFlawless_3"",
        ""non-consumable"",
        ""buyable"",
        ""perk"",
        ""in-game-score-mistake""
      ],
      ""context"": {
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
        },
        ""in-game-score-mistake"": {
          ""score_multiplier"": 2,
          ""score_penalty"": 1.25,
          ""play_session_modes"": ""quick_game,daily_boost,custom_workout"",
          ""energy_modes"": ""free,consumed"",
          ""time_modes"": ""timed,untimed""
        }
      },
      ""metadata"": {
        ""min_app_version"": ""0.4.20""
      }
    },
    {
      ""created"": 1458633537,
      ""available"": 1413763200,
      ""modified"": 1458633537,
      ""name"": ""MistakeScoreBonusFlawless_2"",
      ""version"": 789,
      ""traits"": [
        ""MistakeScoreBonusFlawless_2"",
        ""non-consumable"",
        ""buyable"",
        ""perk"",
        ""in-game-score-mistake""
      ],
      ""context"": {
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
        },
        ""in-game-score-mistake"": {
          ""score_multiplier"": 1.7,
          ""score_penalty"": 1.5,
          ""play_session_modes"": ""quick_game,daily_boost,custom_workout"",
          ""energy_modes"": ""free,consumed"",
          ""time_modes"": ""timed,untimed""
        }
      },
      ""metadata"": {
        ""min_app_version"": ""0.4.20""
      }
    },
    {
      ""created"": 1456459691,
      ""available"": 1413763200,
      ""modified"": 1456459691,
      ""name"": ""VideoEnergyReward"",
      ""version"": 647,
      ""traits"": [
        ""VideoEnergyReward"",
        ""consumable"",
        ""valuable"",
        ""action-reward""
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
      ""created"": 1463054564,
      ""available"": 1413763200,
      ""modified"": 1463054564,
      ""name"": ""Level_19"",
      ""version"": 873,
      ""traits"": [
        ""Level_19"",
        ""non-consumable"",
        ""valuable"",
        ""level"",
        ""force-unique""
      ],
      ""context"": {
        ""valuable"": {
          ""worth"": {
            ""Level_19"": 1,
            ""perk_points"": 2,
            ""tokens"": 1120,
            ""FreeEnergyRefill"": 1
          }
        }
      },
      ""metadata"": {
        ""min_app_version"": ""0.4.20""
      }
    },
    {
      ""created"": 1476442168,
      ""available"": 1473206400,
      ""modified"": 1476442168,
      ""name"": ""UnlimitedEnergyDay_2016_10_14"",
      ""version"": 1027,
      ""traits"": [
        ""UnlimitedEnergyDay_2016_10_14"",
        ""consumable"",
        ""valuable"",
        ""expiring-access"",
        ""free-energy""
      ],
      ""context"": {
        ""valuable"": {
          ""worth"": {
            ""UnlimitedEnergyDay_2016_10_14"": 1
          }
        },
        ""expiring-access"": {
          ""features"": ""energy,free-energy"",
          ""start-date"": 1476441889,
          ""expiration-date"": 1476477889
        }
      },
      ""metadata"": {
        ""min_app_version"": ""2.5.0""
      }
    },
    {
      ""created"": 1468493846,
      ""available"": 1458518400,
      ""modified"": 1468493846,
      ""name"": ""FreePass_promo_35"",
      ""version"": 952,
      ""traits"": [
        ""FreePass_promo_35"",
        ""non-consumable"",
        ""iap""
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
      ""created"": 1463054596,
      ""available"": 1458518400,
      ""modified"": 1463054596,
      ""name"": ""FreePass_offer_retained_vhigh"",
      ""version"": 888,
      ""traits"": [
        ""FreePass_offer_retained_vhigh"",
        ""non-consumable"",
        ""offer"",
        ""limited-offer""
      ],
      ""context"": {
        ""limited-offer"": {
          ""duration"": 48,
          ""exp_date"": 0
        },
        ""offer"": {
          ""item_id"": ""FreePass"",
          ""associated_item_id"": ""FreePass_promo_60"",
          ""discount_type"": ""relative""
        }
      },
      ""metadata"": {
        ""min_app_version"": ""2.0.7""
      }
    },
    {
      ""created"": 1468493856,
      ""available"": 1458518400,
      ""modified"": 1468493856,
      ""name"": ""FreePass_promo_30"",
      ""version"": 958,
      ""traits"": [
        ""FreePass_promo_30"",
        ""non-consumable"",
        ""iap""
      ],
      ""context"": {
        ""iap"": {
          ""iap_id"": ""com.fendenor.clkwrkbrain.freepass_promo_30"",
          ""worth"": {
            ""Stats"": 1,
            ""FreePass"": 1,
            ""FreePass_promo_30"": 1
          }
        }
      },
      ""metadata"": {
        ""min_app_version"": ""2.0.7""
      }
    },
    {
      ""created"": 1456459733,
      ""available"": 1413763200,
      ""modified"": 1456459733,
      ""name"": ""SpeedMatch"",
      ""version"": 668,
      ""traits"": [
        ""SpeedMatch"",
        ""non-consumable"",
        ""buyable"",
        ""minigame""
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
      ""created"": 1469163844,
      ""available"": 1468972800,
      ""modified"": 1469163844,
      ""name"": ""FreeEnergyUnitRefill"",
      ""version"": 965,
      ""traits"": [
        ""FreeEnergyUnitRefill"",
        ""consumable"",
        ""action-reward""
      ],
      ""context"": {},
      ""metadata"": {
        ""min_app_version"": ""2.7.0""
      }
    },
    {
      ""created"": 1469450398,
      ""available"": 1467849600,
      ""modified"": 1469450398,
      ""name"": ""UnlimitedEnergyDay_dev_test"",
      ""version"": 968,
      ""traits"": [
        ""UnlimitedEnergyDay_dev_test"",
        ""consumable"",
        ""valuable"",
        ""expiring-access"",
        ""free-energy""
      ],
      ""context"": {
        ""valuable"": {
          ""worth"": {
            ""UnlimitedEnergyDay_dev_test"": 1
          }
        },
        ""expiring-access"": {
          ""features"": ""energy,free-energy"",
          ""start-date"": 1469450324,
          ""expiration-date"": 1469968724
        }
      },
      ""metadata"": {
        ""min_app_version"": ""2.5.0""
      }
    },
    {
      ""created"": 1472044261,
      ""available"": 1471910400,
      ""modified"": 1472044261,
      ""name"": ""UnlimitedEnergyDay_2016_08_24"",
      ""version"": 977,
      ""traits"": [
        ""UnlimitedEnergyDay_2016_08_24"",
        ""consumable"",
        ""valuable"",
        ""expiring-access"",
        ""free-energy""
      ],
      ""context"": {
        ""valuable"": {
          ""worth"": {
            ""UnlimitedEnergyDay_2016_08_24"": 1
          }
        },
        ""expiring-access"": {
          ""features"": ""energy,free-energy"",
          ""start-date"": 1472040000,
          ""expiration-date"": 1472130000
        }
      },
      ""metadata"": {
        ""min_app_version"": ""2.5.0""
      }
    },
    {
      ""created"": 1475555275,
      ""available"": 1473206400,
      ""modified"": 1475555275,
      ""name"": ""DoubleTokensDay_2016_11_23"",
      ""version"": 1023,
      ""traits"": [
        ""DoubleTokensDay_2016_11_23"",
        ""consumable"",
        ""valuable"",
        ""expiring-access"",
        ""double-tokens""
      ],
      ""context"": {
        ""valuable"": {
          ""worth"": {
            ""DoubleTokensDay_2016_11_23"": 1
          }
        },
        ""expiring-access"": {
          ""features"": ""double-tokens"",
          ""start-date"": 1479902400,
          ""expiration-date"": 1479992400
        }
      },
      ""metadata"": {
        ""min_app_version"": ""2.5.0""
      }
    },
    {
      ""created"": 1458633544,
      ""available"": 1413763200,
      ""modified"": 1458633544,
      ""name"": ""LabelIt"",
      ""version"": 793,
      ""traits"": [
        ""LabelIt"",
        ""non-consumable"",
        ""buyable"",
        ""minigame""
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
      ""created"": 1475555260,
      ""available"": 1473206400,
      ""modified"": 1475555260,
      ""name"": ""DoubleTokensDay_2016_10_12"",
      ""version"": 1017,
      ""traits"": [
        ""DoubleTokensDay_2016_10_12"",
        ""consumable"",
        ""valuable"",
        ""expiring-access"",
        ""double-tokens""
      ],
      ""context"": {
        ""valuable"": {
          ""worth"": {
            ""DoubleTokensDay_2016_10_12"": 1
          }
        },
        ""expiring-access"": {
          ""features"": ""double-tokens"",
          ""start-date"": 1476273600,
          ""expiration-date"": 1476363600
        }
      },
      ""metadata"": {
        ""min_app_version"": ""2.5.0""
      }
    },
    {
      ""created"": 1456459705,
      ""available"": 1413763200,
      ""modified"": 1456459705,
      ""name"": ""ItemPack300"",
      ""version"": 653,
      ""traits"": [
        ""ItemPack300"",
        ""non-consumable"",
        ""buyable""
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
      ""created"": 1463054549,
      ""available"": 1414195200,
      ""modified"": 1463054549,
      ""name"": ""Level_30"",
      ""version"": 866,
      ""traits"": [
        ""Level_30"",
        ""non-consumable"",
        ""valuable"",
        ""level"",
        ""force-unique""
      ],
      ""context"": {
        ""valuable"": {
          ""worth"": {
            ""tokens"": 3170,
            ""perk_points"": 3,
            ""Level_30"": 1,
            ""FreeEnergyRefill"": 1
          }
        }
      },
      ""metadata"": {
        ""min_app_version"": ""0.4.20""
      }
    },
    {
      ""created"": 1456459744,
      ""available"": 1413763200,
      ""modified"": 1456459744,
      ""name"": ""MistakeInsaneSave_3"",
      ""version"": 674,
      ""traits"": [
        ""MistakeInsaneSave_3"",
        ""non-consumable"",
        ""buyable"",
        ""perk"",
        ""mistake-save""
      ],
      ""context"": {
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
        },
        ""mistake-save"": {
          ""insanity_modes"": ""insane"",
          ""affected_mistake_type"": ""first"",
          ""total_mistakes"": 1,
          ""odds"": ""1"",
          ""play_session_modes"": ""quick_game,daily_boost,custom_workout"",
          ""energy_modes"": ""free,consumed"",
          ""time_modes"": ""timed,untimed""
        }
      },
      ""metadata"": {
        ""min_app_version"": ""0.4.20""
      }
    },
    {
      ""created"": 1468421770,
      ""available"": 1467331200,
      ""modified"": 1468421770,
      ""name"": ""WordLength"",
      ""version"": 928,
      ""traits"": [
        ""WordLength"",
        ""non-consumable"",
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
      ""created"": 1456459716,
      ""available"": 1413763200,
      ""modified"": 1456459716,
      ""name"": ""TokensSafe"",
      ""version"": 659,
      ""traits"": [
        ""TokensSafe"",
        ""consumable"",
        ""iap"",
        ""tokens-store""
      ],
      ""context"": {
        ""iap"": {
          ""iap_id"": ""com.fendenor.clkwrkbrain.tokensbundle4"",
          ""worth"": {
            ""tokens"": 125000,
            ""TokensSafe"": 1
          }
        }
      },
      ""metadata"": {
        ""custom"": {
          ""best_value"": ""1""
        },
        ""min_app_version"": ""0.4.20""
      }
    },
    {
      ""created"": 1458633418,
      ""available"": 1413763200,
      ""modified"": 1458633418,
      ""name"": ""RelaxedMode"",
      ""version"": 726,
      ""traits"": [
        ""RelaxedMode"",
        ""non-consumable"",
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
      ""created"": 1456459736,
      ""available"": 1413763200,
      ""modified"": 1456459736,
      ""name"": ""MistakeInsaneSave_1"",
      ""version"": 670,
      ""traits"": [
        ""MistakeInsaneSave_1"",
        ""non-consumable"",
        ""buyable"",
        ""perk"",
        ""valuable"",
        ""mistake-save""
      ],
      ""context"": {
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
        },
        ""valuable"": {
          ""worth"": {
            ""MistakeInsaneSave_1"": 1
          },
          ""requirements"": {
            ""Level_16"": 1
          }
        },
        ""mistake-save"": {
          ""insanity_modes"": ""insane"",
          ""affected_mistake_type"": ""first"",
          ""total_mistakes"": 1,
          ""odds"": ""0.25"",
          ""play_session_modes"": ""quick_game,daily_boost,custom_workout"",
          ""energy_modes"": ""free,consumed"",
          ""time_modes"": ""timed,untimed""
        }
      },
      ""metadata"": {
        ""min_app_version"": ""0.4.20""
      }
    },
    {
      ""created"": 1458633516,
      ""available"": 1413763200,
      ""modified"": 1458633516,
      ""name"": ""FeedbackSurvey"",
      ""version"": 778,
      ""traits"": [
        ""FeedbackSurvey"",
        ""non-consumable"",
        ""valuable"",
        ""force-unique"",
        ""action-reward""
      ],
      ""context"": {
        ""valuable"": {
          ""worth"": {
            ""FeedbackSurvey"": 1,
            ""tokens"": 500
          }
        }
      },
      ""metadata"": {
        ""min_app_version"": ""0.4.20""
      }
    },
    {
      ""created"": 1468340855,
      ""available"": 1413763200,
      ""modified"": 1468340855,
      ""name"": ""ForcedVideoEnergyReward"",
      ""version"": 918,
      ""traits"": [
        ""ForcedVideoEnergyReward"",
        ""consumable"",
        ""valuable"",
        ""action-reward""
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
      ""created"": 1468493851,
      ""available"": 1458518400,
      ""modified"": 1468493851,
      ""name"": ""FreePass_promo_60"",
      ""version"": 956,
      ""traits"": [
        ""FreePass_promo_60"",
        ""non-consumable"",
        ""iap""
      ],
      ""context"": {
        ""iap"": {
          ""iap_id"": ""com.fendenor.clkwrkbrain.freepass_promo_60"",
          ""worth"": {
            ""Stats"": 1,
            ""FreePass_promo_60"": 1,
            ""FreePass"": 1
          }
        }
      },
      ""metadata"": {
        ""min_app_version"": ""2.0.7""
      }
    },
    {
      ""created"": 1469717120,
      ""available"": 1468540800,
      ""modified"": 1469717120,
      ""name"": ""PremiumVoucherPack20"",
      ""version"": 973,
      ""traits"": [
        ""PremiumVoucherPack20"",
        ""consumable"",
        ""valuable""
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
      ""created"": 1463054583,
      ""available"": 1413763200,
      ""modified"": 1463054583,
      ""name"": ""Level_22"",
      ""version"": 882,
      ""traits"": [
        ""Level_22"",
        ""non-consumable"",
        ""valuable"",
        ""level"",
        ""force-unique""
      ],
      ""context"": {
        ""valuable"": {
          ""worth"": {
            ""Level_22"": 1,
            ""perk_points"": 3,
            ""tokens"": 1490,
            ""FreeEnergyRefill"": 1
          }
        }
      },
      ""metadata"": {
        ""min_app_version"": ""0.4.20""
      }
    },
    {
      ""created"": 1459953182,
      ""available"": 1413763200,
      ""modified"": 1459953182,
      ""name"": ""TimeExtraSecondsEnd_3"",
      ""version"": 836,
      ""traits"": [
        ""TimeExtraSecondsEnd_3"",
        ""non-consumable"",
        ""buyable"",
        ""perk"",
        ""time-extension-end""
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
      ""created"": 1456459660,
      ""available"": 1413763200,
      ""modified"": 1456459660,
      ""name"": ""EnergyReward"",
      ""version"": 632,
      ""traits"": [
        ""EnergyReward"",
        ""consumable"",
        ""valuable"",
        ""action-reward"",
        ""force-unique""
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
      ""created"": 1473281310,
      ""available"": 1473206400,
      ""modified"": 1473281310,
      ""name"": ""UnlimitedEnergyDay_2016_09_21"",
      ""version"": 1013,
      ""traits"": [
        ""UnlimitedEnergyDay_2016_09_21"",
        ""consumable"",
        ""valuable"",
        ""expiring-access"",
        ""free-energy""
      ],
      ""context"": {
        ""valuable"": {
          ""worth"": {
            ""UnlimitedEnergyDay_2016_09_21"": 1
          }
        },
        ""expiring-access"": {
          ""features"": ""energy,free-energy"",
          ""start-date"": 1474459200,
          ""expiration-date"": 1474549200
        }
      },
      ""metadata"": {
        ""min_app_version"": ""2.5.0""
      }
    },
    {
      ""created"": 1456459729,
      ""available"": 1413763200,
      ""modified"": 1456459729,
      ""name"": ""perk_inventory_slots"",
      ""version"": 666,
      ""traits"": [
        ""perk_inventory_slots"",
        ""currency"",
        ""consumable""
      ],
      ""context"": {},
      ""metadata"": {
        ""min_app_version"": ""0.4.20""
      }
    },
    {
      ""created"": 1458633476,
      ""available"": 1413763200,
      ""modified"": 1458633476,
      ""name"": ""WatchCredits"",
      ""version"": 756,
      ""traits"": [
        ""WatchCredits"",
        ""non-consumable"",
        ""valuable"",
        ""force-unique"",
        ""action-reward""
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
      ""created"": 1476375105,
      ""available"": 1413763200,
      ""modified"": 1476375105,
      ""name"": ""RemoveAds"",
      ""version"": 1026,
      ""traits"": [
        ""RemoveAds"",
        ""non-consumable"",
        ""iap""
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
      ""created"": 1469717115,
      ""available"": 1468540800,
      ""modified"": 1469717115,
      ""name"": ""premium_access_voucher"",
      ""version"": 972,
      ""traits"": [
        ""premium_access_voucher"",
        ""consumable""
      ],
      ""context"": {},
      ""metadata"": {
        ""min_app_version"": ""2.7.0""
      }
    },
    {
      ""created"": 1459524547,
      ""available"": 1458518400,
      ""modified"": 1459524547,
      ""name"": ""EnergyExtension_offer_retained_low"",
      ""version"": 823,
      ""traits"": [
        ""EnergyExtension_offer_retained_low"",
        ""non-consumable"",
        ""offer"",
        ""limited-offer""
      ],
      ""context"": {
        ""limited-offer"": {
          ""duration"": 2,
          ""exp_date"": 0
        },
        ""offer"": {
          ""item_id"": ""EnergyExtension"",
          ""associated_item_id"": ""EnergyExtension_promo_50"",
          ""discount_type"": ""relative""
        }
      },
      ""metadata"": {
        ""min_app_version"": ""2.0.7""
      }
    },
    {
      ""created"": 1463054566,
      ""available"": 1458518400,
      ""modified"": 1463054566,
      ""name"": ""FreePass_offer_retained_high"",
      ""version"": 874,
      ""traits"": [
        ""FreePass_offer_retained_high"",
        ""non-consumable"",
        ""offer"",
        ""limited-offer""
      ],
      ""context"": {
        ""limited-offer"": {
          ""duration"": 48,
          ""exp_date"": 0
        },
        ""offer"": {
          ""item_id"": ""FreePass"",
          ""associated_item_id"": ""FreePass_promo_40"",
          ""discount_type"": ""relative""
        }
      },
      ""metadata"": {
        ""min_app_version"": ""2.0.7""
      }
    },
    {
      ""created"": 1456459687,
      ""available"": 1413763200,
      ""modified"": 1456459687,
      ""name"": ""TokensPiggy"",
      ""version"": 646,
      ""traits"": [
        ""TokensPiggy"",
        ""consumable"",
        ""iap"",
        ""tokens-store""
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
      ""created"": 1463054573,
      ""available"": 1413763200,
      ""modified"": 1463054573,
      ""name"": ""Level_25"",
      ""version"": 877,
      ""traits"": [
        ""Level_25"",
        ""non-consumable"",
        ""valuable"",
        ""level"",
        ""force-unique""
      ],
      ""context"": {
        ""valuable"": {
          ""worth"": {
            ""Level_25"": 1,
            ""perk_points"": 3,
            ""tokens"": 1970,
            ""FreeEnergyRefill"": 1
          }
        }
      },
      ""metadata"": {
        ""min_app_version"": ""0.4.20""
      }
    },
    {
      ""created"": 1456459760,
      ""available"": 1413763200,
      ""modified"": 1456459760,
      ""name"": ""Solo"",
      ""version"": 682,
      ""traits"": [
        ""Solo"",
        ""non-consumable"",
        ""buyable"",
        ""minigame""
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
      ""created"": 1473281303,
      ""available"": 1473206400,
      ""modified"": 1473281303,
      ""name"": ""UnlimitedEnergyDay_2016_09_08"",
      ""version"": 1011,
      ""traits"": [
        ""UnlimitedEnergyDay_2016_09_08"",
        ""consumable"",
        ""valuable"",
        ""expiring-access"",
        ""free-energy""
      ],
      ""context"": {
        ""valuable"": {
          ""worth"": {
            ""UnlimitedEnergyDay_2016_09_08"": 1
          }
        },
        ""expiring-access"": {
          ""features"": ""energy,free-energy"",
          ""start-date"": 1473336000,
          ""expiration-date"": 1473426000
        }
      },
      ""metadata"": {
        ""min_app_version"": ""2.5.0""
      }
    },
    {
      ""created"": 1475555267,
      ""available"": 1473206400,
      ""modified"": 1475555267,
      ""name"": ""UnlimitedEnergyDay_2016_11_02"",
      ""version"": 1020,
      ""traits"": [
        ""UnlimitedEnergyDay_2016_11_02"",
        ""consumable"",
        ""valuable"",
        ""expiring-access"",
        ""free-energy""
      ],
      ""context"": {
        ""valuable"": {
          ""worth"": {
            ""UnlimitedEnergyDay_2016_11_02"": 1
          }
        },
        ""expiring-access"": {
          ""features"": ""energy,free-energy"",
          ""start-date"": 1478088000,
          ""expiration-date"": 1478178000
        }
      },
      ""metadata"": {
        ""min_app_version"": ""2.5.0""
      }
    },
    {
      ""created"": 1456459740,
      ""available"": 1413763200,
      ""modified"": 1456459740,
      ""name"": ""Anagram"",
      ""version"": 672,
      ""traits"": [
        ""Anagram"",
        ""non-consumable"",
        ""buyable"",
        ""minigame""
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
      ""created"": 1468493858,
      ""available"": 1458518400,
      ""modified"": 1468493858,
      ""name"": ""FreePass_promo_15"",
      ""version"": 959,
      ""traits"": [
        ""FreePass_promo_15"",
        ""non-consumable"",
        ""iap""
      ],
      ""context"": {
        ""iap"": {
          ""iap_id"": ""com.fendenor.clkwrkbrain.freepass_promo_15"",
          ""worth"": {
            ""Stats"": 1,
            ""FreePass_promo_15"": 1,
            ""FreePass"": 1
          }
        }
      },
      ""metadata"": {
        ""min_app_version"": ""2.0.7""
      }
    },
    {
      ""created"": 1456459742,
      ""available"": 1413763200,
      ""modified"": 1456459742,
      ""name"": ""MistakeInsaneSave_2"",
      ""version"": 673,
      ""traits"": [
        ""MistakeInsaneSave_2"",
        ""non-consumable"",
        ""buyable"",
        ""perk"",
        ""mistake-save""
      ],
      ""context"": {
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
        },
        ""mistake-save"": {
          ""insanity_modes"": ""insane"",
          ""affected_mistake_type"": ""first"",
          ""total_mistakes"": 1,
          ""odds"": ""0.5"",
          ""play_session_modes"": ""quick_game,daily_boost,custom_workout"",
          ""energy_modes"": ""free,consumed"",
          ""time_modes"": ""timed,untimed""
        }
      },
      ""metadata"": {
        ""min_app_version"": ""0.4.20""
      }
    },
    {
      ""created"": 1456459762,
      ""available"": 1413763200,
      ""modified"": 1456459762,
      ""name"": ""tokens"",
      ""version"": 683,
      ""traits"": [
        ""tokens"",
        ""currency"",
        ""consumable""
      ],
      ""context"": {},
      ""metadata"": {
        ""min_app_version"": ""0.4.20""
      }
    },
    {
      ""created"": 1458633455,
      ""available"": 1413763200,
      ""modified"": 1458633455,
      ""name"": ""FacebookShare"",
      ""version"": 745,
      ""traits"": [
        ""FacebookShare"",
        ""consumable"",
        ""valuable"",
        ""action-reward""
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
      ""created"": 1459953180,
      ""available"": 1456444800,
      ""modified"": 1459953180,
      ""name"": ""TimeExtraSecondsEnd_1"",
      ""version"": 835,
      ""traits"": [
        ""TimeExtraSecondsEnd_1"",
        ""non-consumable"",
        ""valuable"",
        ""perk"",
        ""time-extension-end""
      ],
      ""context"": {
        ""time-extension-end"": {
          ""time_bonus"": 5,
          ""odds"": ""0.35"",
          ""play_session_modes"": ""quick_game,daily_boost,custom_workout"",
          ""energy_modes"": ""free,consumed"",
          ""time_modes"": ""timed""
        },
        ""valuable"": {
          ""worth"": {
            ""TimeExtraSecondsEnd_1"": 1
          }
        }
      },
      ""metadata"": {
        ""min_app_version"": ""2.0.5""
      }
    },
    {
      ""created"": 1459953183,
      ""available"": 1413763200,
      ""modified"": 1459953183,
      ""name"": ""TimeExtraSecondsEnd_2"",
      ""version"": 837,
      ""traits"": [
        ""TimeExtraSecondsEnd_2"",
        ""non-consumable"",
        ""buyable"",
        ""perk"",
        ""time-extension-end""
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
      ""created"": 1473281314,
      ""available"": 1473206400,
      ""modified"": 1473281314,
      ""name"": ""DoubleTokensDay_2016_09_28"",
      ""version"": 1014,
      ""traits"": [
        ""DoubleTokensDay_2016_09_28"",
        ""consumable"",
        ""valuable"",
        ""expiring-access"",
        ""double-tokens""
      ],
      ""context"": {
        ""valuable"": {
          ""worth"": {
            ""DoubleTokensDay_2016_09_28"": 1
          }
        },
        ""expiring-access"": {
          ""features"": ""double-tokens"",
          ""start-date"": 1475064000,
          ""expiration-date"": 1475154000
        }
      },
      ""metadata"": {
        ""min_app_version"": ""2.5.0""
      }
    },
    {
      ""created"": 1459953177,
      ""available"": 1413763200,
      ""modified"": 1459953177,
      ""name"": ""TimeExtraSecondsEnd_4"",
      ""version"": 833,
      ""traits"": [
        ""TimeExtraSecondsEnd_4"",
        ""non-consumable"",
        ""buyable"",
        ""perk"",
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
      ""created"": 1468421765,
      ""available"": 1467331200,
      ""modified"": 1468421765,
      ""name"": ""Sculpt"",
      ""version"": 925,
      ""traits"": [
        ""Sculpt"",
        ""non-consumable"",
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
      ""created"": 1475555270,
      ""available"": 1473206400,
      ""modified"": 1475555270,
      ""name"": ""DoubleTokensDay_2016_11_09"",
      ""version"": 1021,
      ""traits"": [
        ""DoubleTokensDay_2016_11_09"",
        ""consumable"",
        ""valuable"",
        ""expiring-access"",
        ""double-tokens""
      ],
      ""context"": {
        ""valuable"": {
          ""worth"": {
            ""DoubleTokensDay_2016_11_09"": 1
          }
        },
        ""expiring-access"": {
          ""features"": ""double-tokens"",
          ""start-date"": 1478692800,
          ""expiration-date"": 1478782800
        }
      },
      ""metadata"": {
        ""min_app_version"": ""2.5.0""
      }
    },
    {
      ""created"": 1475663037,
      ""available"": 1473206400,
      ""modified"": 1475663037,
      ""name"": ""UnlimitedEnergyDay_2016_11_30"",
      ""version"": 1025,
      ""traits"": [
        ""UnlimitedEnergyDay_2016_11_30"",
        ""consumable"",
        ""valuable"",
        ""expiring-access"",
        ""free-energy""
      ],
      ""context"": {
        ""valuable"": {
          ""worth"": {
            ""UnlimitedEnergyDay_2016_11_30"": 1
          }
        },
        ""expiring-access"": {
          ""features"": ""energy,free-energy"",
          ""start-date"": 1480507200,
          ""expiration-date"": 1480597200
        }
      },
      ""metadata"": {
        ""min_app_version"": ""2.5.0""
      }
    },
    {
      ""created"": 1458047855,
      ""available"": 1457827200,
      ""modified"": 1458047855,
      ""name"": ""Level2ForcedXPReward"",
      ""version"": 717,
      ""traits"": [
        ""Level2ForcedXPReward"",
        ""non-consumable"",
        ""valuable"",
        ""force-unique""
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
    }
  ]
}";
		}
	}
}
