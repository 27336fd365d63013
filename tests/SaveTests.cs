/*
 * Checks saving in two ways. A campaign is written with SaveVersioned to a memory stream and read
 * back with Load, and every field must come back unchanged. A save is also attempted while the
 * save file is held open, and SessionManager.Save must then return false.
 */
using System.Collections;
using System.IO;
using System.IO.IsolatedStorage;
using UnityEngine;
using Xunit;

public class SaveTests
{
	/// <summary>
	/// Builds a CardList from pairs of card path and count, kept in the order given.
	/// </summary>
	static CardList List (params (string card, int number)[] elements)
	{
		CardList list = ScriptableObject.CreateInstance<CardList>();
		foreach (var e in elements) list.cards.Add(new CardListElement(e.card, e.number));
		return list;
	}

	[Fact]
	public void CampaignSaveRoundTrip ()
	{
		CampaignInfo saved = new CampaignInfo();
		saved.mapIndex = 1;
		saved.mapProgress = 3;
		saved.mapLocationCompletion = new BitArray(new[] { true, false, true, true });
		// A non-ASCII card path and a count of 130 must come back exactly as written.
		saved.customDecks = new[] { List(("Cards/A", 2)), List(("Cards/B", 20)), List(("Cards/Ä", 1)) };
		saved.collectedCards = List(("Cards/A", 130), ("Cards/B", 20));
		saved.CurrentDeckIndex = 2;
		saved.SelectedAlly = 3;

		MemoryStream stream = new MemoryStream();
		Assert.True(saved.SaveVersioned(stream));
		// The stream has to be rewound, because Load reads from the current position, which is at
		// the end after the write.
		stream.Position = 0;
		CampaignInfo loaded = new CampaignInfo();
		Assert.True(loaded.Load(stream));

		Assert.Equal(1, loaded.mapIndex);
		Assert.Equal(3, loaded.mapProgress);
		Assert.Equal(new[] { true, false, true, true }, Bits(loaded.mapLocationCompletion));
		Assert.Equal(2, loaded.CurrentDeckIndex);
		Assert.Equal(3, loaded.SelectedAlly);
		Assert.Equal("Cards/Ä", loaded.customDecks[2].cards[0].card);
		Assert.Equal(20, loaded.customDecks[1].cards[0].number);
		Assert.Equal(new[] { new CardListElement("Cards/A", 130), new CardListElement("Cards/B", 20) }, loaded.collectedCards.cards);
	}

	[Fact]
	public void ASaveThatCannotWriteTheSaveFileReportsFailure ()
	{
		Harness.Fresh();
		Harness.BootTo("Seq_Comic00_Intro");
		// The first save must succeed so that the save file exists for the locked save below.
		Assert.True(SessionManager.Instance.Save());
		// Another reader holds the save file, so the temp file is written but cannot be copied over it.
		using (IsolatedStorageFile file = IsolatedStorageFile.GetUserStoreForApplication())
		using (new IsolatedStorageFileStream("SaveData/SaveData_001.dat", FileMode.Open, FileAccess.Read, FileShare.Read, file))
			Assert.False(SessionManager.Instance.Save());
	}

	/// <summary>
	/// Turns a BitArray into a bool array so that Assert.Equal can compare it element by element.
	/// </summary>
	static bool[] Bits (BitArray bits)
	{
		bool[] result = new bool[bits.Length];
		bits.CopyTo(result, 0);
		return result;
	}
}
