/*
 * Supplies a constant JSON history string in place of stored data. It holds two entries keyed by
 * UNIX timestamps, and each entry has four minigames, three skill categories and a global section,
 * in the layout JSONUnserializer reads. Because the text is constant, every PlayerHistory read
 * parses the same content, and filters applied to one parsed collection do not carry over to the
 * next read.
 */
namespace ZENLALIA
{
    namespace History
    {
        public class MockHistoricalDataProvider : AbstractHistoricalDataProvider
        {
            public MockHistoricalDataProvider(IHistoricalDataUnserializer _unserializer)
                : base(_unserializer)
            { }
			
			
			protected override string SerializedData
			{
				get
				{
					// This is a verbatim string, so each doubled quote stands for one quote in the
					// JSON. Parsed, Anagram in the first entry gives score 3478, skill index 27
					// and rank value 1. The category objects also carry skill_rank, which
					// ParseSkillCategory ignores. From the first entry to the second, Sculpt's
					// score goes from 5540 to 8432 and global xp goes from 245 to 679.
					return @"{
				  ""123232990"": {
				    ""minigames"": {
				      ""Anagram"": {
				        ""score"": 3478,
				        ""skill_index"": 27,
				        ""skill_rank"": 1
				      },
				      ""Sculpt"": {
				        ""score"": 5540,
				        ""skill_index"": 32,
				        ""skill_rank"": 1
				      },
				      ""WhatHasChanged"": {
				        ""score"": 1230,
				        ""skill_index"": 18,
				        ""skill_rank"": 0
				      },
				      ""Directions"": {
				        ""score"": 2839,
				        ""skill_index"": 24,
				        ""skill_rank"": 1
				      }
				    },
				    ""categories"": {
				      ""memory"": {
				        ""skill_index"": 19,
				        ""skill_rank"": 0
				      },
				      ""attention"": {
				        ""skill_index"": 26,
				        ""skill_rank"": 1
				      },
				      ""reasoning"": {
				        ""skill_index"": 44,
				        ""skill_rank"": 2
				      }
				    },
				    ""global"": {
				      ""level"": 4,
				      ""xp"": 245,
				      ""overall_index"": 30
				    }
				  },
				  ""1232438293"": {
				    ""minigames"": {
				      ""Anagram"": {
				        ""score"": 3908,
				        ""skill_index"": 28,
				        ""skill_rank"": 1
				      },
				      ""Sculpt"": {
				        ""score"": 8432,
				        ""skill_index"": 36,
				        ""skill_rank"": 1
				      },
				      ""WhatHasChanged"": {
				        ""score"": 4839,
				        ""skill_index"": 22,
				        ""skill_rank"": 1
				      },
				      ""Directions"": {
				        ""score"": 5459,
				        ""skill_index"": 29,
				        ""skill_rank"": 1
				      }
				    },
				    ""categories"": {
				      ""memory"": {
				        ""skill_index"": 23,
				        ""skill_rank"": 1
				      },
				      ""attention"": {
				        ""skill_index"": 29,
				        ""skill_rank"": 1
				      },
				      ""reasoning"": {
				        ""skill_index"": 45,
				        ""skill_rank"": 2
				      }
				    },
				    ""global"": {
				      ""level"": 4,
				      ""xp"": 679,
				      ""overall_index"": 34
				    }
				  }
				}";
				}
			}
			
        }
    }

}
