/*
 * Reads named text assets holding JSON and turns them into game model objects, lists and
 * dictionaries. Each parse method passes a fixed asset name to LoadDatabase, parses the text with
 * SimpleJSON (parseData uses Unity's JsonUtility instead) and copies fields into new model
 * instances, mostly into dictionaries keyed by the record's id. Some fields are strings that hold
 * JSON themselves and are parsed a second time. A few methods work on shared state as well as
 * returning results: parseConfig sets UserModel statics, parseAllUpgrade adds to GGDataBase's
 * listFindOpp, and parseHorseFood reads GGDataBase.DB.dataHorse, so horse data must already be
 * stored there. Dictionaries keyed by an asset id are filled with Add, so a repeated id throws
 * ArgumentException.
 */
using UnityEngine;
using System;
using System.Xml.Serialization;
using SimpleJSON;
using System.Collections.Generic;

/// <summary>
/// Has only static methods and keeps no cache, so every call loads and parses its asset again.
/// </summary>
public class GXMLParser
{

	/// <summary>
	/// Returns the text of the asset that Util.getTextAsset finds for dbName. res starts as null,
	/// so the branch always runs and the asset's text is returned.
	/// </summary>
	private static string LoadDatabase(string dbName)
	{
		string res = null;
		if (res == null)
		{
			TextAsset data = Util.getTextAsset(dbName);
			return data.text;
		}
		return res;
	}

	/// <summary>
	/// Maps the asset's JSON onto T through Unity's JsonUtility, unlike every other method here,
	/// which walks SimpleJSON nodes by hand.
	/// </summary>
	public static T parseData<T>(string path)
	{
		string text = LoadDatabase(path);
		return JsonUtility.FromJson<T>(text);
	}

	/// <summary>
	/// Copies five top-level values of db_config into UserModel static fields and returns nothing,
	/// so callers must run it before they read those fields.
	/// </summary>
	public static void parseConfig()
	{
		string config = LoadDatabase("db_config");
		JSONNode jConf = JSON.Parse(config);
		UserModel.baseExpHero = jConf["baseExpHero"].AsFloat;
		UserModel.percentExpHero = jConf["percentExpHero"].AsFloat;
		UserModel.theme = jConf["theme"].AsInt;
		UserModel.maxVip = jConf["maxVip"].AsInt;
		UserModel.battleBG = jConf["battleBG"].AsInt;
	}

	/// <summary>
	/// Returns the "Name" of each element of the top-level array, in the asset's order.
	/// </summary>
	public static List<string> parseEffectName()
	{
		string config = LoadDatabase("db_skill_effect");
		JSONNode jConf = JSON.Parse(config);
		List<string> lst = new List<string>();
		JSONArray arrEffect = jConf.AsArray;
		for (int i = 0; i < arrEffect.Count; i++)
		{
			JSONNode jEffect = arrEffect[i];
			lst.Add(jEffect["Name"].Value);
		}
		return lst;
	}

	/// <summary>
	/// Builds the kingdom graph in two passes. The first pass makes a Node per array entry and
	/// stores its "Move" ids. The second pass turns those ids into Edge objects, which is only
	/// possible once every node exists.
	/// </summary>
	public static Map parseMapKingdom(){
		Map map = new Map ();
		string config = LoadDatabase("db_mapKingdom");
		JSONNode jConf = JSON.Parse(config);
		List<Node> lstNode = new List<Node>();
		JSONArray arrNode = jConf.AsArray;
		for(int i = 0; i < arrNode.Count; i ++){
			JSONNode node = arrNode[i];
			int id = node ["id"].AsInt;
			string name = node ["Name"].Value;
			int type = node ["Type"].AsInt;
			Node n = new Node(id, name, type);
			JSONArray arrMove = node ["Move"].AsArray;
			// listIDNode keeps the raw neighbour ids so that the second loop can resolve them.
			n.listIDNode = new int[arrMove.Count];
			for(int m = 0; m < arrMove.Count; m ++){
				n.listIDNode[m] = arrMove[m].AsInt;
			}
			lstNode.Add(n);
		}
		for (int i = 0; i < lstNode.Count; i++) {
			for (int j = 0; j < lstNode[i].listIDNode.Length; j++) {
				Edge edge = new Edge ();
				// A Move id is treated as a 1-based position in the asset's array, not looked up
				// by node id. Move [2, 3] links to lstNode[1] and lstNode[2], so ids must match
				// array order, and an id of 0 or above the node count throws
				// ArgumentOutOfRangeException.
				edge.ConnectedNode = lstNode [lstNode [i].listIDNode [j] - 1];
				lstNode[i].Connections.Add (edge);
			}
		}
		map.Nodes = lstNode;
		return map;
	}

	/// <summary>
	/// Builds one HeroModel per array entry, keyed by its id. resKey is set to the same id.
	/// </summary>
	public static Dictionary<int, HeroModel> parseHero()
	{
		string config = LoadDatabase("db_hero");
		JSONNode jConf = JSON.Parse(config);
		JSONArray arrHero = jConf.AsArray;
		Dictionary<int, HeroModel> dicHero = new Dictionary<int, HeroModel>();
		for (int i = 0; i < arrHero.Count; i++)
		{
			JSONNode jHero = arrHero[i];
			HeroModel heroModel = new HeroModel();
			heroModel.id = jHero["id"].AsInt;
			heroModel.resKey = heroModel.id;
			heroModel.name = jHero["name"].Value;
			// Uses ToString() rather than Value, so desc holds the node's serialized JSON form and
			// not the plain string that name gets.
			heroModel.desc = jHero["desc"].ToString();
			heroModel.hp = jHero["hp"].AsInt;
			heroModel.atk = jHero["atk"].AsInt;
			heroModel.def = jHero["def"].AsInt;
			heroModel.sAtk = jHero["satk"].AsFloat;
			heroModel.sDef = jHero["sdef"].AsFloat;
			heroModel.sHp = jHero["shp"].AsFloat;
			heroModel.anger = jHero["anger"].AsInt;
			heroModel.crit = jHero["crit"].AsInt;
			heroModel.flee = jHero["flee"].AsInt;
			heroModel.accurate = jHero["accurate"].AsInt;
			heroModel.block = jHero["block"].AsInt;
			heroModel.classType = jHero["type"].AsInt;
			heroModel.pskilldesc = jHero["pskilldesc"].Value;
			heroModel.fate = jHero["fate"].AsInt;
			heroModel.item = jHero["item"].AsInt;
			heroModel.itemBonus = jHero["itemBonus"].AsInt;
			heroModel.kungfu = jHero["kungfu"].AsInt;
			heroModel.kungfuBonus = jHero["kungfuBonus"].AsInt;
			heroModel.newfate = jHero["newfate"].AsInt;
			heroModel.newfatedesc = jHero["newfatedesc"].Value;


			if (heroModel.id == 24) {
				Debug.Log ("DUYEN VK: " + heroModel.item);
			}

			// skill1 and skill2 are stored as strings that contain JSON objects, so their text is
			// parsed a second time before the fields are read.
			JSONNode jSkill1 = JSON.Parse(jHero["skill1"].Value);
			JSONNode jSkill2 = JSON.Parse(jHero["skill2"].Value);
			heroModel.normalAtk = new HeroSkill();
			heroModel.normalAtk.name = jSkill1["name"].Value;
			heroModel.normalAtk.desc = jSkill1["desc"].Value;
			heroModel.normalAtk.file = jSkill1["filename"].Value;
			heroModel.normalAtk.skillImage = jSkill1["image"].Value;
			// Only the normal attack gets the "danh_thuong" image when "image" is empty. The
			// active skill keeps whatever string the asset gives.
			if(heroModel.normalAtk.skillImage.Length == 0)
			{
				heroModel.normalAtk.skillImage = "danh_thuong";
			}
			// The nested "skill" node is kept as JSON text in data, not as parsed values. The same
			// is done for the active skill below.
			heroModel.normalAtk.data = jSkill1["skill"].ToString();

			heroModel.activeSkill = new HeroSkill();
			heroModel.activeSkill.name = jSkill2["name"].Value;
			heroModel.activeSkill.desc = jSkill2["desc"].Value;
			heroModel.activeSkill.file = jSkill2["filename"].Value;
			heroModel.activeSkill.skillImage = jSkill2["image"].Value;
			heroModel.activeSkill.data = jSkill2["skill"].ToString();

			// Each friend entry is an object, and only its "id" goes into heroFriend, in array
			// order.
			JSONArray arrShilp = jHero["friends"].AsArray;
			heroModel.heroFriend = new int[arrShilp.Count];
			for(int j = 0; j < arrShilp.Count; j ++){
				JSONNode shilp = arrShilp[j];
				heroModel.heroFriend[j] = shilp["id"].AsInt;
			}
			dicHero.Add(heroModel.id, heroModel);
		}
		return dicHero;
	}

	/// <summary>
	/// Reads the "skill" array of the db_newSkill object into a list in asset order. No lookup by
	/// id is built.
	/// </summary>
	public static List<SkillMaHoaModel> parseSkillMaHoa()
	{
		string config = LoadDatabase("db_newSkill");
		JSONNode jConf = JSON.Parse(config);
		JSONArray arrSkill = jConf["skill"].AsArray;
		List<SkillMaHoaModel> listSkilMaHoa = new List<SkillMaHoaModel>();
		for (int i = 0; i < arrSkill.Count; i++)
		{
			JSONNode temp = arrSkill[i];
			SkillMaHoaModel newModel = new SkillMaHoaModel();
			newModel.id = temp["id"].AsInt;
			newModel.skillName = temp["name"].Value;
			newModel.reqPoint = temp["reqPoint"].AsInt;
			newModel.desc = temp["desc"].Value;
			newModel.point = temp["point"].AsFloat;
			newModel.rate = temp["rate"].AsFloat;
			newModel.maxLevel = temp["maxLevel"].AsInt;
			listSkilMaHoa.Add(newModel);
		}
		return listSkilMaHoa;
	}

	/// <summary>
	/// The dictionary key is resKey, which is read from "id" just like id. numberSoulRequired comes
	/// from the "class" field.
	/// </summary>
	public static Dictionary<int, KungFuModel> parseKungfu()
	{
		string config = LoadDatabase("db_kungfu");
		JSONNode jConf = JSON.Parse(config);
		JSONArray arrKung = jConf.AsArray;
		Dictionary<int, KungFuModel> dicKungfu = new Dictionary<int, KungFuModel>();
		for (int i = 0; i < arrKung.Count; i++)
		{
			JSONNode jKung = arrKung[i];
			KungFuModel kungfuModel = new KungFuModel();
			kungfuModel.id = jKung["id"].AsInt;
			kungfuModel.resKey = jKung["id"].AsInt;
			kungfuModel.name = jKung["name"].Value;
			kungfuModel.desc = jKung["description"].Value;
			kungfuModel.point = jKung["point"].AsFloat;
			kungfuModel.rate = jKung["rate"].AsFloat;
			kungfuModel.point_type = jKung["point_type"].AsInt;
			kungfuModel.type = jKung["type"].AsInt;
			kungfuModel.numberSoulRequired = jKung["class"].AsInt;
			dicKungfu.Add(kungfuModel.resKey, kungfuModel);
		}
		return dicKungfu;
	}

	/// <summary>
	/// Reads the "used_item" array inside the db_useditem object.
	/// </summary>
	public static Dictionary<int, ItemUseModel> parseItemUse()
	{
		string config = LoadDatabase("db_useditem");
		JSONNode jConf = JSON.Parse(config);
		JSONNode itemUse = jConf["used_item"];
		JSONArray arr = itemUse.AsArray;
		Dictionary<int, ItemUseModel> dicKungfu = new Dictionary<int, ItemUseModel>();
		for (int i = 0; i < arr.Count; i++)
		{
			ItemUseModel itemUseModel = new ItemUseModel();
			JSONNode jKung = arr[i];
			itemUseModel.id = jKung["id"].AsInt;
			itemUseModel.resKey = itemUseModel.id;
			itemUseModel.name = jKung["name"].Value;
			itemUseModel.desc = jKung["desc"].Value;
			// canUse is true only when "used" is exactly 1. Values such as 0 or 2 give false.
			itemUseModel.canUse = jKung["used"].AsInt == 1 ? true : false;
			itemUseModel.classId = jKung["class_id"].AsInt;
			dicKungfu.Add(itemUseModel.id, itemUseModel);
		}
		return dicKungfu;
	}

	/// <summary>
	/// Reads the "gem" array of db_gem into GemModel entries keyed by id.
	/// </summary>
	public static Dictionary<int, GemModel> parseGem()
	{
		string config = LoadDatabase("db_gem");
		JSONNode jConf = JSON.Parse(config);
		JSONNode itemUse = jConf["gem"];
		JSONArray arr = itemUse.AsArray;
		Dictionary<int, GemModel> dicKungfu = new Dictionary<int, GemModel>();

		for (int i = 0; i < arr.Count; i++)
		{
			GemModel itemUseModel = new GemModel();
			JSONNode jKung = arr[i];
			itemUseModel.id = jKung["id"].AsInt;
			itemUseModel.resKey = itemUseModel.id;
			itemUseModel.name = jKung["name"].Value;
			itemUseModel.desc = jKung["desc"].Value;
			itemUseModel.point = jKung["point"].AsInt;
			// Turns the asset's 1-based "effect" into a 0-based point_type, so effect 1 becomes 0
			// and effect 3 becomes 2.
			itemUseModel.point_type = jKung["effect"].AsInt - 1;
			dicKungfu.Add(itemUseModel.id, itemUseModel);
		}
		return dicKungfu;
	}

	/// <summary>
	/// Reads the "gem" array, but from the db_amulet asset, and collects every entry of "effect"
	/// rather than a single value.
	/// </summary>
	public static Dictionary<int, CoPhuModel> parseCophu() {
		Dictionary<int, CoPhuModel> dicKungfu = new Dictionary<int, CoPhuModel>();

		string config = LoadDatabase("db_amulet");
		JSONNode jConf = JSON.Parse(config);
		JSONNode itemUse = jConf["gem"];
		JSONArray arr = itemUse.AsArray;
		for (int i = 0; i < arr.Count; i++)
		{
			CoPhuModel itemUseModel = new CoPhuModel();
			JSONNode jKung = arr[i];
			itemUseModel.id = jKung["id"].AsInt;
			itemUseModel.resKey = itemUseModel.id;
			itemUseModel.name = jKung["name"].Value;
			itemUseModel.desc = jKung["desc"].Value;
			JSONArray arrEffct = jKung["effect"].AsArray;
			// point_type is emptied before filling, so each model holds exactly the asset's effect
			// list whatever its constructor put there.
			itemUseModel.point_type.Clear ();
			for(int j = 0; j < arrEffct.Count; j ++){
				itemUseModel.point_type.Add (arrEffct [j].AsInt);
			}
			dicKungfu.Add(itemUseModel.id, itemUseModel);
		}
		return dicKungfu;
	}

	/// <summary>
	/// Most fields map one to one. quality comes from "type", classType from "class", and timeTotal
	/// is read as a long.
	/// </summary>
	public static Dictionary<int, ItemModel> parseItem()
	{
		string config = LoadDatabase("db_item");
		JSONNode jConf = JSON.Parse(config);
		JSONArray arrItem = jConf.AsArray;
		Dictionary<int, ItemModel> dic = new Dictionary<int, ItemModel>();
		for (int i = 0; i < arrItem.Count; i++)
		{
			ItemModel item = new ItemModel();
			JSONNode jItem = arrItem[i];
			item.id = jItem["id"].AsInt;
			item.resKey = item.id;
			item.name = jItem["name"].Value;
			item.desc = jItem["description"].Value;
			item.point = jItem["point"].AsInt;
			item.pointType = jItem["point_type"].AsInt;
			item.ratePoint = jItem["rate"].AsFloat;
			item.quality = jItem["type"].AsInt;
			item.classType = jItem["class"].AsInt;
			item.soulTotal = jItem["total_soul"].AsInt;
			item.timeTotal = jItem["total_time"].AsLong;
			item.effectActive = jItem["effect_active"].AsInt;
			item.typeActive = jItem["type_active"].AsInt;
			item.numberTypeActive = jItem["number_type_active"].AsInt;
			dic.Add(item.id, item);
		}
		return dic;
	}

	/// <summary>
	/// Each achievement has tiers. desc, required and award are parallel arrays read by the same
	/// index j, and the tier count is taken from desc, so required and award must be at least as
	/// long.
	/// </summary>
	public static List<AchievementModel> parseAchievement()
	{
		List<AchievementModel> lstData = new List<AchievementModel>();
		string config = LoadDatabase("db_achieve");
		JSONNode jConf = JSON.Parse(config);
		JSONArray arr = jConf.AsArray;
		for (int i = 0; i < arr.Count; i++)
		{
			JSONNode jAchieve = arr[i];
			AchievementModel achieve = new AchievementModel();
			achieve.id = jAchieve["id"].AsInt;
			achieve.name = jAchieve["name"].Value;
			
			JSONArray arrDesc = jAchieve["desc"].AsArray;
			JSONArray arrRequired = jAchieve["required"].AsArray;
			JSONArray arrAward = jAchieve["award"].AsArray;
			
			// num sizes all three per-tier arrays, so tier j of listDesc, required and listAward
			// describe the same step.
			int num = arrDesc.Count;
			achieve.listDesc = new string[num];
			achieve.required = new int[num];
			achieve.listAward = new AchievementAward[num];
			for(int j = 0; j < num; j ++){
				achieve.listDesc[j] = arrDesc[j].Value;
				achieve.required[j] = arrRequired[j].AsInt;
				achieve.listAward[j] = new AchievementAward();
				JSONArray arrAwardItem = arrAward[j].AsArray;
				// Each award array is flat: a type code followed by its values, with k moved
				// forward inside the body as well as by the loop. For [1, 10, 5, 4, 100], type 1
				// reads id 10 and count 5, the loop steps to index 3, then type 4 reads count 100.
				for(int k = 0; k < arrAwardItem.Count; k ++){
					int type = arrAwardItem[k++].AsInt;
					AchievementAwardItem awardItem = new AchievementAwardItem();
					awardItem.type = type;
					// Type 1 takes two values (id, count), type 2 takes two (type_item, level),
					// type 3 takes two (id, level), and types 4 and 5 take one (count). Any other
					// type reads nothing, but one slot after it is still skipped by the loop
					// increment, and an item with only its type set is added anyway.
					if(type == 1){
						awardItem.id = arrAwardItem[k++].AsInt;
						awardItem.count = arrAwardItem[k].AsInt;
					}
					else if(type == 2){
						awardItem.type_item = arrAwardItem[k++].AsInt;
						awardItem.level = arrAwardItem[k].AsInt;
					}
					else if(type == 3){
						awardItem.id = arrAwardItem[k++].AsInt;
						awardItem.level = arrAwardItem[k].AsInt;
					}
					else if(type == 4 || type == 5){
						awardItem.count = arrAwardItem[k].AsInt;
					}
					achieve.listAward[j].listAwardItem.Add(awardItem);
				}
			}
			lstData.Add(achieve);
		}
		return lstData;
	}

	/// <summary>
	/// Besides building the upgrade tables, this adds every find_opp value to the listFindOpp list
	/// held by GGDataBase.getInstanse().
	/// </summary>
	public static AllUpgradeModel parseAllUpgrade()
	{
		string config = LoadDatabase("db_level");
		JSONNode jConf = JSON.Parse(config);

		JSONNode arrFindOpp = jConf["find_opp"];
		JSONArray arrOpp = arrFindOpp.AsArray;
		for (int i = 0; i < arrOpp.Count; i++) {
			GGDataBase.getInstanse().listFindOpp.Add(arrOpp[i].AsInt);
		}

		JSONNode upItem = jConf["upgrade_item"];

		// Each stat has its own array of per-level cost arrays under "upgrade_item", and each one
		// is turned into a list in the matching field of AllUpgradeModel.
		JSONArray atkUp = upItem["atk"].AsArray;
		JSONArray defUp = upItem["def"].AsArray;
		JSONArray hpUp = upItem["hp"].AsArray;
		JSONArray critUp = upItem["crit"].AsArray;
		JSONArray fleeUp = upItem["flee"].AsArray;
		JSONArray accUp = upItem["accurate"].AsArray;
		JSONArray blockUp = upItem["block"].AsArray;
		JSONArray angerUp = upItem["anger"].AsArray;

		AllUpgradeModel all = new AllUpgradeModel();
		parseUpgrade(atkUp, all.listAtk);
		parseUpgrade(defUp, all.listDef);
		parseUpgrade(hpUp, all.listHp);
		parseUpgrade(critUp, all.listCrit);
		parseUpgrade(fleeUp, all.listFlee);
		parseUpgrade(accUp, all.listAccurate);
		parseUpgrade(blockUp, all.listBlock);
		parseUpgrade(angerUp, all.listAnger);
		return all;
	}
	/// <summary>
	/// Appends to listUp instead of replacing it. Entry i becomes level i + 1 with its values
	/// copied into silver: [[100, 200], [300]] gives level 1 with {100, 200} and level 2 with
	/// {300}.
	/// </summary>
	public static void parseUpgrade(JSONArray arrJson, List<ItemUpgradeModel> listUp)
	{
		for (int i = 0; i < arrJson.Count; i++) {
			ItemUpgradeModel itemUp = new ItemUpgradeModel ();
			JSONArray requi = arrJson [i].AsArray;
			itemUp.level = i + 1;
			itemUp.silver = new int[requi.Count];
			for (int j = 0; j < requi.Count; j++) {
				itemUp.silver [j] = requi [j].AsInt;
			}
			listUp.Add (itemUp);
		}
	}


	/// <summary>
	/// Reads scalar settings plus a "detail" array whose position carries meaning.
	/// </summary>
	public static ThuAnModel parseThuAn()
	{
		string config = LoadDatabase("db_thuan");
		JSONNode jConf = JSON.Parse(config);
		ThuAnModel thuan = new ThuAnModel ();
		thuan.numberPham = jConf ["level"].AsInt;
		thuan.numberRequire = jConf ["numberRequire"].AsInt;
		thuan.scaleCongThuMau = jConf ["scale"].AsFloat;
		thuan.scaleStreght = jConf ["scaleStrengh"].AsFloat;
		thuan.numberToStregth = jConf ["numberToStreng"].AsInt;
		JSONNode arrDetail = jConf ["detail"];
		JSONArray arr = arrDetail.AsArray;
		// Positions 0 to 3 of "detail" map to baseCong, baseThu, baseMau and baseStregth in that
		// fixed order, so the asset must keep this order and have at least four values.
		thuan.baseCong = arr [0].AsFloat;
		thuan.baseThu = arr [1].AsFloat;
		thuan.baseMau = arr [2].AsFloat;
		thuan.baseStregth = arr [3].AsFloat;
		return thuan;
	}

	/// <summary>
	/// Returns the "required" array of db_lvlbatquai as ints in asset order. The list index is the
	/// only link to a level.
	/// </summary>
	public static List<int> parseLvlBQ()
	{
		string config = LoadDatabase("db_lvlbatquai");
		JSONNode jConf = JSON.Parse(config);
		JSONNode arrRequi = jConf["required"];
		JSONArray arr = arrRequi.AsArray;
		List<int> listRe = new List<int> ();
		for (int i = 0; i < arr.Count; i++) {
			int num = arr [i].AsInt;
			listRe.Add (num);
		}
		return listRe;
	}
	/// <summary>
	/// Same shape as parseLvlBQ, but reads the "required" array of db_star.
	/// </summary>
	public static List<int> parseStar()
	{
		string config = LoadDatabase("db_star");
		JSONNode jConf = JSON.Parse(config);
		JSONNode arrRequi = jConf["required"];
		JSONArray arr = arrRequi.AsArray;
		List<int> listRe = new List<int> ();
		for (int i = 0; i < arr.Count; i++) {
			int num = arr [i].AsInt;
			listRe.Add (num);
		}
		return listRe;
	}
	/// <summary>
	/// Entry i of "required" becomes VIP level i + 1 with that koin value, so [0, 500] gives level
	/// 1 with 0 and level 2 with 500.
	/// </summary>
	public static List<VipModel> parseVip()
	{
		string config = LoadDatabase("db_vip");
		JSONNode jConf = JSON.Parse(config);
		JSONNode arrRequi = jConf["required"];
		JSONArray arr = arrRequi.AsArray;
		List<VipModel> listRe = new List<VipModel> ();
		for (int i = 0; i < arr.Count; i++) {
			VipModel vip = new VipModel ();
			vip.level = i + 1;
			vip.koin = arr [i].AsInt;
			listRe.Add (vip);
		}
		return listRe;
	}

	/// <summary>
	/// A null or empty asset text gives an empty list instead of a parse attempt. Skins are
	/// returned in asset order, not keyed.
	/// </summary>
	public static List<SkinModel> parseSkin()
	{
		string config = LoadDatabase("db_skin");
		List<SkinModel> lstData = new List<SkinModel>();
		if (!string.IsNullOrEmpty (config)) {
			JSONNode jConf = JSON.Parse (config);
			JSONArray arr = jConf.AsArray;

			for (int i = 0; i < arr.Count; i++) {
				JSONNode jData = arr[i];
				SkinModel data = new SkinModel ();
				data.id = jData["id"].AsInt;
				data.resKey = data.id;
				data.idHero = jData["hero_id"].AsInt;
				data.name = jData ["name"].Value;
				data.expired = jData ["expired"].AsLong;
				data.desc = jData ["desc"].Value;
				lstData.Add (data);
			}
		}
		return lstData;
	}
	/// <summary>
	/// Index 0 of "user_exp" is level 2, so [100, 250] yields level 2 with exp 100 and level 3 with
	/// exp 250.
	/// </summary>
	public static List<LevelModel> parseLevel()
	{
		string config = LoadDatabase("db_exp");
		JSONNode jConf = JSON.Parse(config);
		JSONNode arrUserExp = jConf["user_exp"];
		JSONArray arrExp = arrUserExp.AsArray;
		List<LevelModel> listExp = new List<LevelModel> ();
		for (int i = 0; i < arrExp.Count; i++) {
			LevelModel lv = new LevelModel ();
			lv.level = i + 2;
			lv.exp = arrExp [i].AsLong;
			listExp.Add (lv);
		}
		return listExp;
	}

	/// <summary>
	/// Same numbering as parseLevel, starting at level 2, but read from "horse_exp_lvl" of
	/// db_exp_horse.
	/// </summary>
	public static List<LevelModel> parseLevelHorse()
	{
		string config = LoadDatabase("db_exp_horse");
		JSONNode jConf = JSON.Parse(config);
		JSONNode arrUserExp = jConf["horse_exp_lvl"];
		JSONArray arrExp = arrUserExp.AsArray;
		List<LevelModel> listExp = new List<LevelModel> ();
		for (int i = 0; i < arrExp.Count; i++) {
			LevelModel lv = new LevelModel ();
			lv.level = i + 2;
			lv.exp = arrExp [i].AsLong;
			listExp.Add (lv);
		}
		return listExp;
	}
	/// <summary>
	/// Builds maps keyed by id, each holding a dataMission dictionary of its missions keyed by
	/// mission id. A repeated mission id within one map throws.
	/// </summary>
	public static Dictionary<int, MapModel> parseMap() {
		Dictionary<int, MapModel> dic = new Dictionary<int, MapModel>();

		string config = LoadDatabase("db_map");
		JSONNode jConf = JSON.Parse(config);
		JSONArray arrMap = jConf.AsArray;

		for (int i = 0; i < arrMap.Count; i++)
		{
			MapModel map = new MapModel();
			JSONNode jMap = arrMap[i];
			map.id = jMap["id"].AsInt;
			map.name = jMap["name"].Value;
			map.prefab = jMap["prefab"].Value;
			JSONArray arrData = jMap["data"].AsArray;
			for(int j = 0; j < arrData.Count; j ++){
				MapMissionModel data = new MapMissionModel ();
				JSONNode node = arrData [j];
				data.id = node ["id"].AsInt;
				data.exp = node ["exp"].AsInt;
				data.silver = node ["silver"].AsInt;
				// Every mission is given its parent map's name, since the name is read from jMap
				// and not from the mission node.
				data.name = jMap ["name"].Value;

				JSONArray arrBonus = node ["bonus"].AsArray;
				List<long> listBonus = new List<long>();
				for(int k = 0; k < arrBonus.Count; k ++){
					JSONNode bonus = arrBonus [k];
					// Bonus values are read as ints and widened into the long list that
					// RewardModel.parseListReward takes.
					listBonus.Add(bonus.AsInt);
				}
				var lstReward = RewardModel.parseListReward (listBonus, true);
				data.m_LstRewardModel = lstReward;
				// The raw bonus list is also kept next to the parsed rewards.
				data.m_LstBonusDebug = listBonus;
				JSONArray arrHero = node ["hero"].AsArray;
				data.idHero = new int[arrHero.Count];
				for(int k = 0; k < arrHero.Count; k ++){
					JSONNode hero = arrHero [k];
					data.idHero [k] = hero.AsInt;
				}
				map.dataMission.Add (data.id, data);
			}
			dic.Add(map.id, map);
		}
		return dic;
	}
	/// <summary>
	/// Fills four sections of the MGDB from db_minigame: three id-to-name tables and, for each
	/// "quay_thuong" entry, a list of reward ints under its id.
	/// </summary>
	public static MiniGame.MGDB parseMiniGame()
	{
		MiniGame.MGDB mgdb = string.Empty;
		string config = LoadDatabase("db_minigame");
		JSONNode jConf = JSON.Parse(config);
		JSONArray arrTabMiniGame = jConf["tab-mini-game"].AsArray;
		for (int i = 0; i < arrTabMiniGame.Count; i++)
		{
			int id = arrTabMiniGame[i]["id"].AsInt;
			string name = arrTabMiniGame[i]["name"].Value;
			mgdb.tabMiniGame.Add(id,name);
		}
		JSONArray arrTabBattleground = jConf["tab-battleground"].AsArray;
		for (int i = 0; i < arrTabBattleground.Count; i++)
		{
			int id = arrTabBattleground[i]["id"].AsInt;
			string name = arrTabBattleground[i]["name"].Value;
			mgdb.tabBattleground.Add(id,name);
		}
		JSONArray arrQuayThuong = jConf["quay_thuong"].AsArray;
		for (int i = 0; i < arrQuayThuong.Count; i++) {
			int id = arrQuayThuong[i]["id"].AsInt;
			JSONArray arrReward = arrQuayThuong[i]["reward"].AsArray;
			// A fresh list is added under the id first, and the following loop fills it through
			// the indexer.
			mgdb.rollReward.Add(id, new List<int>());
			for(int k = 0; k < arrReward.Count; k++) {
				mgdb.rollReward[id].Add(arrReward[k].AsInt);
			}
		}

		JSONArray arrTabQuanDoanh = jConf["tab-quandoanh"].AsArray;
		for (int i = 0; i < arrTabQuanDoanh.Count; i++)
		{
			int id = arrTabQuanDoanh[i]["id"].AsInt;
			string name = arrTabQuanDoanh[i]["name"].Value;
			mgdb.tabQuanDoanh.Add(id,name);
		}
		return mgdb;
	}

	/// <summary>
	/// Maps each entry's id to its name. A repeated id throws.
	/// </summary>
	public static Dictionary<int,string> parseBattleground()
	{
		Dictionary<int,string> arr = new Dictionary<int, string> ();
		string config = LoadDatabase("db_battleground");
		JSONNode jConf = JSON.Parse(config);
		JSONArray arrTabMiniGame = jConf.AsArray;
		for (int i = 0; i < arrTabMiniGame.Count; i++)
		{
			int id = arrTabMiniGame[i]["id"].AsInt;
			string name = arrTabMiniGame[i]["name"].Value;
			arr.Add(id,name);
		}
		return arr;
	}

	/// <summary>
	/// For each stone, "level" and "quality" are parallel arrays paired by position into stoneQty,
	/// so level [1, 2] with quality [3, 4] gives 1→3 and 2→4, and quality must be at least as long
	/// as level.
	/// </summary>
	public static Dictionary<int,StoneModel> parseStone()
	{
		Dictionary<int,StoneModel> arr = new Dictionary<int, StoneModel> ();
		string config = LoadDatabase("db_stone");
		JSONNode jConf = JSON.Parse(config);
		JSONArray arrTabMiniGame = jConf.AsArray;
		for (int i = 0; i < arrTabMiniGame.Count; i++)
		{
			StoneModel stone = new StoneModel ();
			stone.id = arrTabMiniGame[i]["id"].AsInt;
			stone.resKey = stone.id;
			stone.name = arrTabMiniGame[i]["name"].Value;
			stone.desc = arrTabMiniGame[i]["desc"].Value;
			JSONArray lsLevel = arrTabMiniGame [i] ["level"].AsArray;
			JSONArray lsPhamcap = arrTabMiniGame [i] ["quality"].AsArray;
			for (int j = 0; j < lsLevel.Count; j++) {
				stone.stoneQty.Add(lsLevel[j].AsInt, lsPhamcap[j].AsInt);
			}
			arr.Add(stone.resKey,stone);
		}
		return arr;
	}

	/// <summary>
	/// Reads the "scroll" array of db_scroll_identity. parseScrollFragmentModel reads the same
	/// array, so both dictionaries share ids and differ only in the fields they take.
	/// </summary>
	public static Dictionary<int, ScrollModel> parseScrollModel ()
	{
		string config = LoadDatabase("db_scroll_identity");
		Dictionary<int, ScrollModel> dic = new Dictionary<int, ScrollModel>();
		if (!string.IsNullOrEmpty (config)) {
			JSONNode jConfig = JSON.Parse (config);
			JSONArray arrData = jConfig ["scroll"].AsArray;
			for (int i = 0; i < arrData.Count; i++) {
				JSONNode jData = arrData [i];
				ScrollModel data = new ScrollModel ();
				data.id = jData["id"].AsInt;
				data.resKey = data.id;
				data.name = jData ["name"].Value;
				data.desc = jData["desc"].Value;
				data.m_RequireFragment = jData ["required"].AsInt;
				dic.Add (data.id, data);
			}
		}
		return dic;
	}
	/// <summary>
	/// Takes the fragment fields "name_fragment" and "desc_fragment" of the same scroll entries
	/// that parseScrollModel reads.
	/// </summary>
	public static Dictionary<int, ScrollFragmentModel> parseScrollFragmentModel ()
	{
		string config = LoadDatabase("db_scroll_identity");
		Dictionary<int, ScrollFragmentModel> dic = new Dictionary<int, ScrollFragmentModel>();
		if (!string.IsNullOrEmpty (config)) {
			JSONNode jConfig = JSON.Parse (config);
			JSONArray arrData = jConfig ["scroll"].AsArray;
			for (int i = 0; i < arrData.Count; i++) {
				JSONNode jData = arrData [i];
				ScrollFragmentModel data = new ScrollFragmentModel ();
				data.id = jData["id"].AsInt;
				data.resKey = data.id;
				data.name = jData ["name_fragment"].Value;
				data.desc = jData["desc_fragment"].Value;
				dic.Add (data.id, data);
			}
		}
		return dic;
	}

	/// <summary>
	/// Builds horses keyed by id, and only when the asset text is non-empty. The desc and
	/// desc_horse_soul texts are set in code and not read from the asset.
	/// </summary>
	public static Dictionary<int, HorseModel> parseHorse ()
	{
		string config = LoadDatabase ("db_horse");
		Dictionary<int, HorseModel> dic = new Dictionary<int, HorseModel> ();
		if (!string.IsNullOrEmpty (config)) {
			JSONNode jConfig = JSON.Parse (config);
			JSONArray arrData = jConfig.AsArray;
			for (int i = 0; i < arrData.Count; i++) {
				JSONNode jData = arrData [i];
				HorseModel data = new HorseModel ();
				data.id = jData ["id"].AsInt;
				data.resKey = data.id;
				data.name = jData ["name"].Value;
				// Turns the "%s" placeholder into "{0}", so the text can be filled with
				// string.Format.
				data.skill_des = jData ["skillDes"].Value.Replace("%s","{0}");
				data.desc = "Tuyệt thế danh mã";
				data.desc_horse_soul = "Cần " + 50 + " mảnh để triệu hồi";
				// "skillNumber" and later "food" are strings that contain JSON arrays, so each is
				// parsed again before its ints are copied.
				string arrSkill = jData ["skillNumber"].Value;
				JSONArray arrSkillNumber = JSONNode.Parse (arrSkill).AsArray;
				for (int j = 0; j < arrSkillNumber.Count; j++) {
					data.lstPointSkill.Add (arrSkillNumber [j].AsInt);
				}
				data.crit = jData ["crit"].AsInt;
				data.atk = jData ["atk"].AsInt;
				data.block = jData ["block"].AsInt;
				data.flee = jData ["flee"].AsInt;
				data.accurate = jData ["accurate"].AsInt;
				data.gold = jData ["gold"].AsLong;
				string arrFood = jData ["food"].Value;
				JSONArray arrFoodNumber = JSONNode.Parse (arrFood).AsArray;
				for (int j = 0; j < arrFoodNumber.Count; j++) {
					data.lstFood.Add(arrFoodNumber[j].AsInt);
				}
				dic.Add (data.id, data);
			}
		}
		return dic;
	}

	/// <summary>
	/// Builds food entries whose description names the horses that can eat them. It reads
	/// GGDataBase.DB.dataHorse, so parseHorse's result must already be stored there.
	/// </summary>
	public static Dictionary<int, HorseFoodModel> parseHorseFood ()
	{
		string config = LoadDatabase ("db_horse_food");
		Dictionary<int, HorseFoodModel> dic = new Dictionary<int, HorseFoodModel> ();
		if (!string.IsNullOrEmpty (config)) {
			JSONNode jConfig = JSON.Parse (config);
			JSONArray arrData = jConfig.AsArray;
			for (int i = 0; i < arrData.Count; i++) {
				JSONNode jData = arrData [i];
				HorseFoodModel data = new HorseFoodModel ();
				data.id = jData ["id"].AsInt;
				data.resKey = data.id;
				data.name = jData ["name"].Value;
				data.exp = jData ["exp"].AsInt;
				data.type = jData ["type"].AsInt;
				data.gold = jData ["gold"].AsInt;
				data.desc = "Vật phẩm dùng để tăng kinh nghiệm cho ngựa";
				List<string> tmpWeapon = new List<string>();
				// Collects the name of every horse whose lstFood contains this food's id.
				foreach (KeyValuePair<int,HorseModel> item in GGDataBase.DB.dataHorse){
					if (item.Value.lstFood.Contains(data.id)) {
						tmpWeapon.Add(item.Value.name);
					}
				}
				// The name list is added only when some horses cannot eat this food. With horses
				// A, B and C, food eaten by A and C adds " (A, C)". Food that every horse eats
				// adds nothing, and with no horses loaded 0 < 0 is false, so nothing is added
				// either.
				if (tmpWeapon.Count < GGDataBase.DB.dataHorse.Count) {
					data.desc = data.desc + " (";
					for (int j = 0; j < tmpWeapon.Count; j++) {
						data.desc = data.desc +tmpWeapon[j];
						if (j < tmpWeapon.Count - 1) {
							data.desc = data.desc + ", ";
						}
					}
					data.desc = data.desc + ")";
				}
				dic.Add (data.id, data);
			}
		}
		return dic;
	}

	/// <summary>
	/// Reads each entry's id, name and gold, and gives every equip the same fixed description.
	/// </summary>
	public static Dictionary<int, HorseEquipModel> parseHorseEquip ()
	{
		string config = LoadDatabase ("db_horse_equip");
		Dictionary<int, HorseEquipModel> dic = new Dictionary<int, HorseEquipModel>();
		if (!string.IsNullOrEmpty (config)) {
			JSONNode jConfig = JSON.Parse (config);
			JSONArray arrData = jConfig.AsArray;
			for (int i = 0; i < arrData.Count; i++) {
				JSONNode jData = arrData [i];
				HorseEquipModel data = new HorseEquipModel ();
				data.id = jData ["id"].AsInt;
				data.resKey = data.id;
				data.name = jData ["name"].Value;
				data.gold = jData ["gold"].AsInt;
				data.desc = "Nguyên liệu dùng để đột phá ngựa.";
				dic.Add (data.id, data);
			}
		}
		return dic;
	}

	/// <summary>
	/// Entry i of "upgradeLevel", "upgradeSoul" and "upgradeItem" together describe upgrade step i
	/// + 1, so all three arrays are read by the same index.
	/// </summary>
	public static Dictionary<int ,HorseConfig> parseHorseConfig()
	{
		string config = LoadDatabase("db_horse_config");
		Dictionary<int, HorseConfig> dic = new Dictionary<int, HorseConfig>();
		if (!string.IsNullOrEmpty (config)) {
			JSONNode jConfig = JSON.Parse (config);
			JSONArray arrUpgradeLevel = jConfig ["upgradeLevel"].AsArray;
			JSONArray arrUpgradeSoul = jConfig ["upgradeSoul"].AsArray;
			JSONArray arrUpgradeItem = jConfig ["upgradeItem"].AsArray;
			for (int i = 0; i < arrUpgradeLevel.Count; i++) {
				HorseConfig data = new HorseConfig ();
				data.levelDotPha = i + 1;
				data.levelHorseRequire = arrUpgradeLevel [i].AsInt;
				data.soulHorseRequire = arrUpgradeSoul [i].AsInt;
				for (int j = 0; j < arrUpgradeItem [i].Count; j++) {
					data.lstEquipRequire.Add(arrUpgradeItem [i] [j].AsInt);
				}
				// The key is the required horse level, not the step number, so two steps with the
				// same required level throw ArgumentException.
				dic.Add(data.levelHorseRequire,data);
			}
		}
		return dic;
	}
	/// <summary>
	/// Reads the "exp" array of the same db_horse_config asset. Unlike parseLevelHorse, numbering
	/// starts at level 1 and the result is keyed by level.
	/// </summary>
	public static Dictionary<int, LevelModel> parseHorseExp(){
		string config = LoadDatabase("db_horse_config");
		Dictionary<int, LevelModel> dic = new Dictionary<int, LevelModel>();
		if (!string.IsNullOrEmpty (config)) {
			JSONNode jConfig = JSON.Parse (config);
			JSONArray arrExp = jConfig ["exp"].AsArray;
			for (int i = 0; i < arrExp.Count; i++) {
				LevelModel data = new LevelModel ();
				data.level = i + 1;
				data.exp = arrExp [i].AsLong;
				dic.Add(data.level,data);
			}
		}
		return dic;
	}

	/// <summary>
	/// The price text is read from the key "name price", which has a space in it.
	/// </summary>
	public static Dictionary<int, NamePriceModel> parseNamePrice () {
		string config = LoadDatabase ("db_nameprice");
		Dictionary<int, NamePriceModel> dic = new Dictionary<int, NamePriceModel>();
		if (!string.IsNullOrEmpty (config)) {
			JSONNode jConfig = JSON.Parse (config);
			JSONArray arr = jConfig ["name_price"].AsArray;
			for (int i = 0; i < arr.Count; i++) {
				NamePriceModel data = new NamePriceModel ();
				data.id = arr [i] ["id"].AsInt;
				data.namePrice = arr [i] ["name price"].Value;
				dic.Add (data.id, data);
			}
		}
		return dic;
	}

	/// <summary>
	/// Keys are array positions starting at 0, so [5, 7] gives 0→5 and 1→7.
	/// </summary>
	public static Dictionary<int, int> parseBorderHero () {
		string config = LoadDatabase ("db_border");
		Dictionary<int,int> border = new Dictionary<int, int> ();
		if (!string.IsNullOrEmpty (config)) {
			JSONNode jConfig = JSON.Parse (config);
			JSONArray arriHero = jConfig ["border_hero"].AsArray;
			for (int i = 0; i < arriHero.Count; i++) {
				border.Add (i, arriHero [i].AsInt);
			}
		}
		return border;
	}

	/// <summary>
	/// Keys start at 1 here, unlike parseBorderHero, so [5, 7] gives 1→5 and 2→7.
	/// </summary>
	public static Dictionary<int, int> parseBorderItem ()
	{
		string config = LoadDatabase ("db_border");
		Dictionary<int,int> border = new Dictionary<int, int> ();
		if (!string.IsNullOrEmpty (config)) {
			JSONNode jConfig = JSON.Parse (config);
			JSONArray arrItem = jConfig ["border_item"].AsArray;
			for (int i = 0; i < arrItem.Count; i++) {
				border.Add (i + 1, arrItem [i].AsInt);
			}
		}
		return border;
	}

	/// <summary>
	/// Keyed by idMedal. An empty asset text returns an empty dictionary.
	/// </summary>
	public static Dictionary<int, MedalModel> parseMedal () {
		string config = LoadDatabase ("db_medal");
		Dictionary<int, MedalModel> dic = new Dictionary<int, MedalModel>();
		if (!string.IsNullOrEmpty (config)) {
			JSONNode jConfig = JSON.Parse (config);
			JSONArray arr = jConfig.AsArray;
			for (int i = 0; i < arr.Count; i++) {
				MedalModel data = new MedalModel ();
				data.idMedal = arr [i] ["id"].AsInt;
				data.nameMedal = arr [i] ["name"].Value;
				data.descMedal = arr [i] ["desc"].Value;
				dic.Add (data.idMedal, data);
			}
		}
		return dic;
	}

	/// <summary>
	/// Keyed by idAvatar, with only the id and name kept for each entry.
	/// </summary>
	public static Dictionary<int, AvatarModel> parseAvatar () {
		string config = LoadDatabase ("db_avatar");
		Dictionary<int, AvatarModel> dic = new Dictionary<int, AvatarModel>();
		if (!string.IsNullOrEmpty (config)) {
			JSONNode jConfig = JSON.Parse (config);
			JSONArray arr = jConfig.AsArray;
			for (int i = 0; i < arr.Count; i++) {
				AvatarModel data = new AvatarModel ();
				data.idAvatar = arr [i] ["id"].AsInt;
				data.nameAvatar = arr [i] ["name"].Value;
				dic.Add (data.idAvatar, data);
			}
		}
		return dic;
	}
}
