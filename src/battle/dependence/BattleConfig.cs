/*
 * Static tables of battle constants: mode ids, hero classes, buff-type and buff codes,
 * target-selection codes and stat slots, plus arrays that group those codes into sets for
 * membership checks. The arrays are public static and mutable, so a change made by any caller is
 * seen everywhere.
 */
namespace battle.dependence{
	public class BattleConfig{
		/// <summary>
		/// Holds 25 multipliers, each one of 0.5, 0.75, 1, 1.25 or 1.5.
		/// </summary>
		public static float[] ResistanceTable = new float[]{
			1f,
			1.5f,
			0.5f,
			1.25f,
			0.75f,
			0.5f,
			1f,
		    1.5f,
			1.25f,
			0.75f,
			1.5f,
			0.5f,
			1f,
			1.25f,
			0.75f,
			0.75f,
			0.75f,
			0.75f,
			1f,
			1.5f,
			1.25f,
			1.25f,
			1.25f,
			0.5f,
			1f
		};
		
		public const bool ANGER_HAS_TURN = false;
		
		public const int BATTLE_EPISODE = 1;//im game
		public const int BATTLE_GAME_THREE_KINHDOM = 2;//tranh bá đồ
		public const int BATTLE_KUNGFU_WAR = 3;//quần hùng
		public const int BATTLE_CLAN_BOSS = 4;//bang phái
		public const int BATTLE_PVP = 5;
		public const int BATTLE_ARENA = 6;

		/// <summary>
		/// Class ids run 1 to 5; no class uses 0.
		/// </summary>
		public const int HERO_CLASS_ASSASIN = 1;
		public const int HERO_CLASS_GLADIATOR = 2;
		public const int HERO_CLASS_TANK = 3;
		public const int HERO_CLASS_HUNTER = 4;
		public const int HERO_CLASS_MAGE = 5;

		public const int HERO_MASIEU = 42;
				
		public const int START_ANGER = 0;
		
		public const int PERCENT_BURNOUT = 5;
		
		public const int PERCENT_POISON = 5;
		
		/// <summary>
		/// These arrays can reference constants declared further down because const values are
		/// resolved at compile time.
		/// </summary>
		public static int[] EFFECT_COUNTING = new int[]{TYPE_BUFF_BURNOUT,
			TYPE_BUFF_POISON,
			TYPE_BUFF_SEAL_DECREASE_DAM,
			TYPE_BUFF_SEAL_INCREASE_DAM,
			TYPE_BUFF_ATK_INCREASE,
			TYPE_BUFF_DEF_INCREASE,
			TYPE_BUFF_NETRANH,
			TYPE_BUFF_CHINHXAC,
			TYPE_BUFF_BAOKICH,
			TYPE_BUFF_PHONGBAO,
			TYPE_BUFF_SILENCE,
			TYPE_MIEN_NHIEM_SKILL_DAMAGE,
			TYPE_BUFF_FIGHT_BACK,
			TYPE_BUFF_CHANGE_AVATAR,
			TYPE_BUFF_BLEED,
			TYPE_BUFF_PHONG_AN
			};
		
		/// <summary>
		/// Holds every code in EFFECT_COUNTING plus SLEEP, STUN, FREEZE and MULTI, 20 codes in all.
		/// </summary>
		public static int[] EFFECT_REMOVE = new int[]{TYPE_BUFF_BURNOUT,
			TYPE_BUFF_POISON,
			TYPE_BUFF_SEAL_DECREASE_DAM,
			TYPE_BUFF_SEAL_INCREASE_DAM,
			TYPE_BUFF_ATK_INCREASE,
			TYPE_BUFF_DEF_INCREASE,
			TYPE_BUFF_NETRANH,
			TYPE_BUFF_CHINHXAC,
			TYPE_BUFF_BAOKICH,
			TYPE_BUFF_PHONGBAO,
			TYPE_BUFF_FIGHT_BACK,
			TYPE_BUFF_CHANGE_AVATAR,
			TYPE_BUFF_BLEED,
			TYPE_MIEN_NHIEM_SKILL_DAMAGE,
			TYPE_BUFF_SLEEP,
			TYPE_BUFF_STUN,
			TYPE_BUFF_FREEZE,
			TYPE_BUFF_MULTI,
			TYPE_BUFF_SILENCE,
			TYPE_BUFF_PHONG_AN
			};
		
		/// <summary>
		/// Attack kinds 0 to 2; ATK_NORMAL shares the value 0 with the stat slot ATTACK, so read
		/// each against its own set.
		/// </summary>
		public const int ATK_NORMAL = 0;
		public const int ATK_SKILL_OPPONENT = 1;		
		public const int ATK_SKILL_RECALL = 2;
		
		/// <summary>
		/// MY_SIDE and OPP_SIDE split the target codes 1 to 25 between them with no overlap: 11 go
		/// here and 14 to OPP_SIDE.
		/// </summary>
		public static int[] MY_SIDE = new int[] {
			OPPONENT_MYSELF,
			OPPONENT_MY_TEAM,
			OPPONENT_MY_TEAM_SAME_ROW_COLUMN,
			OPPONENT_MY_TEAM_SAME_COLUMN,
			OPPONENT_MY_TEAM_2LOWEST_HP,
			OPPONENT_MY_TEAM_LOWEST_HP,
			OPPONENT_MY_TEAM_MIN_HP_PERCENT,
			OPPONENT_MY_TEAM_2RANDOM,
			OPPONENT_MY_TEAM_MAX_ATK,
			OPPONENT_MY_TEAM_MAX_CRIT,
			OPPONENT_MY_TEAM_MIN_DEF
		};
		
		/// <summary>
		/// The leading 0 matches no OPPONENT_ constant, which start at 1, so a target code of 0
		/// also passes a membership test on this array.
		/// </summary>
		public static int[] OPP_SIDE = new int[] {
			0,
			OPPONENT_NEAREST,
			OPPONENT_HORIZONTAL,
			OPPONENT_VERTICAL,
			OPPONENT_ALL_ENEMY,
			OPPONENT_CROSS,
			OPPONENT_3RANDOM,
			OPPONENT_2RANDOM,
			OPPONENT_1RANDOM,
			OPPONENT_HIGHEST_DEF,
			OPPONENT_HIGHEST_ATK,
			OPPONENT_LOWEST_HP,
			OPPONENT_HIGHEST_ANGER,
			OPPONENT_MIN_DEF,
			OPPONENT_HIGHEST_HP
		};
		
		public static int[] OPP_EFFECT_DAMAGE = new int[] {3, 5};
		
		/// <summary>
		/// Unlike the consts around it, DEBUG_TURN is a mutable static that can be toggled at run
		/// time.
		/// </summary>
		public static bool DEBUG_TURN = false;

		/// <summary>
		/// Buff type codes run 1 to 28 with 4 unassigned; the ATK and DEF increases take 5 and 6
		/// and their decreases 7 and 8, declared out of numeric order.
		/// </summary>
		public const int TYPE_BUFF_SLEEP = 1;
		public const int TYPE_BUFF_STUN = 2;
		public const int TYPE_BUFF_FREEZE = 3;
		public const int TYPE_BUFF_ATK_INCREASE = 5;
		public const int TYPE_BUFF_ATK_DECREASE = 7;
		public const int TYPE_BUFF_DEF_INCREASE = 6;
		public const int TYPE_BUFF_DEF_DECREASE = 8;
		public const int TYPE_BUFF_BURNOUT = 9;
		public const int TYPE_BUFF_SEAL_DECREASE_DAM = 10;
		public const int TYPE_BUFF_MULTI = 11;
		public const int TYPE_BUFF_CHANGE_AVATAR = 12;
		public const int TYPE_UNLIMITED_BUFF = 13;
		public const int TYPE_BUFF_POISON = 14;
		public const int TYPE_BUFF_SEAL_INCREASE_DAM = 15;
		public const int TYPE_BUFF_FIGHT_BACK = 16;
		public const int TYPE_BUFF_BLEED = 17;
		public const int TYPE_BUFF_BAOKICH = 18;
		public const int TYPE_BUFF_BAOKICH_DES = 19;
		public const int TYPE_BUFF_PHONGBAO = 20;
		public const int TYPE_BUFF_PHONGBAO_DES = 21;
		public const int TYPE_BUFF_CHINHXAC = 22;
		public const int TYPE_BUFF_CHINHXAC_DES = 23;
		public const int TYPE_BUFF_NETRANH = 24;
		public const int TYPE_BUFF_NETRANH_DES = 25;
		public const int TYPE_BUFF_SILENCE = 26;//cấm skill 
		public const int TYPE_MIEN_NHIEM_SKILL_DAMAGE = 27;//miễn nhiễm sát thương cua skill
		public const int TYPE_BUFF_PHONG_AN = 28;
		
		/// <summary>
		/// Every code here also appears in EFFECT_BAT_LOI.
		/// </summary>
		public static int[] EFFECT_MIEN_CHONG = new int[] {TYPE_BUFF_SLEEP,
		TYPE_BUFF_STUN, 
		TYPE_BUFF_FREEZE, 
		TYPE_BUFF_SEAL_INCREASE_DAM, 
		TYPE_BUFF_SEAL_DECREASE_DAM,
		TYPE_BUFF_SILENCE,
		TYPE_BUFF_PHONG_AN
		};
		
		/// <summary>
		/// TYPE_BUFF_BURNOUT is listed twice; a first-match scan such as containIntValue gives the
		/// same answer either way.
		/// </summary>
		public static int[] EFFECT_BAT_LOI = new int[] {TYPE_BUFF_SLEEP,
		TYPE_BUFF_STUN, 
		TYPE_BUFF_FREEZE,
		TYPE_BUFF_ATK_DECREASE,
		TYPE_BUFF_DEF_DECREASE,
		TYPE_BUFF_BURNOUT,
		TYPE_BUFF_SEAL_DECREASE_DAM,
		TYPE_BUFF_SEAL_INCREASE_DAM,
		TYPE_BUFF_BURNOUT, 
		TYPE_BUFF_POISON,
		TYPE_BUFF_BLEED,
		TYPE_BUFF_SILENCE,
		TYPE_BUFF_PHONG_AN
		};
		
		public const int SELF_BUFF = 1;
		
		public const int SELF_MULTI_BUFF = 4;
		
		/// <summary>
		/// The BUFF_ codes are numbered apart from TYPE_BUFF_: they run 1 to 8 and 11 to 20,
		/// leaving 9 and 10 unused. The same number, such as 5, appears in both sets, so a value
		/// must be read against the right set.
		/// </summary>
		public const int BUFF_MATLUOT = 1;
		
		public const int BUFF_POINT = 2;
		
		public const int BUFF_DECREASE = 3;
		
		public const int BUFF_RECALL = 4;
		
		public const int BUFF_BURNOUT = 5;
		
		public const int BUFF_SEAL = 6;
		
		public const int BUFF_SELF = 7;
		
		public const int BUFF_DECREASE_HP = 8;
		
		public const int BUFF_POISON = 11;
		
		public const int BUFF_FIGHT_BACK = 12;
		
		public const int BUFF_SEAL_INCREASE_DAM = 13;
		
		public const int BUFF_CHANGE_AVATAR = 14;
		
		public const int BUFF_BLEED = 15;
		
		public const int BUFF_SLEEP = 16;
		
		public const int BUFF_SILENCE = 17;
		
		public const int BUFF_MINUS_EFFECT_BAD = 18;
		
		public const int BUFF_MIEN_NHIEM_SKILL_DAMAGE = 19;
		
		public const int BUFF_ADD_TURN_EFFECT = 20;
		
		/// <summary>
		/// Target-selection codes 1 to 25, each used once; MY_SIDE and OPP_SIDE above classify
		/// them.
		/// </summary>
		public const int OPPONENT_NEAREST = 1;
		
		public const int OPPONENT_HORIZONTAL = 2;
		
		public const int OPPONENT_VERTICAL = 3;
		
		public const int OPPONENT_MYSELF = 4;
		
		public const int OPPONENT_ALL_ENEMY = 5;
		
		public const int OPPONENT_MY_TEAM = 6;
		
		public const int OPPONENT_MY_TEAM_SAME_ROW_COLUMN = 7;
		
		public const int OPPONENT_CROSS = 8;
		
		public const int OPPONENT_3RANDOM = 9;
		
		public const int OPPONENT_HIGHEST_DEF = 10;
		
		public const int OPPONENT_HIGHEST_ATK = 11;
		
		public const int OPPONENT_LOWEST_HP = 12;
		
		public const int OPPONENT_HIGHEST_ANGER = 13;
		
		public const int OPPONENT_MY_TEAM_SAME_COLUMN = 14;
		
		public const int OPPONENT_MY_TEAM_2LOWEST_HP = 15;
		
		public const int OPPONENT_MY_TEAM_LOWEST_HP = 16;
		
		public const int OPPONENT_2RANDOM = 17;
		
		public const int OPPONENT_1RANDOM = 18;
		
		public const int OPPONENT_MIN_DEF = 19;
		
		public const int OPPONENT_MY_TEAM_MIN_HP_PERCENT = 20;
		
		public const int OPPONENT_HIGHEST_HP = 21;
		
		public const int OPPONENT_MY_TEAM_2RANDOM = 22;
		
		public const int OPPONENT_MY_TEAM_MAX_ATK = 23;
		
		public const int OPPONENT_MY_TEAM_MAX_CRIT = 24;
		
		public const int OPPONENT_MY_TEAM_MIN_DEF = 25;
		
		
		/// <summary>
		/// Stat slot indexes 0 to 15; BattleUtil.getBuffIndex maps ATTACK, DEF, BAOKICH, PHONGBAO,
		/// CHINHXAC and NETRANH to BASE_ slots 9, 10, 14, 15, 13 and 12.
		/// </summary>
		public const int ATTACK = 0;
		public const int DEF = 1;
		public const int HP = 2;
		public const int BAOKICH = 3;
		public const int PHONGBAO = 4;
		public const int CHINHXAC = 5;
		public const int NETRANH = 6;
		public const int ANGER = 7;
		public const int ANGER_RATE = 8;
		public const int BASE_ATTACK = 9;
		public const int BASE_DEF = 10;
		public const int BASE_HP = 11;
		public const int BASE_NETRANH = 12;
		public const int BASE_CHINHXAC = 13;
		public const int BASE_BAOKICH = 14;
		public const int BASE_PHONGBAO = 15;
	}
}
