/*
 * Holds the game's English UI strings as public fields and lists, reached through the static
 * Instance. Awake only registers the instance; Init must then be called to load the EN_TD XML from
 * Resources and, for each section path, hand the item texts to a setter that assigns them by
 * position. The order of item elements in each section therefore decides which field gets which
 * text, and a section with fewer items than its setter reads makes Init throw.
 */
using UnityEngine;
using System.Collections.Generic;

public class Messages : MonoBehaviour {
	/// <summary>
	/// Points at the last Messages component to run Awake; null until then.
	/// </summary>
	public static Messages Instance = null;
	
	/// <summary>
	/// Filled by GetMessages from the messages section, where item 0 is the resolution text and
	/// item 1 this one, so the file order differs from this declaration order.
	/// </summary>
	public string msg_NOT_ENOUGHT_RESOURCES;
	public string msg_RESOLUTION;
	public string msg_ARE_YOU_SURE_YOU_WANT_TO_QUIT;
	public string msg_CANCEL_CONSTRUCTION;
	
	public string msg_ERR_NAME;
	public string msg_ERR_TOWN;
	public string msg_ERR_EMAIL;
	public string msg_SUCCES_SCORE;
	public string msg_FAIL_SCORE;
	public string msg_WARNING_SCORE;
	public string msg_LEVEL;
	public string msg_FAIL_SECURITY;
	public string msg_NOT_VALID_CODE;
	public string msg_CODE_DESCRIPTION;
	public string msg_BTN_LEVEL_DESCRIPTION;
	public string msg_SURVIVAL_EXCEPTION;
	public string msg_SURVIVAL_UNLOCKED;
	
	/// <summary>
	/// Filled by GetMenu from menu items 0 to 17 in declaration order.
	/// </summary>
	public string menu_RESUME;
	public string menu_NEW_GAME;
	public string menu_OPTIONS;
	public string menu_QUIT;
	public string menu_RESOLUTION;
	public string menu_AUDIO;
	public string menu_MUSIC;
	public string menu_EFFECTS;
	public string menu_VIDEO;
	public string menu_QUALITY;
	public string menu_SURVIVAL;
	public string menu_STORY;
	public string menu_WIN_NEW_GAME;
	public string menu_WIN_OPTIONS;
	public string menu_GAMEPLAY;
	public string menu_COSTS;
	public string menu_LEVEL;
	public string menu_HELP;
	
	/// <summary>
	/// Filled by GetInGame from the ingame buttons section, items 0 to 9.
	/// </summary>
	public string ingame_BTN_QUIT;
	public string ingame_BTN_NEXT_LEVEL;
	public string ingame_BTN_MAP_MAIN_MENU;
	public string ingame_BTN_MAP_NEXT_LEVEL;
	public string ingame_BTN_REPLAY;
	public string ingame_BTN_SEND;
	public string ingame_BTN_NAME;
	public string ingame_BTN_TOWN;
	public string ingame_BTN_EMAIL;
	public string ingame_BTN_SCORE;
	
	/// <summary>
	/// Tower titles and descriptions share one order across their two sections: air, arrow, flame,
	/// ice, sige, water.
	/// </summary>
	public string ingame_AIR_TOWER_TITLE;
	public string ingame_ARROW_TOWER_TITLE;
	public string ingame_FLAME_TOWER_TITLE;
	public string ingame_ICE_TOWER_TITLE;
	public string ingame_SIGE_TOWER_TITLE;
	public string ingame_WATER_TOWER_TITLE;
	
	/// <summary>
	/// Building titles and descriptions share the order workshop, townhall, stonemine, lumbermill.
	/// </summary>
	public string ingame_WORKSHOP_BUILDING_TITLE;
	public string ingame_TOWNHALL_BUILDING_TITLE;
	public string ingame_STONEMINE_BUILDING_TITLE;
	public string ingame_LUMBERMILL_BUILDING_TITLE;
	
	
	public string ingame_AIR_TOWER_DESCRIPTION;
	public string ingame_ARROW_TOWER_DESCRIPTION;
	public string ingame_FLAME_TOWER_DESCRIPTION;
	public string ingame_ICE_TOWER_DESCRIPTION;
	public string ingame_SIGE_TOWER_DESCRIPTION;
	public string ingame_WATER_TOWER_DESCRIPTION;
	
	public string ingame_WORKSHOP_BUILDING_DESCRIPTION;
	public string ingame_TOWNHALL_BUILDING_DESCRIPTION;
	public string ingame_STONEMINE_BUILDING_DESCRIPTION;
	public string ingame_LUMBERMILL_BUILDING_DESCRIPTION;
	
	/// <summary>
	/// These two buttons and the three skill labels all come from the one skils section: upgrade,
	/// destroy, range, fire rate, damage.
	/// </summary>
	public string ingame_BTN_TOWER_UPGRADE;
	public string ingame_BTN_TOWER_DESTROY;
	
	public string ingame_TOWER_SKILL_RANGE;
	public string ingame_TOWER_SKILL_FIRE_RATE;
	public string ingame_TOWER_SKILL_DAMAGE;
	
	/// <summary>
	/// Only item 0 of the upgrade section is kept.
	/// </summary>
	public string ingame_ADVANCE_DESCRIPTION;
	
	/// <summary>
	/// Unlike the fixed fields, these take every item of their section, however many; Init appends
	/// without clearing, so a second Init repeats each text.
	/// </summary>
	public List<string> tutsTxts = new List<string>();
	public List<string> introTxts = new List<string>();
	public List<string> outroTxts = new List<string>();
	
	private string xmlFileName = string.Empty;
	
	/// <summary>
	/// XPath expressions into the language file; each selects the item elements of one section,
	/// whose inner texts come back in document order.
	/// </summary>
	private string msgPath = "/language/messages/item";
	private string menuPath = "/language/menu/item";
	private string ingamePath = "/language/ingame/buttons/item";
	private string towerTitlesPath = "/language/ingame/towers/titles/item";
	private string towerDescriptionsPath = "/language/ingame/towers/descriptions/item";
	private string towerSkillsPath = "/language/ingame/towers/skils/item";
	private string buildingTitlesPath = "/language/ingame/buildings/titles/item";
	private string buildingDescriptionsPath = "/language/ingame/buildings/descriptions/item";
	private string upgradeLevelPath = "/language/ingame/upgrade/item";
	private string tutorialPath = "/language/tutorial/item";
	private string introPath = "/language/intro/item";
	private string outroPath = "/language/outro/item";
	
	void Awake () {
		Instance = this;
	}

	public void Init () {
		// The language file is always EN_TD, whatever value the field held before.
		xmlFileName = "EN_TD";
		
		List<string> items = new List<string>();
		
		// Each ReadFromResources call reparses the same asset and returns a new list, so Clear
		// empties only that list after its texts have been copied into fields or text lists.
		items = HandlingXML.ReadFromResources(xmlFileName, msgPath);
		GetMessages(items);
		items.Clear();
		
		items = HandlingXML.ReadFromResources(xmlFileName, menuPath);
		GetMenu(items);
		items.Clear();
		
		items = HandlingXML.ReadFromResources(xmlFileName, ingamePath);
		GetInGame(items);
		items.Clear();
		
		items = HandlingXML.ReadFromResources(xmlFileName, towerTitlesPath);
		GetTowersTitles(items);
		items.Clear();
		
		items = HandlingXML.ReadFromResources(xmlFileName, towerDescriptionsPath);
		GetTowersDescriptions(items);
		items.Clear();
		
		items = HandlingXML.ReadFromResources(xmlFileName, towerSkillsPath);
		GetTowersSkills(items);
		items.Clear();
		
		items = HandlingXML.ReadFromResources(xmlFileName, buildingTitlesPath);
		GetBuildingsTitles(items);
		items.Clear();
		
		items = HandlingXML.ReadFromResources(xmlFileName, buildingDescriptionsPath);
		GetBuildingsDescriptions(items);
		items.Clear();
		
		items = HandlingXML.ReadFromResources(xmlFileName, upgradeLevelPath);
		GetUpgradeLevel(items);
		items.Clear();
		
		items = HandlingXML.ReadFromResources(xmlFileName, tutorialPath);
		GetTutorial(items);
		items.Clear();
		
		
		items = HandlingXML.ReadFromResources(xmlFileName, introPath);
		GetIntro(items);
		items.Clear();
		
		items = HandlingXML.ReadFromResources(xmlFileName, outroPath);
		GetOutro(items);
		items.Clear();
	}
	
	/// <summary>
	/// Reads items 0 to 16, so the messages section needs at least 17 items or indexing throws;
	/// extra items are ignored.
	/// </summary>
	private void GetMessages(List<string> _items) {
		msg_RESOLUTION = _items[0];
		msg_NOT_ENOUGHT_RESOURCES = _items[1];
		msg_ARE_YOU_SURE_YOU_WANT_TO_QUIT = _items[2];
		msg_CANCEL_CONSTRUCTION = _items[3];
		
		msg_ERR_NAME = _items[4];
		msg_ERR_TOWN = _items[5];
		msg_ERR_EMAIL = _items[6];
		msg_SUCCES_SCORE = _items[7];
		msg_FAIL_SCORE = _items[8];
		msg_WARNING_SCORE = _items[9];
		msg_LEVEL = _items[10];
		msg_FAIL_SECURITY = _items[11];
		msg_NOT_VALID_CODE = _items[12];
		msg_CODE_DESCRIPTION = _items[13];
		msg_BTN_LEVEL_DESCRIPTION = _items[14];
		msg_SURVIVAL_EXCEPTION = _items[15];
		msg_SURVIVAL_UNLOCKED = _items[16];
	}
	
	/// <summary>
	/// Needs at least 18 menu items.
	/// </summary>
	private void GetMenu(List<string> _items) {
		menu_RESUME = _items[0];
		menu_NEW_GAME = _items[1];
		menu_OPTIONS = _items[2];
		menu_QUIT = _items[3];
		
		menu_RESOLUTION = _items[4];
		menu_AUDIO = _items[5];
		menu_MUSIC = _items[6];
		menu_EFFECTS = _items[7];
		menu_VIDEO = _items[8];
		menu_QUALITY = _items[9];
		menu_SURVIVAL = _items[10];
		menu_STORY = _items[11];
		menu_WIN_NEW_GAME = _items[12];
		menu_WIN_OPTIONS = _items[13];
		
		menu_GAMEPLAY = _items[14];
		menu_COSTS = _items[15];
		menu_LEVEL = _items[16];
		menu_HELP = _items[17];
	}
	
	/// <summary>
	/// Needs at least 10 button items.
	/// </summary>
	private void GetInGame (List<string> _items) {
		ingame_BTN_QUIT = _items[0];
		ingame_BTN_NEXT_LEVEL = _items[1];
		ingame_BTN_MAP_MAIN_MENU = _items[2];
		ingame_BTN_MAP_NEXT_LEVEL = _items[3];
		ingame_BTN_REPLAY = _items[4];
		ingame_BTN_SEND = _items[5];
		
		ingame_BTN_NAME = _items[6];
		ingame_BTN_TOWN = _items[7];
		ingame_BTN_EMAIL = _items[8];
		ingame_BTN_SCORE = _items[9];
	}
	
	/// <summary>
	/// Each tower setter needs six items; items past index 5 are ignored.
	/// </summary>
	private void GetTowersTitles (List<string> _items) {
		ingame_AIR_TOWER_TITLE = _items[0];
		ingame_ARROW_TOWER_TITLE = _items[1];
		ingame_FLAME_TOWER_TITLE = _items[2];
		ingame_ICE_TOWER_TITLE = _items[3];
		ingame_SIGE_TOWER_TITLE = _items[4];
		ingame_WATER_TOWER_TITLE = _items[5];
	}
	
	private void GetTowersDescriptions (List<string> _items) {
		ingame_AIR_TOWER_DESCRIPTION = _items[0];
		ingame_ARROW_TOWER_DESCRIPTION = _items[1];
		ingame_FLAME_TOWER_DESCRIPTION = _items[2];
		ingame_ICE_TOWER_DESCRIPTION = _items[3];
		ingame_SIGE_TOWER_DESCRIPTION = _items[4];
		ingame_WATER_TOWER_DESCRIPTION = _items[5];
	}
	
	/// <summary>
	/// Needs five items, buttons first and skill labels after.
	/// </summary>
	private void GetTowersSkills (List<string> _items) {
		ingame_BTN_TOWER_UPGRADE = _items[0];
		ingame_BTN_TOWER_DESTROY = _items[1];
		ingame_TOWER_SKILL_RANGE = _items[2];
		ingame_TOWER_SKILL_FIRE_RATE = _items[3];
		ingame_TOWER_SKILL_DAMAGE = _items[4];
	}	
	
	/// <summary>
	/// Each building setter needs four items.
	/// </summary>
	private void GetBuildingsTitles (List<string> _items) {
		ingame_WORKSHOP_BUILDING_TITLE = _items[0];
		ingame_TOWNHALL_BUILDING_TITLE = _items[1];
		ingame_STONEMINE_BUILDING_TITLE = _items[2];
		ingame_LUMBERMILL_BUILDING_TITLE = _items[3];
	}
	
	private void GetBuildingsDescriptions (List<string> _items) {
		ingame_WORKSHOP_BUILDING_DESCRIPTION = _items[0];
		ingame_TOWNHALL_BUILDING_DESCRIPTION = _items[1];
		ingame_STONEMINE_BUILDING_DESCRIPTION = _items[2];
		ingame_LUMBERMILL_BUILDING_DESCRIPTION = _items[3];
	}
	
	private void GetUpgradeLevel (List<string> _items) {
		ingame_ADVANCE_DESCRIPTION = _items[0];
	}
	
	/// <summary>
	/// Copies each item; an empty section leaves tutsTxts unchanged.
	/// </summary>
	private void GetTutorial (List<string> _items) {
		for (int i = 0; i < _items.Count; i++) {
			tutsTxts.Add(_items[i]);
		}
	}
	
	/// <summary>
	/// Same copy as GetTutorial, into introTxts.
	/// </summary>
	private void GetIntro (List<string> _items) {
		for (int i = 0; i < _items.Count; i++) {
			introTxts.Add(_items[i]);
		}
	}
	
	/// <summary>
	/// Same copy as GetTutorial, into outroTxts.
	/// </summary>
	private void GetOutro (List<string> _items) {
		for (int i = 0; i < _items.Count; i++) {
			outroTxts.Add(_items[i]);
		}
	}
}
