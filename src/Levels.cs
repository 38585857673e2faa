/*
 * Holds the fixed data for 15 levels in two parallel variants, Rep and Sep, as static tables
 * indexed by a zero-based level number. Each level has one objective per variant, built from an
 * ObjectiveTypes value and two strings fetched through Strings.Get, plus one multiplier that both
 * variants share. Each level also has a room list per variant, and every room entry carries a
 * name, a layer index and item and enemy counts taken from the private per-room constants declared
 * first. All tables are static field initializers, so they are built once, the first time the
 * Levels type is used, and nothing here rebuilds them.
 */
using UnityEngine;

/// <summary>
/// Has no instance members: every member is a constant, a nested struct or a static table, read as
/// Levels.X. The tables agree on index. Level index i, from 0 to LEVEL_COUNT - 1, selects the same
/// level in ObjectiveRep, ObjectiveSep, LevelMultiplier, RoomsRep and RoomsSep. An index of
/// LEVEL_COUNT or more throws IndexOutOfRangeException from any of them.
/// </summary>
public class Levels {

	/// <summary>
	/// Serves as the explicit length of all five per-level tables. Each of those arrays is created
	/// with both a constant length and an initializer, so C# requires the initializer to hold
	/// exactly that many elements. Changing this value without adding or removing an entry in every
	/// table is therefore a compile error, not a silent gap at runtime.
	/// </summary>
	public const int LEVEL_COUNT = 15;
	
	#region Level details
	/// <summary>
	/// Objective for one level in one variant. It is a struct, so reading ObjectiveRep[i] into a
	/// local gives a copy, and setting fields on that copy leaves the table unchanged. Assigning
	/// through the element itself, as in ObjectiveRep[i].title = ..., does change the array.
	/// </summary>
	public struct LevelObjective{
		/// <summary>
		/// Only DESTROY, KILL_EM_ALL and BUILD occur in the tables below, and nothing in this class
		/// checks the value.
		/// </summary>
		public ObjectiveTypes type;
		/// <summary>
		/// Holds the text Strings.Get returned when the tables were initialized, not a lookup key,
		/// so it does not follow later changes in what Strings.Get would return.
		/// </summary>
		public string title;
		public string brief;
		
		/// <summary>
		/// Copies the arguments in order. Title and brief are both strings, so swapping them at a
		/// call site still compiles and puts the brief where the title belongs. Every call below
		/// passes a MISSION_TITLE key before the matching MISSION_BRIEF key.
		/// </summary>
		public LevelObjective(ObjectiveTypes objType, string objTitle, string objBrief){
			type = objType;
			title = objTitle;
			brief = objBrief;
		}
	}
	
	/// <summary>
	/// One room of one level in one variant. The same room name appears in several levels with a
	/// different layer and different counts. For example, room_8_sp is layer 0 with 230 items in
	/// level 1, but layer 1 with 225 items in level 8's Rep list. An entry is therefore identified
	/// by its level index and its position, not by its name alone. Like LevelObjective, it is a
	/// struct and is copied on read.
	/// </summary>
	public struct LevelNameAndLayer{
		
		public string name;
		/// <summary>
		/// Comes from a LAYIDX constant, and the tables use only 0, 1 and 2. The Rep and Sep
		/// entries of a room within one level read the same constant, so their layers always match.
		/// </summary>
		public int layer;
		/// <summary>
		/// Both counts come from the IC and EC constants of the matching variant. An enemy count of
		/// 0 is common: every entry for room_3_sp, room_4_sp and room_19_pl has one.
		/// </summary>
		public int totalNumberOfItems;
		public int totalNumberOfEnemies;
		
		/// <summary>
		/// Parameters run name, layer, items, enemies. The last three are all ints, so swapped
		/// arguments still compile. Every call below passes the LAYIDX constant, then IC, then EC.
		/// </summary>
		public LevelNameAndLayer(string lvlName, int lvlLayer, int lvlItems, int lvlEnemies){
			name = lvlName;
			layer = lvlLayer;
			totalNumberOfItems = lvlItems;
			totalNumberOfEnemies = lvlEnemies;
		}
	}
	//rep and sep , IC = items count, EC = enemies count
	#region R8 - RANDOM
		#region R8 - CONSTANTS
		private const int LVL1_R8_LAYIDX = 0;
		/// <summary>
		/// Constant names follow LVL&lt;level&gt;_R&lt;room&gt;_&lt;field&gt;. The level number is
		/// one-based, so LVL1 data lands at index 0 of the outer tables. Each room in each level
		/// gets five values: a layer index, then items and enemies for Rep, then items and enemies
		/// for Sep. For this room both variants hold 230 items and 24 enemies.
		/// </summary>
		private const int LVL1_R8_REP_IC = 230;
		private const int LVL1_R8_REP_EC = 24;
		private const int LVL1_R8_SEP_IC = 230;
		private const int LVL1_R8_SEP_EC = 24;
		#endregion
	#endregion
	#region R4 - IF YOU SEE THE LIGHT
		#region R4 - CONSTANTS
		/// <summary>
		/// A constant is tied to its room name only by the table entry that passes them together,
		/// for example the LVL2_R4 constants next to "room_4_sp". Renaming either side does not
		/// update the other.
		/// </summary>
		private const int LVL2_R4_LAYIDX = 0;
		private const int LVL2_R4_REP_IC = 122;
		private const int LVL2_R4_REP_EC = 0;
		private const int LVL2_R4_SEP_IC = 122;
		private const int LVL2_R4_SEP_EC = 0;
		#endregion
	#endregion
	#region R6 - THE WOODEN POD
		#region R6 - CONSTANTS
		private const int LVL2_R6_LAYIDX = 0;
		private const int LVL2_R6_REP_IC = 131;
		private const int LVL2_R6_REP_EC = 19;
		private const int LVL2_R6_SEP_IC = 131;
		private const int LVL2_R6_SEP_EC = 19;
		#endregion
	#endregion
	#region R19 - MIND THE GAP
		#region R19 - CONSTANTS
		/// <summary>
		/// Room 19 appears in levels 3, 9 and 12 with the same counts each time, 158 items and no
		/// enemies, but with layers 0, 1 and 2. Only the layer tells those entries apart.
		/// </summary>
		private const int LVL3_R19_LAYIDX = 0;
		private const int LVL3_R19_REP_IC = 158;
		private const int LVL3_R19_REP_EC = 0;
		private const int LVL3_R19_SEP_IC = 158;
		private const int LVL3_R19_SEP_EC = 0;
		#endregion
	#endregion
	#region R15 - LIFT OFF
		#region R15 - CONSTANTS
		private const int LVL3_R15_LAYIDX = 0;
		private const int LVL3_R15_REP_IC = 131;
		private const int LVL3_R15_REP_EC = 17;
		private const int LVL3_R15_SEP_IC = 131;
		private const int LVL3_R15_SEP_EC = 17;
		#endregion
	#endregion
	#region R1 - YEAOH
		#region R1 - CONSTANTS
		/// <summary>
		/// This is the first room whose variants differ: Rep has 144 items and 13 enemies, Sep 141
		/// and 15. Summed over level 4's three rooms, Rep gives 144 + 87 + 109 = 340 items and Sep
		/// gives 141 + 87 + 107 = 335. Enemies come to 13 + 0 + 18 = 31 in both variants.
		/// </summary>
		private const int LVL4_R1_LAYIDX = 0;
		private const int LVL4_R1_REP_IC = 144;
		private const int LVL4_R1_REP_EC = 13;
		private const int LVL4_R1_SEP_IC = 141;
		private const int LVL4_R1_SEP_EC = 15;
		#endregion
	#endregion
	#region R3 - THE DRAIN
		#region R3 - CONSTANTS
		/// <summary>
		/// The R3 region title recurs for level 8 below, with the same 87 items and no enemies but
		/// layer 1. Repeating a region name does no harm, but the LVL prefix is required, because
		/// two constants with the same name in one class would not compile.
		/// </summary>
		private const int LVL4_R3_LAYIDX = 0;
		private const int LVL4_R3_REP_IC = 87;
		private const int LVL4_R3_REP_EC = 0;
		private const int LVL4_R3_SEP_IC = 87;
		private const int LVL4_R3_SEP_EC = 0;
		#endregion
	#endregion
	#region R2 - WATCH YOUR FOOTING
		#region R2 - CONSTANTS
		private const int LVL4_R2_LAYIDX = 0;
		private const int LVL4_R2_REP_IC = 109;
		private const int LVL4_R2_REP_EC = 18;
		private const int LVL4_R2_SEP_IC = 107;
		private const int LVL4_R2_SEP_EC = 16;
		#endregion
	#endregion
	#region R12 - THE BUILDER
		#region R12 - CONSTANTS
		/// <summary>
		/// Here Sep has more items than Rep, 217 against 215, so neither variant is always the
		/// larger one.
		/// </summary>
		private const int LVL5_R12_LAYIDX = 0;
		private const int LVL5_R12_REP_IC = 215;
		private const int LVL5_R12_REP_EC = 20;
		private const int LVL5_R12_SEP_IC = 217;
		private const int LVL5_R12_SEP_EC = 20;
		#endregion
	#endregion
	#region R21 - KEEP TO THE LINE
		#region R21 - CONSTANTS
		private const int LVL5_R21_LAYIDX = 0;
		private const int LVL5_R21_REP_IC = 91;
		private const int LVL5_R21_REP_EC = 0;
		private const int LVL5_R21_SEP_IC = 91;
		private const int LVL5_R21_SEP_EC = 0;
		#endregion
	#endregion
	#region R14 - TOGETHER NOW
		#region R14 - CONSTANTS
		/// <summary>
		/// Room 14 is also used in level 9 with different numbers: level 5 has 162 and 160 items
		/// with 23 enemies, while level 9 has 160 items and 27 enemies in both variants.
		/// </summary>
		private const int LVL5_R14_LAYIDX = 0;
		private const int LVL5_R14_REP_IC = 162;
		private const int LVL5_R14_REP_EC = 23;
		private const int LVL5_R14_SEP_IC = 160;
		private const int LVL5_R14_SEP_EC = 23;
		#endregion
	#endregion
	#region R9 - TREASURE VAULT
		#region R9 - CONSTANTS
		/// <summary>
		/// Level 6 constants are declared R9 before R11, yet both level-6 room lists put room_11_sp
		/// at index 0. Only the order inside each table initializer decides indices; the order of
		/// these declarations does not.
		/// </summary>
		private const int LVL6_R9_LAYIDX = 0;
		private const int LVL6_R9_REP_IC = 231;
		private const int LVL6_R9_REP_EC = 29;
		private const int LVL6_R9_SEP_IC = 231;
		private const int LVL6_R9_SEP_EC = 29;
		#endregion
	#endregion
	#region R11 - STAY FOCUSED
		#region R11 - CONSTANTS
		private const int LVL6_R11_LAYIDX = 0;
		private const int LVL6_R11_REP_IC = 136;
		private const int LVL6_R11_REP_EC = 0;
		private const int LVL6_R11_SEP_IC = 136;
		private const int LVL6_R11_SEP_EC = 0;
		#endregion
	#endregion
	#region R23 - LEAP FROG
		#region R23 - CONSTANTS
		private const int LVL7_R23_LAYIDX = 0;
		private const int LVL7_R23_REP_IC = 126;
		private const int LVL7_R23_REP_EC = 0;
		private const int LVL7_R23_SEP_IC = 126;
		private const int LVL7_R23_SEP_EC = 0;
		#endregion
	#endregion
	#region R5 - DROP IN
		#region R5 - CONSTANTS
		private const int LVL7_R5_LAYIDX = 0;
		private const int LVL7_R5_REP_IC = 201;
		private const int LVL7_R5_REP_EC = 24;
		private const int LVL7_R5_SEP_IC = 201;
		private const int LVL7_R5_SEP_EC = 24;
		#endregion
	#endregion
	#region R8 - IRONICALLY
		#region R8 - CONSTANTS
		/// <summary>
		/// Every level-8 room uses layer 1, unlike the level-1 entry for the same room_8_sp, which
		/// uses layer 0. The Rep and Sep item counts also differ here, 225 against 232.
		/// </summary>
		private const int LVL8_R8_LAYIDX = 1;
		private const int LVL8_R8_REP_IC = 225;
		private const int LVL8_R8_REP_EC = 32;
		private const int LVL8_R8_SEP_IC = 232;
		private const int LVL8_R8_SEP_EC = 32;
		#endregion
	#endregion
	#region R3 - THE DRAIN
		#region R3 - CONSTANTS
		private const int LVL8_R3_LAYIDX = 1;
		private const int LVL8_R3_REP_IC = 87;
		private const int LVL8_R3_REP_EC = 0;
		private const int LVL8_R3_SEP_IC = 87;
		private const int LVL8_R3_SEP_EC = 0;
		#endregion
	#endregion
	#region R6 - TIGHT SQUEEZE
		#region R6 - CONSTANTS
		/// <summary>
		/// For this room Sep has fewer items but more enemies than Rep: 131 and 22 against 133 and
		/// 18.
		/// </summary>
		private const int LVL8_R6_LAYIDX = 1;
		private const int LVL8_R6_REP_IC = 133;
		private const int LVL8_R6_REP_EC = 18;
		private const int LVL8_R6_SEP_IC = 131;
		private const int LVL8_R6_SEP_EC = 22;
		#endregion
	#endregion
	#region R14 - TOGETHER NOW
		#region R14 - CONSTANTS
		private const int LVL9_R14_LAYIDX = 1;
		private const int LVL9_R14_REP_IC = 160;
		private const int LVL9_R14_REP_EC = 27;
		private const int LVL9_R14_SEP_IC = 160;
		private const int LVL9_R14_SEP_EC = 27;
		#endregion
	#endregion
	#region R19 - MIND THE GAP
		#region R19 - CONSTANTS
		private const int LVL9_R19_LAYIDX = 1;
		private const int LVL9_R19_REP_IC = 158;
		private const int LVL9_R19_REP_EC = 0;
		private const int LVL9_R19_SEP_IC = 158;
		private const int LVL9_R19_SEP_EC = 0;
		#endregion
	#endregion
	#region R13 - SENTINEL PATROL
		#region R13 - CONSTANTS
		/// <summary>
		/// Level 9 mixes layers: this room uses layer 0, while R14 and R19 of the same level use
		/// layer 1.
		/// </summary>
		private const int LVL9_R13_LAYIDX = 0;
		private const int LVL9_R13_REP_IC = 144;
		private const int LVL9_R13_REP_EC = 22;
		private const int LVL9_R13_SEP_IC = 144;
		private const int LVL9_R13_SEP_EC = 22;
		#endregion
	#endregion
	#region R17 - NARROW ESCAPE
		#region R17 - CONSTANTS
		private const int LVL10_R17_LAYIDX = 0;
		private const int LVL10_R17_REP_IC = 141;
		private const int LVL10_R17_REP_EC = 24;
		private const int LVL10_R17_SEP_IC = 149;
		private const int LVL10_R17_SEP_EC = 25;
		#endregion
	#endregion
	#region R20 - FINDING A WAY
		#region R20 - CONSTANTS
		private const int LVL10_R20_LAYIDX = 0;
		private const int LVL10_R20_REP_IC = 155;
		private const int LVL10_R20_REP_EC = 0;
		private const int LVL10_R20_SEP_IC = 155;
		private const int LVL10_R20_SEP_EC = 0;
		#endregion
	#endregion
	#region R18 - NEED YOU AROUND
		#region R18 - CONSTANTS
		/// <summary>
		/// This is one of the two layer-2 entries in the file; the other is level 12's R19. The
		/// other three rooms of level 10 use layer 0.
		/// </summary>
		private const int LVL10_R18_LAYIDX = 2;
		private const int LVL10_R18_REP_IC = 81;
		private const int LVL10_R18_REP_EC = 0;
		private const int LVL10_R18_SEP_IC = 81;
		private const int LVL10_R18_SEP_EC = 0;
		#endregion
	#endregion
	#region R16 - RESERVED PATH
		#region R16 - CONSTANTS
		private const int LVL10_R16_LAYIDX = 0;
		private const int LVL10_R16_REP_IC = 128;
		private const int LVL10_R16_REP_EC = 24;
		private const int LVL10_R16_SEP_IC = 121;
		private const int LVL10_R16_SEP_EC = 24;
		#endregion
	#endregion
	#region R13 - SENTINEL PATROL
		#region R13 - CONSTANTS
		/// <summary>
		/// Items match across the variants at 144, while enemies differ, 19 for Rep and 22 for Sep.
		/// </summary>
		private const int LVL11_R13_LAYIDX = 1;
		private const int LVL11_R13_REP_IC = 144;
		private const int LVL11_R13_REP_EC = 19;
		private const int LVL11_R13_SEP_IC = 144;
		private const int LVL11_R13_SEP_EC = 22;
		#endregion
	#endregion
	#region R18 - NEED YOU AROUND
		#region R18 - CONSTANTS
		/// <summary>
		/// Only the Sep item count changes here, 89 against 81. The R18 entries for levels 10 and
		/// 14 keep 81 in both variants, and this one also differs from them in layer: 0 here, 2 in
		/// level 10 and 1 in level 14.
		/// </summary>
		private const int LVL11_R18_LAYIDX = 0;
		private const int LVL11_R18_REP_IC = 81;
		private const int LVL11_R18_REP_EC = 0;
		private const int LVL11_R18_SEP_IC = 89;
		private const int LVL11_R18_SEP_EC = 0;
		#endregion
	#endregion
	#region R15 - LIFT OFF
		#region R15 - CONSTANTS
		private const int LVL11_R15_LAYIDX = 1;
		private const int LVL11_R15_REP_IC = 130;
		private const int LVL11_R15_REP_EC = 24;
		private const int LVL11_R15_SEP_IC = 130;
		private const int LVL11_R15_SEP_EC = 22;
		#endregion
	#endregion
	#region R19 - MIND THE GAP
		#region R19 - CONSTANTS
		/// <summary>
		/// This is the second layer-2 entry, with the same counts as the room-19 entries of levels
		/// 3 and 9.
		/// </summary>
		private const int LVL12_R19_LAYIDX = 2;
		private const int LVL12_R19_REP_IC = 158;
		private const int LVL12_R19_REP_EC = 0;
		private const int LVL12_R19_SEP_IC = 158;
		private const int LVL12_R19_SEP_EC = 0;
		#endregion
	#endregion
	#region R17 - NARROW ESCAPE
		#region R17 - CONSTANTS
		private const int LVL12_R17_LAYIDX = 1;
		private const int LVL12_R17_REP_IC = 141;
		private const int LVL12_R17_REP_EC = 30;
		private const int LVL12_R17_SEP_IC = 142;
		private const int LVL12_R17_SEP_EC = 30;
		#endregion
	#endregion
	#region R21 - KEEP TO THE LINE
		#region R21 - CONSTANTS
		private const int LVL12_R21_LAYIDX = 1;
		private const int LVL12_R21_REP_IC = 91;
		private const int LVL12_R21_REP_EC = 0;
		private const int LVL12_R21_SEP_IC = 91;
		private const int LVL12_R21_SEP_EC = 0;
		#endregion
	#endregion
	#region R2 - WATCH YOUR FOOTING
		#region R2 - CONSTANTS
		/// <summary>
		/// Level 13 puts all three of its rooms on layer 1. For R2, Rep has 103 items and 23
		/// enemies, and Sep has 109 and 25.
		/// </summary>
		private const int LVL13_R2_LAYIDX = 1;
		private const int LVL13_R2_REP_IC = 103;
		private const int LVL13_R2_REP_EC = 23;
		private const int LVL13_R2_SEP_IC = 109;
		private const int LVL13_R2_SEP_EC = 25;
		#endregion
	#endregion
	#region R4 - IF YOU SEE THE LIGHT
		#region R4 - CONSTANTS
		private const int LVL13_R4_LAYIDX = 1;
		private const int LVL13_R4_REP_IC = 122;
		private const int LVL13_R4_REP_EC = 0;
		private const int LVL13_R4_SEP_IC = 122;
		private const int LVL13_R4_SEP_EC = 0;
		#endregion
	#endregion
	#region R9 - TREASURE VAULT
		#region R9 - CONSTANTS
		private const int LVL13_R9_LAYIDX = 1;
		private const int LVL13_R9_REP_IC = 234;
		private const int LVL13_R9_REP_EC = 28;
		private const int LVL13_R9_SEP_IC = 231;
		private const int LVL13_R9_SEP_EC = 29;
		#endregion
	#endregion
	#region R16 - RESERVED PATH
		#region R16 - CONSTANTS
		/// <summary>
		/// Level 14 uses layer 1 for all four of its rooms. Level 10 also lists four rooms per
		/// variant, and only level 15 lists more.
		/// </summary>
		private const int LVL14_R16_LAYIDX = 1;
		private const int LVL14_R16_REP_IC = 121;
		private const int LVL14_R16_REP_EC = 27;
		private const int LVL14_R16_SEP_IC = 124;
		private const int LVL14_R16_SEP_EC = 26;
		#endregion
	#endregion
	#region R20 - FINDING A WAY
		#region R20 - CONSTANTS
		private const int LVL14_R20_LAYIDX = 1;
		private const int LVL14_R20_REP_IC = 155;
		private const int LVL14_R20_REP_EC = 0;
		private const int LVL14_R20_SEP_IC = 155;
		private const int LVL14_R20_SEP_EC = 0;
		#endregion
	#endregion
	#region R18 - NEED YOU AROUND
		#region R18 - CONSTANTS
		private const int LVL14_R18_LAYIDX = 1;
		private const int LVL14_R18_REP_IC = 81;
		private const int LVL14_R18_REP_EC = 0;
		private const int LVL14_R18_SEP_IC = 81;
		private const int LVL14_R18_SEP_EC = 0;
		#endregion
	#endregion
	#region R12 - THE BUILDER
		#region R12 - CONSTANTS
		/// <summary>
		/// Here Rep has more items and enemies than Sep, 224 and 25 against 215 and 24. In level
		/// 5's R12 it is Sep that has more items.
		/// </summary>
		private const int LVL14_R12_LAYIDX = 1;
		private const int LVL14_R12_REP_IC = 224;
		private const int LVL14_R12_REP_EC = 25;
		private const int LVL14_R12_SEP_IC = 215;
		private const int LVL14_R12_SEP_EC = 24;
		#endregion
	#endregion
	#region R7 - LOOPY
		#region R7 - CONSTANTS
		/// <summary>
		/// Level 15 has the largest lists, with five rooms per variant. Rep items total 299 + 136 +
		/// 204 + 126 + 361 = 1126 and Sep items 307 + 136 + 204 + 126 + 356 = 1129. Enemies total
		/// 42 + 0 + 28 + 0 + 36 = 106 for Rep and 42 + 0 + 30 + 0 + 36 = 108 for Sep.
		/// </summary>
		private const int LVL15_R7_LAYIDX = 0;
		private const int LVL15_R7_REP_IC = 299;
		private const int LVL15_R7_REP_EC = 42;
		private const int LVL15_R7_SEP_IC = 307;
		private const int LVL15_R7_SEP_EC = 42;
		#endregion
	#endregion
	#region R11 - STAY FOCUSED
		#region R11 - CONSTANTS
		private const int LVL15_R11_LAYIDX = 1;
		private const int LVL15_R11_REP_IC = 136;
		private const int LVL15_R11_REP_EC = 0;
		private const int LVL15_R11_SEP_IC = 136;
		private const int LVL15_R11_SEP_EC = 0;
		#endregion
	#endregion
	#region R5 - DROP IN
		#region R5 - CONSTANTS
		/// <summary>
		/// Only the enemy count differs between the variants here, 28 against 30, and that accounts
		/// for the two-enemy gap in the level-15 totals.
		/// </summary>
		private const int LVL15_R5_LAYIDX = 1;
		private const int LVL15_R5_REP_IC = 204;
		private const int LVL15_R5_REP_EC = 28;
		private const int LVL15_R5_SEP_IC = 204;
		private const int LVL15_R5_SEP_EC = 30;
		#endregion
	#endregion
	#region R23 - LEAP FROG
		#region R23 - CONSTANTS
		private const int LVL15_R23_LAYIDX = 1;
		private const int LVL15_R23_REP_IC = 126;
		private const int LVL15_R23_REP_EC = 0;
		private const int LVL15_R23_SEP_IC = 126;
		private const int LVL15_R23_SEP_EC = 0;
		#endregion
	#endregion
	#region R10 - WICKED LITTLE VALLEY
		#region R10 - CONSTANTS
		/// <summary>
		/// R10 carries the largest item counts in the file, 361 for Rep and 356 for Sep.
		/// </summary>
		private const int LVL15_R10_LAYIDX = 0;
		private const int LVL15_R10_REP_IC = 361;
		private const int LVL15_R10_REP_EC = 36;
		private const int LVL15_R10_SEP_IC = 356;
		private const int LVL15_R10_SEP_EC = 36;
		#endregion
	#endregion
	#endregion
	/// <summary>
	/// Element i is the Rep objective for level index i, and its strings come from the
	/// MISSION_TITLE_LIGHTn and MISSION_BRIEF_LIGHTn keys, where n = i + 1. Strings.Get is called
	/// 30 times here, once per title and brief, during type initialization. The trailing comments
	/// on each row are not read by any code; only the ObjectiveTypes argument sets the objective
	/// kind.
	/// </summary>
	public static LevelObjective[] ObjectiveRep = new LevelObjective[LEVEL_COUNT]{new LevelObjective(ObjectiveTypes.DESTROY, Strings.Get(StringConsts.MISSION_TITLE_LIGHT1), Strings.Get(StringConsts.MISSION_BRIEF_LIGHT1)), //destroy 1/2
																					  new LevelObjective(ObjectiveTypes.KILL_EM_ALL, Strings.Get(StringConsts.MISSION_TITLE_LIGHT2), Strings.Get(StringConsts.MISSION_BRIEF_LIGHT2)), //kea 
																					  new LevelObjective(ObjectiveTypes.BUILD, Strings.Get(StringConsts.MISSION_TITLE_LIGHT3), Strings.Get(StringConsts.MISSION_BRIEF_LIGHT3)), // 1 / 1
																					  new LevelObjective(ObjectiveTypes.DESTROY, Strings.Get(StringConsts.MISSION_TITLE_LIGHT4), Strings.Get(StringConsts.MISSION_BRIEF_LIGHT4)), //destroy 1/2
																					  new LevelObjective(ObjectiveTypes.KILL_EM_ALL, Strings.Get(StringConsts.MISSION_TITLE_LIGHT5), Strings.Get(StringConsts.MISSION_BRIEF_LIGHT5)), //kea
																					  new LevelObjective(ObjectiveTypes.KILL_EM_ALL, Strings.Get(StringConsts.MISSION_TITLE_LIGHT6), Strings.Get(StringConsts.MISSION_BRIEF_LIGHT6)), //kea 
																					  new LevelObjective(ObjectiveTypes.BUILD, Strings.Get(StringConsts.MISSION_TITLE_LIGHT7), Strings.Get(StringConsts.MISSION_BRIEF_LIGHT7)), // 2 / 2
																					  new LevelObjective(ObjectiveTypes.DESTROY, Strings.Get(StringConsts.MISSION_TITLE_LIGHT8), Strings.Get(StringConsts.MISSION_BRIEF_LIGHT8)), //destroy 2/3
																					  new LevelObjective(ObjectiveTypes.BUILD, Strings.Get(StringConsts.MISSION_TITLE_LIGHT9), Strings.Get(StringConsts.MISSION_BRIEF_LIGHT9)), // 3 / 3
																					  new LevelObjective(ObjectiveTypes.DESTROY, Strings.Get(StringConsts.MISSION_TITLE_LIGHT10), Strings.Get(StringConsts.MISSION_BRIEF_LIGHT10)), //destroy 2/3
																					  new LevelObjective(ObjectiveTypes.BUILD, Strings.Get(StringConsts.MISSION_TITLE_LIGHT11), Strings.Get(StringConsts.MISSION_BRIEF_LIGHT11)), //3 / 3
																					  new LevelObjective(ObjectiveTypes.KILL_EM_ALL, Strings.Get(StringConsts.MISSION_TITLE_LIGHT12), Strings.Get(StringConsts.MISSION_BRIEF_LIGHT12)), //kea 
																					  new LevelObjective(ObjectiveTypes.KILL_EM_ALL, Strings.Get(StringConsts.MISSION_TITLE_LIGHT13), Strings.Get(StringConsts.MISSION_BRIEF_LIGHT13)), //kea 
																					  new LevelObjective(ObjectiveTypes.DESTROY, Strings.Get(StringConsts.MISSION_TITLE_LIGHT14), Strings.Get(StringConsts.MISSION_BRIEF_LIGHT14)), // 2 / 3
																					  new LevelObjective(ObjectiveTypes.DESTROY, Strings.Get(StringConsts.MISSION_TITLE_LIGHT15), Strings.Get(StringConsts.MISSION_BRIEF_LIGHT15))}; //destroy 3/3
	
	
	/// <summary>
	/// Parallel to ObjectiveRep, but with DARK keys and often a different objective type for the
	/// same level. At index 3 Rep has DESTROY and Sep has BUILD, and at index 6 Rep has BUILD and
	/// Sep has DESTROY. KILL_EM_ALL sits at indices 1, 4, 5, 11 and 12 in both arrays. Rep has six
	/// DESTROY and four BUILD entries, while Sep has five of each.
	/// </summary>
	public static LevelObjective[] ObjectiveSep = new LevelObjective[LEVEL_COUNT]{new LevelObjective(ObjectiveTypes.DESTROY, Strings.Get(StringConsts.MISSION_TITLE_DARK1), Strings.Get(StringConsts.MISSION_BRIEF_DARK1)), //destroy
																					   new LevelObjective(ObjectiveTypes.KILL_EM_ALL, Strings.Get(StringConsts.MISSION_TITLE_DARK2), Strings.Get(StringConsts.MISSION_BRIEF_DARK2)), //kea
																					   new LevelObjective(ObjectiveTypes.BUILD, Strings.Get(StringConsts.MISSION_TITLE_DARK3), Strings.Get(StringConsts.MISSION_BRIEF_DARK3)), //build
																					   new LevelObjective(ObjectiveTypes.BUILD, Strings.Get(StringConsts.MISSION_TITLE_DARK4), Strings.Get(StringConsts.MISSION_BRIEF_DARK4)), //build
																					   new LevelObjective(ObjectiveTypes.KILL_EM_ALL, Strings.Get(StringConsts.MISSION_TITLE_DARK5), Strings.Get(StringConsts.MISSION_BRIEF_DARK5)), //kea
																					   new LevelObjective(ObjectiveTypes.KILL_EM_ALL, Strings.Get(StringConsts.MISSION_TITLE_DARK6), Strings.Get(StringConsts.MISSION_BRIEF_DARK6)), //kea
																					   new LevelObjective(ObjectiveTypes.DESTROY, Strings.Get(StringConsts.MISSION_TITLE_DARK7), Strings.Get(StringConsts.MISSION_BRIEF_DARK7)), //destroy
																					   new LevelObjective(ObjectiveTypes.BUILD, Strings.Get(StringConsts.MISSION_TITLE_DARK8), Strings.Get(StringConsts.MISSION_BRIEF_DARK8)), //build
																					   new LevelObjective(ObjectiveTypes.DESTROY, Strings.Get(StringConsts.MISSION_TITLE_DARK9), Strings.Get(StringConsts.MISSION_BRIEF_DARK9)), //destroy
																					   new LevelObjective(ObjectiveTypes.DESTROY, Strings.Get(StringConsts.MISSION_TITLE_DARK10), Strings.Get(StringConsts.MISSION_BRIEF_DARK10)), //destroy
																					   new LevelObjective(ObjectiveTypes.BUILD, Strings.Get(StringConsts.MISSION_TITLE_DARK11), Strings.Get(StringConsts.MISSION_BRIEF_DARK11)), //build
																					   new LevelObjective(ObjectiveTypes.KILL_EM_ALL, Strings.Get(StringConsts.MISSION_TITLE_DARK12), Strings.Get(StringConsts.MISSION_BRIEF_DARK12)), //kea
																					   new LevelObjective(ObjectiveTypes.KILL_EM_ALL, Strings.Get(StringConsts.MISSION_TITLE_DARK13), Strings.Get(StringConsts.MISSION_BRIEF_DARK13)), //kea
																					   new LevelObjective(ObjectiveTypes.BUILD, Strings.Get(StringConsts.MISSION_TITLE_DARK14), Strings.Get(StringConsts.MISSION_BRIEF_DARK14)), //build
																					   new LevelObjective(ObjectiveTypes.DESTROY, Strings.Get(StringConsts.MISSION_TITLE_DARK15), Strings.Get(StringConsts.MISSION_BRIEF_DARK15))}; //destroy
	
	
	/// <summary>
	/// One value per level index, shared by both variants. It rises by one every five levels, so it
	/// equals i / 5 + 1 in integer division. For example, index 7 gives 7 / 5 + 1 = 2, and index 14
	/// gives 3.
	/// </summary>
	public static int[] LevelMultiplier = new int[LEVEL_COUNT]{1, 1, 1, 1, 1, 2, 2, 2, 2 ,2, 3, 3, 3, 3, 3};
	
	/// <summary>
	/// The outer index is the level index, and each inner array holds that level's rooms with the
	/// Rep counts. Inner lengths per level are 1, 2, 2, 3, 3, 2, 2, 3, 3, 4, 3, 3, 3, 4, 5, for 46
	/// entries in all. Each inner array also has an explicit length, so its element count must
	/// match that length or the code will not compile. The trailing numbers mark each entry's inner
	/// index.
	/// </summary>
	public static LevelNameAndLayer[][] RoomsRep = new LevelNameAndLayer[LEVEL_COUNT][]{//full of secrets ?
		new LevelNameAndLayer[1]{new LevelNameAndLayer("room_8_sp", LVL1_R8_LAYIDX,LVL1_R8_REP_IC,LVL1_R8_REP_EC)},
		//IF YOU SEE THE LIGHT
		new LevelNameAndLayer[2]{new LevelNameAndLayer("room_4_sp", LVL2_R4_LAYIDX, LVL2_R4_REP_IC, LVL2_R4_REP_EC), //0
                                 new LevelNameAndLayer("room_6_sp", LVL2_R6_LAYIDX, LVL2_R6_REP_IC, LVL2_R6_REP_EC)}, //1
		//MIND THE GAP
		new LevelNameAndLayer[2]{new LevelNameAndLayer("room_19_pl", LVL3_R19_LAYIDX, LVL3_R19_REP_IC, LVL3_R19_REP_EC), //0
                                 new LevelNameAndLayer("room_15_pl", LVL3_R15_LAYIDX, LVL3_R15_REP_IC, LVL3_R15_REP_EC)}, //1
		//WATCH YOUR FOOTING
		new LevelNameAndLayer[3]{new LevelNameAndLayer("room_1_sp", LVL4_R1_LAYIDX, LVL4_R1_REP_IC, LVL4_R1_REP_EC),//0
                                 new LevelNameAndLayer("room_3_sp", LVL4_R3_LAYIDX, LVL4_R3_REP_IC, LVL4_R3_REP_EC),//1
                                 new LevelNameAndLayer("room_2_sp", LVL4_R2_LAYIDX, LVL4_R2_REP_IC, LVL4_R2_REP_EC)},//2
		//TOGETHER NOW - YOU'RE MY BEST FRIEND
		new LevelNameAndLayer[3]{new LevelNameAndLayer("room_12_pl", LVL5_R12_LAYIDX, LVL5_R12_REP_IC, LVL5_R12_REP_EC),//0
                                 new LevelNameAndLayer("room_21_pl", LVL5_R21_LAYIDX, LVL5_R21_REP_IC, LVL5_R21_REP_EC),//1
                                 new LevelNameAndLayer("room_14_pl", LVL5_R14_LAYIDX, LVL5_R14_REP_IC, LVL5_R14_REP_EC)},//2
        //STAY FOCUSED
		new LevelNameAndLayer[2]{new LevelNameAndLayer("room_11_sp", LVL6_R11_LAYIDX, LVL6_R11_REP_IC, LVL6_R11_REP_EC),//0
                                 new LevelNameAndLayer("room_9_sp", LVL6_R9_LAYIDX, LVL6_R9_REP_IC, LVL6_R9_REP_EC)},//1
        //LEAP FROG
		new LevelNameAndLayer[2]{new LevelNameAndLayer("room_23_sp", LVL7_R23_LAYIDX, LVL7_R23_REP_IC, LVL7_R23_REP_EC),//0
                                 new LevelNameAndLayer("room_5_sp",  LVL7_R5_LAYIDX, LVL7_R5_REP_IC, LVL7_R5_REP_EC)},//1
		//IRONICALLY
		new LevelNameAndLayer[3]{new LevelNameAndLayer("room_8_sp", LVL8_R8_LAYIDX, LVL8_R8_REP_IC, LVL8_R8_REP_EC), //0
                                 new LevelNameAndLayer("room_3_sp", LVL8_R3_LAYIDX, LVL8_R3_REP_IC, LVL8_R3_REP_EC), //1
                                 new LevelNameAndLayer("room_6_sp", LVL8_R6_LAYIDX, LVL8_R6_REP_IC, LVL8_R6_REP_EC)}, //2
		//TOGETHER NOW
		new LevelNameAndLayer[3]{new LevelNameAndLayer("room_14_pl", LVL9_R14_LAYIDX, LVL9_R14_REP_IC, LVL9_R14_REP_EC),//0 
                                 new LevelNameAndLayer("room_19_pl", LVL9_R19_LAYIDX, LVL9_R19_REP_IC, LVL9_R19_REP_EC),//1
                                 new LevelNameAndLayer("room_13_pl", LVL9_R13_LAYIDX, LVL9_R13_REP_IC, LVL9_R13_REP_EC)},//2
		//NARROW ESCAPE                         
		new LevelNameAndLayer[4]{new LevelNameAndLayer("room_17_pl", LVL10_R17_LAYIDX, LVL10_R17_REP_IC, LVL10_R17_REP_EC),//0
                                 new LevelNameAndLayer("room_20_pl", LVL10_R20_LAYIDX, LVL10_R20_REP_IC, LVL10_R20_REP_EC),//1
		                         new LevelNameAndLayer("room_18_pl", LVL10_R18_LAYIDX, LVL10_R18_REP_IC, LVL10_R18_REP_EC),//2 
                                 new LevelNameAndLayer("room_16_pl", LVL10_R16_LAYIDX, LVL10_R16_REP_IC, LVL10_R16_REP_EC)},//3
        //SENTINEL PATROL
		new LevelNameAndLayer[3]{new LevelNameAndLayer("room_13_pl", LVL11_R13_LAYIDX, LVL11_R13_REP_IC, LVL11_R13_REP_EC),//0
                                 new LevelNameAndLayer("room_18_pl", LVL11_R18_LAYIDX, LVL11_R18_REP_IC, LVL11_R18_REP_EC),//1
                                 new LevelNameAndLayer("room_15_pl", LVL11_R15_LAYIDX, LVL11_R15_REP_IC, LVL11_R15_REP_EC)},//2
        //KEEP TO THE LINE
		new LevelNameAndLayer[3]{new LevelNameAndLayer("room_19_pl", LVL12_R19_LAYIDX, LVL12_R19_REP_IC, LVL12_R19_REP_EC),//0
                                 new LevelNameAndLayer("room_21_pl", LVL12_R21_LAYIDX, LVL12_R21_REP_IC, LVL12_R21_REP_EC),//1
		                         new LevelNameAndLayer("room_17_pl", LVL12_R17_LAYIDX, LVL12_R17_REP_IC, LVL12_R17_REP_EC)},//2 
        //WATCH YOUR FOOTING
        new LevelNameAndLayer[3]{new LevelNameAndLayer("room_2_sp", LVL13_R2_LAYIDX, LVL13_R2_REP_IC, LVL13_R2_REP_EC),//0
                                 new LevelNameAndLayer("room_4_sp", LVL13_R4_LAYIDX, LVL13_R4_REP_IC, LVL13_R4_REP_EC),//1
                                 new LevelNameAndLayer("room_9_sp", LVL13_R9_LAYIDX, LVL13_R9_REP_IC, LVL13_R9_REP_EC)},//2 
        //TOGETHER NOW
		new LevelNameAndLayer[4]{new LevelNameAndLayer("room_16_pl", LVL14_R16_LAYIDX, LVL14_R16_REP_IC, LVL14_R16_REP_EC),//0
                                 new LevelNameAndLayer("room_20_pl", LVL14_R20_LAYIDX, LVL14_R20_REP_IC, LVL14_R20_REP_EC),//1
		                         new LevelNameAndLayer("room_18_pl", LVL14_R18_LAYIDX, LVL14_R18_REP_IC, LVL14_R18_REP_EC),//2
                                 new LevelNameAndLayer("room_12_pl", LVL14_R12_LAYIDX, LVL14_R12_REP_IC, LVL14_R12_REP_EC)},//3
           //LOOPY
		new LevelNameAndLayer[5]{new LevelNameAndLayer("room_7_sp", LVL15_R7_LAYIDX, LVL15_R7_REP_IC, LVL15_R7_REP_EC),//0
                                 new LevelNameAndLayer("room_11_sp", LVL15_R11_LAYIDX, LVL15_R11_REP_IC, LVL15_R11_REP_EC),//1
                                 new LevelNameAndLayer("room_5_sp", LVL15_R5_LAYIDX, LVL15_R5_REP_IC, LVL15_R5_REP_EC),//2
                                 new LevelNameAndLayer("room_23_sp", LVL15_R23_LAYIDX, LVL15_R23_REP_IC, LVL15_R23_REP_EC),//3
                                 new LevelNameAndLayer("room_10_sp", LVL15_R10_LAYIDX, LVL15_R10_REP_IC, LVL15_R10_REP_EC)}};//4
	
	/// <summary>
	/// Holds the same rooms per level as RoomsRep, with the Sep counts, but often in a different
	/// order. Level 4 is room_1, room_3, room_2 in Rep and room_2, room_3, room_1 here, and level
	/// 15 is fully reversed. The same inner index can therefore name different rooms in the two
	/// tables, so code that pairs entries across the variants has to match them by name rather than
	/// by position.
	/// </summary>
	public static LevelNameAndLayer[][] RoomsSep = new LevelNameAndLayer[LEVEL_COUNT][]{
		//full of secrets ?
		new LevelNameAndLayer[1]{ new LevelNameAndLayer("room_8_sp", LVL1_R8_LAYIDX, LVL1_R8_SEP_IC, LVL1_R8_SEP_EC)},
		//IF YOU SEE THE LIGHT
		new LevelNameAndLayer[2]{new LevelNameAndLayer("room_4_sp", LVL2_R4_LAYIDX , LVL2_R4_SEP_IC, LVL2_R4_SEP_EC), //0
                                 new LevelNameAndLayer("room_6_sp", LVL2_R6_LAYIDX , LVL2_R6_SEP_IC, LVL2_R6_SEP_EC)},//1
		//MIND THE GAP
		new LevelNameAndLayer[2]{new LevelNameAndLayer("room_19_pl", LVL3_R19_LAYIDX, LVL3_R19_SEP_IC, LVL3_R19_SEP_EC), //0
                                 new LevelNameAndLayer("room_15_pl", LVL3_R15_LAYIDX, LVL3_R15_SEP_IC, LVL3_R15_SEP_EC)},//1
		//WATCH YOUR FOOTING
		new LevelNameAndLayer[3]{new LevelNameAndLayer("room_2_sp", LVL4_R2_LAYIDX, LVL4_R2_SEP_IC, LVL4_R2_SEP_EC),//0
                                 new LevelNameAndLayer("room_3_sp", LVL4_R3_LAYIDX, LVL4_R3_SEP_IC, LVL4_R3_SEP_EC),//1
                                 new LevelNameAndLayer("room_1_sp", LVL4_R1_LAYIDX, LVL4_R1_SEP_IC, LVL4_R1_SEP_EC)},//2
		//TOGETHER NOW - YOU'RE MY BEST FRIEND
		new LevelNameAndLayer[3]{new LevelNameAndLayer("room_14_pl", LVL5_R14_LAYIDX, LVL5_R14_SEP_IC, LVL5_R14_SEP_EC),//0
                                 new LevelNameAndLayer("room_21_pl", LVL5_R21_LAYIDX, LVL5_R21_SEP_IC, LVL5_R21_SEP_EC),//1
                                 new LevelNameAndLayer("room_12_pl", LVL5_R12_LAYIDX, LVL5_R12_SEP_IC, LVL5_R12_SEP_EC)},//2
        //STAY FOCUSED
		new LevelNameAndLayer[2]{new LevelNameAndLayer("room_11_sp", LVL6_R11_LAYIDX, LVL6_R11_SEP_IC, LVL6_R11_SEP_EC),//0
                                 new LevelNameAndLayer("room_9_sp", LVL6_R9_LAYIDX, LVL6_R9_SEP_IC, LVL6_R9_SEP_EC)},//1
        //LEAP FROG
		new LevelNameAndLayer[2]{new LevelNameAndLayer("room_23_sp", LVL7_R23_LAYIDX, LVL7_R23_SEP_IC, LVL7_R23_SEP_EC),//0
                                 new LevelNameAndLayer("room_5_sp", LVL7_R5_LAYIDX, LVL7_R5_SEP_IC, LVL7_R5_SEP_EC)},//1
		//IRONICALLY
		new LevelNameAndLayer[3]{new LevelNameAndLayer("room_6_sp",  LVL8_R6_LAYIDX, LVL8_R6_SEP_IC, LVL8_R6_SEP_EC), //0 
                                 new LevelNameAndLayer("room_3_sp",LVL8_R3_LAYIDX , LVL8_R3_SEP_IC, LVL8_R3_SEP_EC), //1
                                 new LevelNameAndLayer("room_8_sp",  LVL8_R8_LAYIDX, LVL8_R8_SEP_IC, LVL8_R8_SEP_EC)}, //2
		//TOGETHER NOW
		new LevelNameAndLayer[3]{new LevelNameAndLayer("room_13_pl",  LVL9_R13_LAYIDX, LVL9_R13_SEP_IC, LVL9_R13_SEP_EC),//0 
                                 new LevelNameAndLayer("room_19_pl", LVL9_R19_LAYIDX, LVL9_R19_SEP_IC, LVL9_R19_SEP_EC),//1
                                 new LevelNameAndLayer("room_14_pl",  LVL9_R14_LAYIDX, LVL9_R14_SEP_IC, LVL9_R14_SEP_EC)},//2
		//NARROW ESCAPE                         
		new LevelNameAndLayer[4]{new LevelNameAndLayer("room_16_pl", LVL10_R16_LAYIDX, LVL10_R16_SEP_IC, LVL10_R16_SEP_EC),//0
                                 new LevelNameAndLayer("room_18_pl", LVL10_R18_LAYIDX, LVL10_R18_SEP_IC, LVL10_R18_SEP_EC),//1
		                         new LevelNameAndLayer("room_20_pl", LVL10_R20_LAYIDX, LVL10_R20_SEP_IC, LVL10_R20_SEP_EC),//2
                                 new LevelNameAndLayer("room_17_pl", LVL10_R17_LAYIDX, LVL10_R17_SEP_IC, LVL10_R17_SEP_EC)},//3
        //SENTINEL PATROL
		new LevelNameAndLayer[3]{new LevelNameAndLayer("room_15_pl", LVL11_R15_LAYIDX, LVL11_R15_SEP_IC, LVL11_R15_SEP_EC),//0
                                 new LevelNameAndLayer("room_18_pl", LVL11_R18_LAYIDX, LVL11_R18_SEP_IC, LVL11_R18_SEP_EC),//1
                                 new LevelNameAndLayer("room_13_pl", LVL11_R13_LAYIDX, LVL11_R13_SEP_IC, LVL11_R13_SEP_EC)},//2
        //KEEP TO THE LINE
		new LevelNameAndLayer[3]{new LevelNameAndLayer("room_21_pl", LVL12_R21_LAYIDX, LVL12_R21_SEP_IC, LVL12_R21_SEP_EC),//0
                                 new LevelNameAndLayer("room_19_pl", LVL12_R19_LAYIDX, LVL12_R19_SEP_IC, LVL12_R19_SEP_EC),//1
		                         new LevelNameAndLayer("room_17_pl", LVL12_R17_LAYIDX, LVL12_R17_SEP_IC, LVL12_R17_SEP_EC)},//2 
        //WATCH YOUR FOOTING
        new LevelNameAndLayer[3]{new LevelNameAndLayer("room_9_sp", LVL13_R9_LAYIDX, LVL13_R9_SEP_IC, LVL13_R9_SEP_EC),//0
                                 new LevelNameAndLayer("room_4_sp", LVL13_R4_LAYIDX, LVL13_R4_SEP_IC, LVL13_R4_SEP_EC),//1
                                 new LevelNameAndLayer("room_2_sp", LVL13_R2_LAYIDX, LVL13_R2_SEP_IC, LVL13_R2_SEP_EC)},//2 
        //TOGETHER NOW
		new LevelNameAndLayer[4]{new LevelNameAndLayer("room_12_pl", LVL14_R12_LAYIDX, LVL14_R12_SEP_IC, LVL14_R12_SEP_EC),//0
                                 new LevelNameAndLayer("room_18_pl", LVL14_R18_LAYIDX, LVL14_R18_SEP_IC, LVL14_R18_SEP_EC),//1
		                         new LevelNameAndLayer("room_20_pl", LVL14_R20_LAYIDX, LVL14_R20_SEP_IC, LVL14_R20_SEP_EC),//2
                                 new LevelNameAndLayer("room_16_pl", LVL14_R16_LAYIDX, LVL14_R16_SEP_IC, LVL14_R16_SEP_EC)},//3
           //LOOPY
		new LevelNameAndLayer[5]{new LevelNameAndLayer("room_10_sp", LVL15_R10_LAYIDX, LVL15_R10_SEP_IC, LVL15_R10_SEP_EC),//0
                                 new LevelNameAndLayer("room_23_sp", LVL15_R23_LAYIDX, LVL15_R23_SEP_IC, LVL15_R23_SEP_EC),//1
                                 new LevelNameAndLayer("room_5_sp", LVL15_R5_LAYIDX, LVL15_R5_SEP_IC, LVL15_R5_SEP_EC),//2
                                 new LevelNameAndLayer("room_11_sp", LVL15_R11_LAYIDX, LVL15_R11_SEP_IC, LVL15_R11_SEP_EC),//3
                                 new LevelNameAndLayer("room_7_sp", LVL15_R7_LAYIDX, LVL15_R7_SEP_IC, LVL15_R7_SEP_EC)},//4
	};
																								
}
