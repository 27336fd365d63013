using System;
using System.IO;

using UnityEngine;

[Serializable]
public struct CardListElement {

    public String card;
    public int number;

    public CardListElement(String card, int number) {
        this.card = card;
        this.number = number;
    }

    /// <summary>
    /// Format is an Int32 length, then length chars of 2 bytes each, then an Int32 number, all in
    /// machine byte order. The buffer needs at least 4 bytes. For "Ab" the record is 4 + 2×2 + 4 =
    /// 12 bytes. A stream that ends early throws EndOfStreamException.
    /// </summary>
    public static CardListElement LoadFromStream(Stream stream, byte[] buffer) {
        CardListElement result = new CardListElement();
        stream.ReadExactly(buffer, 0, 4);
        int cardLength = BitConverter.ToInt32(buffer, 0);
        char[] cardChars = new char[cardLength];
        for (int i = 0; i < cardLength; ++i) {
            stream.ReadExactly(buffer, 0, 2);
            cardChars[i] = BitConverter.ToChar(buffer, 0);
        }
        result.card = new String(cardChars);
        stream.ReadExactly(buffer, 0, 4);
        result.number = BitConverter.ToInt32(buffer, 0);
        return result;
    }

    public void WriteToStream(Stream stream) {
        // Must write the fields in the same order and sizes that LoadFromStream reads.
        stream.Write(BitConverter.GetBytes(card.Length), 0, 4);
        foreach (char c in card.ToCharArray()) {
            stream.Write(BitConverter.GetBytes(c), 0, 2);
        }
        stream.Write(BitConverter.GetBytes(number), 0, 4);
    }
}
