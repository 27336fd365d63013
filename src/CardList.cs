/*
 * CardList keeps an ordered list of elements, each naming a card and a number of copies. Copy
 * replaces the contents from another list or from an intermediate snapshot, and GetIntermediate
 * makes that snapshot. WriteToStream writes a 4-byte element count followed by each element, and
 * CardListIntermediate.LoadFromStream reads the same layout back.
 */
using System.Collections.Generic;
using UnityEngine;
using System.IO;
using System;

public class CardList : ScriptableObject
{
    public string title;
    public List<CardListElement> cards = new List<CardListElement>();

    /// <summary>
    /// A null list, or a list with null cards, leaves this list empty; otherwise the list is
    /// cleared and refilled in the other list's order, with Capacity set up front so AddRange does
    /// not grow it step by step.
    /// </summary>
    public void Copy(CardList other)
    {
        if(other != null && other.cards != null)
        {
            cards.Clear();
            cards.Capacity = other.cards.Count;

            cards.AddRange(other.cards);
        }
        else
        {
            cards.Clear();
        }
    }
    /// <summary>
    /// The intermediate is a struct and cannot be null, so only its array is checked.
    /// </summary>
    public void Copy(CardListIntermediate other)
    {
        if(other.cards != null)
        {
            cards.Clear();
            cards.Capacity = other.cards.Length;

            cards.AddRange(other.cards);
        }
        else
        {
            cards.Clear();
        }
    }

    public CardListIntermediate GetIntermediate()
    {
        // ToArray gives a new array, so later Add or Remove calls on cards do not change the
        // returned intermediate.
        return new CardListIntermediate(cards.ToArray());
    }

    /// <summary>
    /// Sums the copies, not the entries: elements with number 3 and 2 give 5, while cards.Count is
    /// 2.
    /// </summary>
    public int Count
    {
        get
        {
            int count = 0;
            foreach(CardListElement element in cards)
            {
                count += element.number;
            }

            return count;
        }
    }

    /// <summary>
    /// The == comparison on strings is ordinal and case-sensitive.
    /// </summary>
    public bool Contains(string card)
    {
        for (int i = 0; i < cards.Count; ++i)
        {
            if (cards[i].card == card)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Returns the first matching index, or -1 when the card is absent.
    /// </summary>
    public int GetIndex(string card)
    {
        for (int i = 0; i < cards.Count; ++i)
        {
            if(cards[i].card == card)
            {
                return i;
            }
        }
        return -1;
    }

    public void WriteToStream(Stream stream)
    {
        // BitConverter uses the machine's byte order, and LoadFromStream reads with the same
        // converter.
        stream.Write(BitConverter.GetBytes(cards.Count), 0, 4);
        foreach (CardListElement card in cards)
        {
            card.WriteToStream(stream);
        }
    }
}

[Serializable]
public struct CardListIntermediate 
{
    public CardListElement[] cards;

    public CardListIntermediate(CardListElement[] cards)
    {
        this.cards = cards;
    }

    /// <summary>
    /// The buffer must hold at least 4 bytes and is reused by each element read. A stream that ends
    /// early throws EndOfStreamException.
    /// </summary>
    public static CardListIntermediate LoadFromStream(Stream stream, byte[] buffer)
    {
        stream.ReadExactly(buffer, 0, 4);
        int count = BitConverter.ToInt32(buffer, 0);
        CardListIntermediate intermediate = new CardListIntermediate();
        // A negative count read from the stream makes this array allocation throw.
        intermediate.cards = new CardListElement[count]; 
        for (int i = 0; i < count; ++i)
        {
            intermediate.cards[i] = CardListElement.LoadFromStream(stream, buffer);
        }
        return intermediate;
    }
}
