/*
 * Holds a player's campaign progress (current map, a progress counter, per-location completion
 * bits, three custom decks, collected cards, allies and the selected ally) and reads and writes it
 * as a binary stream. Save writes the newest layout in three sections, map then cards then allies,
 * and each Loader_Vn reads those same three sections in that order for format versions 1 to 4.
 * Older layouts store locations, cards and allies by name, so their loaders fill a lookup table
 * first, translate each stored name, and clear the table afterwards. Integers use BitConverter's
 * four-byte form, and names a four-byte length followed by two-byte chars.
 */
using System;
using System.Linq;
using System.IO;
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using GrabBag;

public class CampaignInfo : VersionedFile {
	public int mapIndex;
	public int mapProgress;
	/// <summary>
	/// Bit i records whether the location at position i of the current map is complete; the
	/// constructor sets it to null, SaveMap then writes a count of 0, and LoadMapV4 leaves the
	/// field untouched when it reads a count of 0.
	/// </summary>
	public BitArray mapLocationCompletion = new BitArray(0);
	private int currentDeckIndex;
	// NOTE : Should always be a length of 3; make array to make it easier to clamp
	public CardList[] customDecks = new CardList[0];
	public CardList collectedCards;

	public string[] allies = new string[0];

	/// <summary>
	/// -1 means no ally is selected; the SelectedAlly property normalises this field when it is
	/// read.
	/// </summary>
	private int selectedAlly = -1;

	/// <summary>
	/// These three tables are filled only while an older-format section is being read, translating
	/// stored names to resource paths or bit positions.
	/// </summary>
	private Dictionary<string, string> cardMap = new Dictionary<string, string>();
	private Dictionary<string, string> alliesMap = new Dictionary<string, string>();
	private Dictionary<string, int> locationMap = new Dictionary<string, int>();

	/// <summary>
	/// Registers one loader per format version 1 to 4, with Loader_V1 as the default.
	/// </summary>
	public CampaignInfo() : base(4, 128) {
		mapIndex = 0;
		mapLocationCompletion = null;
		mapProgress = 0;

		SelectedAlly = -1;

		DefaultLoader = Loader_V1;

		Loaders[1] = Loader_V1;
		Loaders[2] = Loader_V2;
		Loaders[3] = Loader_V3;
		Loaders[4] = Loader_V4;
	}

	public bool LoadMapV1(Stream stream, byte[] buffer) {
		// NOTE : Order is important!
		stream.Read(buffer, 0, 4);
		mapIndex = BitConverter.ToInt32(buffer, 0);
		// mapIndex has to be read before the location table is built, because each map has its own
		// set of location names and bit positions.
		InitialiseLocationMap(mapIndex);

		bool result = true;

		try {
			stream.Read(buffer, 0, 4);
			int length = BitConverter.ToInt32(buffer, 0);
			// The bit array is sized by the entry count stored in the file, and each entry's bit
			// goes at the position the location table gives its name.
			mapLocationCompletion = new BitArray(length);
			for (int i = 0; i < length; i++) {
				stream.Read(buffer, 0, 4);
				int count = BitConverter.ToInt32(buffer, 0);
				char[] characters = new char[count];
				for (int c = 0; c < count; c++) {
					stream.Read(buffer, 0, 2);
					characters[c] = BitConverter.ToChar(buffer, 0);
				}
				string key = new string(characters);

				// The completion byte is read before the name lookup so the stream stays aligned
				// even when the name is not in the table and the entry is skipped; for example on
				// map 0 an entry named loc_02 followed by a byte of 1 sets bit 1.
				stream.Read(buffer, 0, 1);
				if (locationMap.ContainsKey(key)) {
					int index = locationMap[key];
					mapLocationCompletion[index] = BitConverter.ToBoolean(buffer, 0);
				}
			}

			stream.Read(buffer, 0, 4);
			mapProgress = BitConverter.ToInt32(buffer, 0);
		}
		catch (Exception) {
			result = false;
		}

		// The table is cleared whether or not the read succeeded, since the catch has already
		// absorbed any exception.
		ClearLocationMap();

		return result;
	}

	/// <summary>
	/// Versions 2 and 3 share the version 1 map layout.
	/// </summary>
	public bool LoadMapV2(Stream stream, byte[] buffer) {
		return LoadMapV1(stream, buffer);
	}

	public bool LoadMapV3(Stream stream, byte[] buffer) {
		return LoadMapV1(stream, buffer);
	}

	/// <summary>
	/// Reads the layout written by SaveMap: map index, progress, a bit count, then one byte per
	/// bit; locations are stored by position, so no name table is needed.
	/// </summary>
	public bool LoadMapV4(Stream stream, byte[] buffer) {
		bool result = true;

		try {
			// NOTE : Order is important!
			stream.Read(buffer, 0, 4);
			mapIndex = BitConverter.ToInt32(buffer, 0);

			stream.Read(buffer, 0, 4);
			mapProgress = BitConverter.ToInt32(buffer, 0);

			stream.Read(buffer, 0, 4);
			int count = BitConverter.ToInt32(buffer, 0);
			// A count of zero keeps the previous mapLocationCompletion instead of replacing it.
			if (count > 0) {
				bool[] values = new bool[count];
				for (int i = 0; i < count; i++) {
					stream.Read(buffer, 0, 1);
					values[i] = BitConverter.ToBoolean(buffer, 0);
				}
				mapLocationCompletion = new BitArray(values);
			}
		}
		catch (Exception) {
			result = false;
		}

		return result;
	}

	/// <summary>
	/// Writes mapIndex, mapProgress, the bit count and one byte per completion bit; a null bit
	/// array is written as a count of zero so LoadMapV4 reads nothing further for it.
	/// </summary>
	public bool SaveMap(Stream stream) {
		bool result = true;

		try {
			stream.Write(BitConverter.GetBytes(mapIndex), 0, 4);
			stream.Write(BitConverter.GetBytes(mapProgress), 0, 4);
			if (mapLocationCompletion != null) {
				int count = mapLocationCompletion.Count;
				stream.Write(BitConverter.GetBytes(count), 0, 4);

				for (int i = 0; i < count; i++) {
					stream.Write(BitConverter.GetBytes(mapLocationCompletion[i]), 0, 1);
				}
			}
			else {
				stream.Write(BitConverter.GetBytes(0), 0, 4);
			}
		}
		catch (Exception) {
			result = false;
		}

		return result;
	}

	public int CurrentDeckIndex {
		get { return currentDeckIndex; }
		// Pins the index to the three custom decks, so 5 becomes 2 and -1 becomes 0; the loaders
		// assign the field directly and do not pass through this clamp.
		set { currentDeckIndex = Mathf.Clamp(value, 0, 2); }
	}

	/// <summary>
	/// Reads one card list in the name-based layout: a four-byte entry count, then one
	/// length-prefixed name per copy of a card. Known names become resource paths and repeats are
	/// tallied, so FireAxe, FireAxe, Scope yields two elements with counts 2 and 1; names missing
	/// from cardMap are dropped. Callers must fill cardMap first.
	/// </summary>
	private CardListIntermediate ReadCardListIntermediateV1(Stream stream, byte[] buffer) {
		Dictionary<string, int> cardCounts = new Dictionary<string, int>();

		CardListIntermediate intermediate;
		intermediate = new CardListIntermediate();
		List<CardListElement> cardElements = new List<CardListElement>();

		stream.Read(buffer, 0, 4);
		int size = BitConverter.ToInt32(buffer, 0);

		for (int i = 0; i < size; i++) {
			stream.Read(buffer, 0, 4);
			int count = BitConverter.ToInt32(buffer, 0);
			char[] characters = new char[count];
			for (int c = 0; c < count; c++) {
				stream.Read(buffer, 0, 2);
				characters[c] = BitConverter.ToChar(buffer, 0);
			}
			string key = new string(characters);
			if (cardMap.ContainsKey(key)) {
				string cardKey = cardMap[key];
				if (cardCounts.ContainsKey(cardKey)) {
					cardCounts[cardKey]++;
				}
				else {
					cardCounts.Add(cardKey, 1);
				}
			}
		}

		foreach (KeyValuePair<string, int> kv in cardCounts) {
			cardElements.Add(new CardListElement(kv.Key, kv.Value));
		}

		intermediate.cards = cardElements.ToArray();

		return intermediate;
	}

	// NOTE : This case is for converting V1 format to V4
	private bool LoadCardsV1(Stream stream, byte[] buffer) {
		// The version 1 layout stores a single deck, which is copied into all three custom decks,
		// and the deck selection starts at 0.
		InitialiseCardMap();

		currentDeckIndex = 0;

		bool result = true;
		CardListIntermediate intermediate;

		try {
			// NOTE : Order is important!
			intermediate = ReadCardListIntermediateV1(stream, buffer);
			customDecks = new CardList[3];
			customDecks[0] = ScriptableObject.CreateInstance<CardList>();
			customDecks[1] = ScriptableObject.CreateInstance<CardList>();
			customDecks[2] = ScriptableObject.CreateInstance<CardList>();
			customDecks[0].Copy(intermediate);
			customDecks[1].Copy(intermediate);
			customDecks[2].Copy(intermediate);
			// The second list in the stream is the collection of owned cards.
			intermediate = ReadCardListIntermediateV1(stream, buffer);
			collectedCards = ScriptableObject.CreateInstance<CardList>();
			collectedCards.Copy(intermediate);

			ClearCardMap();
		}
		catch (Exception) {
			result = false;
		}

		return result;
	}

	private bool LoadCardsV2(Stream stream, byte[] buffer) {
		return LoadCardsV1(stream, buffer);
	}

	/// <summary>
	/// Version 3 adds a stored deck index and three separate decks, each still in the name-based
	/// layout, followed by the collected cards.
	/// </summary>
	private bool LoadCardsV3(Stream stream, byte[] buffer) {
		InitialiseCardMap();

		bool result = true;
		CardListIntermediate intermediate;

		try {
			// NOTE : Order is important!
			stream.Read(buffer, 0, 4);
			currentDeckIndex = BitConverter.ToInt32(buffer, 0);

			customDecks = new CardList[3];
			customDecks[0] = ScriptableObject.CreateInstance<CardList>();
			customDecks[1] = ScriptableObject.CreateInstance<CardList>();
			customDecks[2] = ScriptableObject.CreateInstance<CardList>();

			for (int i = 0; i < 3; i++) {
				intermediate = ReadCardListIntermediateV1(stream, buffer);
				customDecks[i].Copy(intermediate);
			}

			intermediate = ReadCardListIntermediateV1(stream, buffer);
			collectedCards = ScriptableObject.CreateInstance<CardList>();
			collectedCards.Copy(intermediate);

			ClearCardMap();
		}
		catch (Exception) {
			result = false;
		}

		return result;
	}

	/// <summary>
	/// Reads the layout written by SaveCards: deck index, three decks and the collection, each list
	/// in the form read by CardListIntermediate.LoadFromStream, so no name table is involved.
	/// </summary>
	private bool LoadCardsV4(Stream stream, byte[] buffer) {
		bool result = true;

		try {
			// NOTE : Order is important!
			stream.Read(buffer, 0, 4);
			currentDeckIndex = BitConverter.ToInt32(buffer, 0);

			customDecks = new CardList[3];
			customDecks[0] = ScriptableObject.CreateInstance<CardList>();
			customDecks[1] = ScriptableObject.CreateInstance<CardList>();
			customDecks[2] = ScriptableObject.CreateInstance<CardList>();

			for (int i = 0; i < 3; i++) {
				customDecks[i].Copy(CardListIntermediate.LoadFromStream(stream, buffer));
			}

			collectedCards = ScriptableObject.CreateInstance<CardList>();
			collectedCards.Copy(CardListIntermediate.LoadFromStream(stream, buffer));
		}
		catch (Exception) {
			result = false;
		}

		return result;
	}

	/// <summary>
	/// Writes the deck index, then each entry of customDecks, then collectedCards, in the order
	/// LoadCardsV4 reads them back.
	/// </summary>
	private bool SaveCards(Stream stream) {
		// NOTE : Order is important!
		stream.Write(BitConverter.GetBytes(CurrentDeckIndex), 0, 4);

		foreach (CardList deck in customDecks) {
			deck.WriteToStream(stream);
		}

		collectedCards.WriteToStream(stream);

		return true;
	}

	public int SelectedAlly {
		get {
			// On map 0 the selection is forced to -1; on any other map it is clamped to 0 to 4, so
			// a stored -1 becomes 0. The normalised value is written back to the field, which
			// SaveAllies later writes out.
			int ret = mapIndex == 0 ? -1 : Mathf.Clamp(selectedAlly, 0, 4);
			if (selectedAlly != ret) {
				selectedAlly = ret;
			}
			return ret;
		}

		// Accepts -1 for none up to 4, so 7 is stored as 4.
		set { selectedAlly = Mathf.Clamp(value, -1, 4); }
	}

	/// <summary>
	/// A null allies array counts as empty.
	/// </summary>
	public int NumberOfAllies {
		get {
			if (allies != null) {
				return allies.Length;
			}
			return 0;
		}
	}

	/// <summary>
	/// Version 1 stores the ally count, the selected ally, then each ally's name; names are
	/// translated through alliesMap, and a name not in it leaves a null slot in allies.
	/// </summary>
	private bool LoadAlliesV1(Stream stream, byte[] buffer) {
		InitialiseAlliesMap();

		bool result = true;

		try {
			// NOTE : Order is important!
			stream.Read(buffer, 0, 4);
			int alliesSize = BitConverter.ToInt32(buffer, 0);
			stream.Read(buffer, 0, 4);
			selectedAlly = BitConverter.ToInt32(buffer, 0);

			allies = new string[alliesSize];
			for (int i = 0; i < alliesSize; i++) {
				stream.Read(buffer, 0, 4);
				int count = BitConverter.ToInt32(buffer, 0);
				char[] characters = new char[count];
				for (int c = 0; c < count; c++) {
					stream.Read(buffer, 0, 2);
					characters[c] = BitConverter.ToChar(buffer, 0);
				}
				string key = new string(characters);
				if (alliesMap.ContainsKey(key)) {
					allies[i] = alliesMap[key];
				}
			}
		}
		catch (Exception) {
			result = false;
		}

		ClearAlliesMap();

		return result;
	}

	/// <summary>
	/// From version 2 only the selected ally is stored; on success the ally list is rebuilt from
	/// every resource path in alliesMap, giving the five entries of InitialiseAlliesMap.
	/// </summary>
	private bool LoadAlliesV2(Stream stream, byte[] buffer) {
		InitialiseAlliesMap();

		bool result = true;

		try {
			// NOTE : Order is important!
			stream.Read(buffer, 0, 4);
			selectedAlly = BitConverter.ToInt32(buffer, 0);

			allies = alliesMap.Values.ToArray();
		}
		catch (Exception) {
			result = false;
		}

		ClearAlliesMap();

		return result;
	}

	private bool LoadAlliesV3(Stream stream, byte[] buffer) {
		return LoadAlliesV2(stream, buffer);
	}

	private bool LoadAlliesV4(Stream stream, byte[] buffer) {
		return LoadAlliesV2(stream, buffer);
	}

	/// <summary>
	/// Only the raw selectedAlly field is written; the ally list is not saved because LoadAlliesV2
	/// rebuilds it.
	/// </summary>
	private bool SaveAllies(Stream stream) {
		// NOTE : Order is important!
		stream.Write(BitConverter.GetBytes(selectedAlly), 0, 4);

		return true;
	}

	/// <summary>
	/// Each section is attempted in order even after an earlier one fails, and the overall result
	/// is false if any section reports failure.
	/// </summary>
	private bool Loader_V1(Stream stream, byte[] buffer) {
		bool result = true;

		if (!LoadMapV1(stream, buffer)) {
			result = false;
		}

		if (!LoadCardsV1(stream, buffer)) {
			result = false;
		}

		if (!LoadAlliesV1(stream, buffer)) {
			result = false;
		}

		return result;
	}

	private bool Loader_V2(Stream stream, byte[] buffer) {
		bool result = true;

		if (!LoadMapV2(stream, buffer)) {
			result = false;
		}

		if (!LoadCardsV2(stream, buffer)) {
			result = false;
		}

		if (!LoadAlliesV2(stream, buffer)) {
			result = false;
		}

		return result;
	}

	private bool Loader_V3(Stream stream, byte[] buffer) {
		bool result = true;

		if (!LoadMapV3(stream, buffer)) {
			result = false;
		}

		if (!LoadCardsV3(stream, buffer)) {
			result = false;
		}

		if (!LoadAlliesV3(stream, buffer)) {
			result = false;
		}

		return result;
	}

	/// <summary>
	/// Version 4 is the layout Save produces.
	/// </summary>
	private bool Loader_V4(Stream stream, byte[] buffer) {
		bool result = true;

		if (!LoadMapV4(stream, buffer)) {
			result = false;
		}

		if (!LoadCardsV4(stream, buffer)) {
			result = false;
		}

		if (!LoadAlliesV4(stream, buffer)) {
			result = false;
		}

		return result;
	}

	/// <summary>
	/// Writes the map, cards and allies sections in the order Loader_V4 reads them, going on to
	/// later sections even if an earlier one fails.
	/// </summary>
	protected override bool Save(Stream stream) {
		bool result = true;

		if (!SaveMap(stream)) {
			result = false;
		}

		if (!SaveCards(stream)) {
			result = false;
		}

		if (!SaveAllies(stream)) {
			result = false;
		}

		return result;
	}

	/// <summary>
	/// Maps card names from name-based saves to card resource paths; clearing first lets the table
	/// be rebuilt on each load without Add throwing on duplicate keys. Several stored names differ
	/// from their path, such as Prepared mapping to Card_PSM_Prepper.
	/// </summary>
	private void InitialiseCardMap() {
		cardMap.Clear();

		// NOTE : Personal Survival cards
		cardMap.Add("EnergyDrink", "Cards/GameCards/PlayerCards/Card_PSM_EnergyDrink");
		cardMap.Add("FirstAidKit", "Cards/GameCards/PlayerCards/Card_PSM_FirstAidKit");
		cardMap.Add("Prepared", "Cards/GameCards/PlayerCards/Card_PSM_Prepper");
		cardMap.Add("Toolkit", "Cards/GameCards/PlayerCards/Card_PSM_ToolKit");
		// NOTE : Physical cards
		cardMap.Add("FireAxe", "Cards/GameCards/PlayerCards/Card_PM_FireAxe");
		cardMap.Add("PneumaticCutter", "Cards/GameCards/PlayerCards/Card_PM_JawsOfLife");
		cardMap.Add("ElectricHammer", "Cards/GameCards/PlayerCards/Card_PM_PneumaticDrill");
		cardMap.Add("FireHose", "Cards/GameCards/PlayerCards/Card_PM_FireHose");
		cardMap.Add("PepperSpray", "Cards/GameCards/PlayerCards/Card_PM_PepperSpray");
		cardMap.Add("Baton", "Cards/GameCards/PlayerCards/Card_PM_Baton");
		cardMap.Add("PickAxe", "Cards/GameCards/PlayerCards/Card_PM_PickAxe");
		cardMap.Add("ScrewDriver", "Cards/GameCards/PlayerCards/Card_PM_ScrewDriver");
		cardMap.Add("ChainLock", "Cards/GameCards/PlayerCards/Card_PM_ChainLock");
		cardMap.Add("Chainsaw", "Cards/GameCards/PlayerCards/Card_PM_Chainsaw");
		// NOTE : Gun cards
		cardMap.Add("Berretta92", "Cards/GameCards/PlayerCards/Card_PG_Beretta92");
		cardMap.Add("SIGP226", "Cards/GameCards/PlayerCards/Card_PG_SIGP226");
		cardMap.Add("Magnum357", "Cards/GameCards/PlayerCards/Card_PG_Magnum357");
		cardMap.Add("SawnOff", "Cards/GameCards/PlayerCards/Card_PG_SawnOff");
		cardMap.Add("Remington870", "Cards/GameCards/PlayerCards/Card_PG_Remington870");
		cardMap.Add("MP5A3", "Cards/GameCards/PlayerCards/Card_PG_MP5A3");
		cardMap.Add("HuntingRifle", "Cards/GameCards/PlayerCards/Card_PG_HuntingRifle");
		cardMap.Add("AK47", "Cards/GameCards/PlayerCards/Card_PG_AK47");
		cardMap.Add("L22A2", "Cards/GameCards/PlayerCards/Card_PG_L22A2");
		cardMap.Add("L1A1", "Cards/GameCards/PlayerCards/Card_PG_L1A1");
		cardMap.Add("L96A1", "Cards/GameCards/PlayerCards/Card_PG_L96A1");
		cardMap.Add("SA80A2LSW", "Cards/GameCards/PlayerCards/Card_PG_SA80A2LSW");
		cardMap.Add("Javelin", "Cards/GameCards/PlayerCards/Card_PG_Javelin");
		cardMap.Add("Barrett", "Cards/GameCards/PlayerCards/Card_PG_Barrett");
		cardMap.Add("USAS12", "Cards/GameCards/PlayerCards/Card_PG_USAS12");
		cardMap.Add("StenGun", "Cards/GameCards/PlayerCards/Card_PG_StenGun");
		// NOTE : Gun Modifier cards
		cardMap.Add("ReflexSight", "Cards/GameCards/PlayerCards/Card_PGM_ReflexSight");
		cardMap.Add("Scope", "Cards/GameCards/PlayerCards/Card_PGM_Scope");
		cardMap.Add("HollowPoints", "Cards/GameCards/PlayerCards/Card_PGM_HollowPoints");
		cardMap.Add("Sabot", "Cards/GameCards/PlayerCards/Card_PGM_Sabot");
		cardMap.Add("RubberBullets", "Cards/GameCards/PlayerCards/Card_PGM_RubberBullets");
		cardMap.Add("WeaponMount", "Cards/GameCards/PlayerCards/Card_PGM_WeaponMount");
		cardMap.Add("ExtendedRifleMags", "Cards/GameCards/PlayerCards/Card_PGM_ExtendedMags");
		cardMap.Add("ExtendedPistolMags", "Cards/GameCards/PlayerCards/Card_PGM_ExtendedPistolMags");
		// NOTE : Barrier cards
		cardMap.Add("TempWoodBarricade", "Cards/GameCards/PlayerCards/Card_PB_TempWoodBarricade");
		cardMap.Add("WoodPlanks", "Cards/GameCards/PlayerCards/Card_PBM_WoodPlanks");
		cardMap.Add("SheetMetal", "Cards/GameCards/PlayerCards/Card_PBM_SheetMetal");
		// NOTE : Barrier Trap cards
		cardMap.Add("Claymore", "Cards/GameCards/PlayerCards/Card_PBM_Claymore");
		cardMap.Add("ElectricTrap", "Cards/GameCards/PlayerCards/Card_PBM_ElectricTrap");
		cardMap.Add("BlastingChargeTrap", "Cards/GameCards/PlayerCards/Card_PBM_BlastingChargeTrap");
		// NOTE : Power Up cards
		cardMap.Add("Reload", "Cards/GameCards/PlayerCards/Card_PI_Reload");
		cardMap.Add("Rocket", "Cards/GameCards/PlayerCards/Card_PI_Rocket");
		cardMap.Add("RepairBarricade", "Cards/GameCards/PlayerCards/Card_PI_RepairBarricade");
		cardMap.Add("AdrenalineRush", "Cards/GameCards/PlayerCards/Card_PI_AdrenalineRush");
		cardMap.Add("Focus", "Cards/GameCards/PlayerCards/Card_PI_Focus");
		cardMap.Add("TearGasGrenade", "Cards/GameCards/PlayerCards/Card_PI_TearGasGrenade");
		cardMap.Add("Bandages", "Cards/GameCards/PlayerCards/Card_PI_Bandages");
		cardMap.Add("Booster", "Cards/GameCards/PlayerCards/Card_PI_Booster");
		cardMap.Add("PipeBomb", "Cards/GameCards/PlayerCards/Card_PI_PipeBomb");
	}

	private void ClearCardMap() {
		cardMap.Clear();
	}

	/// <summary>
	/// Fills the name-to-bit-position table for one map; an index outside 0 to 4 leaves it empty,
	/// so every stored location entry is skipped. A name can sit at different positions on
	/// different maps, such as L_R_01 at 7 on map 1 and 10 on map 2.
	/// </summary>
	private void InitialiseLocationMap(int index) {
		locationMap.Clear();

		switch (index) {
		case 0:
			locationMap.Add("loc_01", 0);
			locationMap.Add("loc_02", 1);
			locationMap.Add("loc_03", 2);
			locationMap.Add("loc_04", 3);
			break;

		case 1:
			locationMap.Add("L_K_01", 0);
			locationMap.Add("L_K_02", 1);
			locationMap.Add("L_K_03", 2);
			locationMap.Add("L_K_04", 3);
			locationMap.Add("L_K_05", 4);
			locationMap.Add("L_K_06", 5);
			locationMap.Add("L_K_07", 6);
			locationMap.Add("L_R_01", 7);
			locationMap.Add("L_R_02", 8);
			locationMap.Add("L_R_03", 9);
			locationMap.Add("L_R_04", 10);
			locationMap.Add("L_R_05", 11);
			break;

		case 2:
			locationMap.Add("L_K_01", 0);
			locationMap.Add("L_K_02", 1);
			locationMap.Add("L_K_03", 2);
			locationMap.Add("L_K_04", 3);
			locationMap.Add("L_K_05", 4);
			locationMap.Add("L_K_06", 5);
			locationMap.Add("L_K_07", 6);
			locationMap.Add("L_K_08", 7);
			locationMap.Add("L_K_09", 8);
			locationMap.Add("L_K_10", 9);
			locationMap.Add("L_R_01", 10);
			locationMap.Add("L_R_02", 11);
			break;

		case 3:
			locationMap.Add("L_K_01", 0);
			locationMap.Add("L_K_02", 1);
			locationMap.Add("L_K_03", 2);
			locationMap.Add("L_K_04", 3);
			locationMap.Add("L_K_05", 4);
			locationMap.Add("L_R_01", 5);
			locationMap.Add("L_R_02", 6);
			locationMap.Add("L_R_03", 7);
			locationMap.Add("L_R_04", 8);
			locationMap.Add("L_R_05", 9);
			locationMap.Add("L_R_06", 10);
			locationMap.Add("L_R_07", 11);
			break;

		case 4:
			locationMap.Add("L_R_01", 0);
			locationMap.Add("L_R_02", 1);
			locationMap.Add("L_R_03", 2);
			locationMap.Add("L_R_04", 3);
			locationMap.Add("L_R_05", 4);
			locationMap.Add("L_R_06", 5);
			locationMap.Add("L_R_07", 6);
			locationMap.Add("L_R_08", 7);
			locationMap.Add("L_R_09", 8);
			locationMap.Add("L_R_10", 9);
			locationMap.Add("L_R_11", 10);
			locationMap.Add("L_R_12", 11);
			locationMap.Add("L_R_13", 12);
			locationMap.Add("L_R_14", 13);
			locationMap.Add("L_R_15", 14);
			locationMap.Add("L_R_16", 15);
			locationMap.Add("L_R_17", 16);
			locationMap.Add("L_R_18", 17);
			locationMap.Add("L_R_19", 18);
			locationMap.Add("L_R_20", 19);
			locationMap.Add("L_R_21", 20);
			locationMap.Add("L_R_22", 21);
			locationMap.Add("L_R_23", 22);
			locationMap.Add("L_R_24", 23);
			locationMap.Add("L_R_25", 24);
			locationMap.Add("L_R_26", 25);
			break;
		}
	}

	private void ClearLocationMap() {
		locationMap.Clear();
	}

	/// <summary>
	/// Maps stored ally names to character pack resource paths; these five values are also the full
	/// ally list that LoadAlliesV2 rebuilds.
	/// </summary>
	private void InitialiseAlliesMap() {
		alliesMap.Clear();

		alliesMap.Add("PCK_Human_FireFighter", "Cards/Packs/Characters/PCK_SurvivorFireFighter");
		alliesMap.Add("PCK_Human_Medic", "Cards/Packs/Characters/PCK_SurvivorMedic");
		alliesMap.Add("PCK_Human_PoliceOfficer", "Cards/Packs/Characters/PCK_SurvivorPoliceOfficer");
		alliesMap.Add("PCK_Human_HeavyWeapons", "Cards/Packs/Characters/PCK_SurvivorHeavyWeapons");
		alliesMap.Add("PCK_Human_Chemist", "Cards/Packs/Characters/PCK_SurvivorChemist");
	}

	private void ClearAlliesMap() {
		alliesMap.Clear();
	}
}
