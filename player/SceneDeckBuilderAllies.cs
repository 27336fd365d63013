using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes {
	static partial void RegisterDeckBuilderAllies () {
		Host.RegisterScene("SceneDeckBuilder", SceneDeckBuilder);
		Host.RegisterScene("SceneAllies", SceneAllies);
	}

	/// <summary>Survivor ally packs, in the order of CampaignInfo's ally table (the allies list).</summary>
	public static readonly string[] AllyPacks = {
		"Cards/Packs/Characters/PCK_SurvivorFireFighter", "Cards/Packs/Characters/PCK_SurvivorMedic",
		"Cards/Packs/Characters/PCK_SurvivorPoliceOfficer", "Cards/Packs/Characters/PCK_SurvivorHeavyWeapons",
		"Cards/Packs/Characters/PCK_SurvivorChemist",
	};

	/// <summary>
	/// The deck builder (loaded additively into SceneStory on maps after the first): DeckBuilder
	/// with the deck index, reset and save buttons, the card count, the list layout and its row
	/// (+, -, inspect) and class splitter prefabs. Its root is the SceneManager's "DeckBuilder" root,
	/// left asleep until the tab bar shows it (so the builder starts, and switches its splitters on a
	/// frame later, while shown).
	/// </summary>
	static void SceneDeckBuilder () {
		GameObject root = Build.Prefab("DeckBuilder");
		DeckBuilder deck = root.AddComponent<DeckBuilder>();
		deck.faction = Faction.Player;
		deck.buttonIndex = Build.Button(root, "Index", "", deck.CycleIndex);
		deck.textIndex = deck.buttonIndex.GetComponent<Text>();
		deck.buttonReset = Build.Button(root, "Reset", "Reset", () => deck.ResetElements(false));
		deck.buttonSave = Build.Button(root, "Save", "Save deck", deck.SaveDeck);
		deck.textSave = Build.Text(root, "Count", "");
		deck.layout = Build.Add<VerticalLayoutGroup>(root, "List");
		root.AddComponent<ListNames>().list = deck.layout.transform;

		GameObject row = Build.Prefab("Row");
		DeckBuilderListElement element = row.AddComponent<DeckBuilderListElement>();
		row.AddComponent<Selectable>();
		Build.Set(element, "captionName", Build.Text(row, "Name", ""));
		Build.Set(element, "captionCount", Build.Text(row, "Count", ""));
		Build.Set(element, "buttonIncrement", Build.Button(row, "Plus", "+", element.Increment));
		Build.Set(element, "buttonDecrement", Build.Button(row, "Minus", "-", element.Decrement));
		Build.Set(element, "buttonInspect", Build.Button(row, "Inspect", "Inspect", element.Inspect));
		deck.listElementPrefab = row;

		GameObject divider = Build.Prefab("Splitter");
		DeckBuilderSplitter splitter = divider.AddComponent<DeckBuilderSplitter>();
		divider.AddComponent<Selectable>();
		splitter.captionName = Build.Text(divider, "Name", "");
		splitter.buttonExpand = Build.Button(divider, "Expand", "Show/hide", splitter.ToggleExpanded);
		splitter.buttonExpandImage = splitter.buttonExpand.gameObject.AddComponent<Image>();
		Build.Fill(splitter);
		deck.listDividerPrefab = divider;

		if (SceneManager.Current != null) SceneManager.Current.SceneRoots["DeckBuilder"] = root;
	}

	/// <summary>
	/// The allies screen (loaded additively into SceneStory on maps after the first): five
	/// AllySelectors on the ally packs (select, inspect deck, caption, tick), AllySelectionPicker
	/// and AlliesInterface. Its root is the SceneManager's "Allies" root, asleep until the tab bar
	/// shows it.
	/// </summary>
	static void SceneAllies () {
		GameObject root = Build.Prefab("Allies");
		root.AddComponent<AlliesInterface>();
		AllySelectionPicker picker = root.AddComponent<AllySelectionPicker>();
		Build.Text(root, "Title", "Choose an ally for your next duels");
		for (int i = 0; i < AllyPacks.Length; i++) {
			AllySelector ally = Build.Add<AllySelector>(root, "Ally" + i);
			ally.index = i;
			ally.pack = Resources.Load<CardPack>(AllyPacks[i]);
			ally.selectButton = Build.Button(ally.gameObject, "Select", "", ally.HandleClick);
			ally.caption = ally.selectButton.GetComponent<Text>();
			ally.selectImage = ally.selectButton.gameObject.AddComponent<Image>();
			ally.inspectButton = Build.Button(ally.gameObject, "Inspect", "Inspect deck", ally.HandleInspect);
			ally.tick = Build.Add<Image>(ally.gameObject, "Tick");
			ally.tick.gameObject.AddComponent<Text>().text = "(chosen)";
			ally.tick.gameObject.SetActive(false);
			Build.Fill(ally);
			if (i == 0) Build.Set(picker, "selection", ally.selectButton.gameObject);
		}
		if (SceneManager.Current != null) SceneManager.Current.SceneRoots["Allies"] = root;
	}

	/// <summary>
	/// Player-side only (the printed screen needs distinct paths): names each list entry the deck
	/// builder instantiates after its card (rows) or its class caption (splitters).
	/// </summary>
	class ListNames : MonoBehaviour {
		public Transform list;

		void LateUpdate () {
			for (int i = 0; i < list.childCount; i++) {
				GameObject go = list.GetChild(i).gameObject;
				if (!go.name.EndsWith("(Clone)")) continue;
				DeckBuilderListElement row = go.GetComponent<DeckBuilderListElement>();
				DeckBuilderSplitter splitter = go.GetComponent<DeckBuilderSplitter>();
				if (row != null) go.name = row.Card.simpleTitle;
				else if (splitter != null) go.name = splitter.captionName.text;
			}
		}
	}
}
