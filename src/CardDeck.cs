/*
 * Holds an ordered pile of card models in a linked list whose first node is the top, and lets
 * callers peek, draw and insert at the top, the bottom or a random spot. Drawing from an empty
 * deck returns null, except for GetRandom, which throws. Random positions and shuffling share one
 * Random created with the deck. AppendDeck copies another deck's cards without emptying it, and
 * AddIntermediates builds models through the CardFactory singleton.
 */
using System;
using System.Linq.Expressions;

using UnityEngine;

using System.Collections.Generic;
using System.Linq;

[Serializable]
public class CardDeck {

    private TrackableLinkedList<CardModel> _cards = new TrackableLinkedList<CardModel>();
    private System.Random _rand = new System.Random();

    public TrackableLinkedList<CardModel> Cards {
        get {
            return _cards;
        }
    }

    public int Count {
        get {
            return _cards.Count;
        }
    }

    public CardModel PeekTop() {
        return _cards.Count == 0 ? null : _cards.First();
    }

    public CardModel PeekBottom() {
        return _cards.Count == 0 ? null : _cards.Last();
    }

    public CardModel GetTop() {
        if (_cards.Count == 0) {
            return null;
        } else {
            CardModel result = _cards.First();
            _cards.RemoveFirst();
            return result;
        }
    }

    /// <summary>
    /// Draws up to number cards, clamped to the deck size, and fills the array from its end so the
    /// old top lands last: with A,B,C,D top to bottom, GetTop(3) returns C,B,A and leaves D.
    /// </summary>
    public CardModel[] GetTop(int number) {
        if (_cards.Count == 0) {
            return null;
        } else {
            if (number > _cards.Count) {
                number = _cards.Count;
            }
            CardModel[] result = new CardModel[number];
            for (int i = number - 1; i >= 0; --i) {
                result[i] = _cards.First();
                _cards.RemoveFirst();
            }
            return result;
        }
    }

    public CardModel GetBottom() {
        if (_cards.Count == 0) {
            return null;
        } else {
            CardModel result = _cards.Last();
            _cards.RemoveLast();
            return result;
        }
    }

    public CardModel[] GetBottom(int number) {
        if (_cards.Count == 0) {
            return null;
        } else {
            if (number > _cards.Count) {
                number = _cards.Count;
            }
            CardModel[] result = new CardModel[number];
            // Fills from index 0, so the bottom card comes first: with A,B,C,D, GetBottom(2)
            // returns D,C and leaves A,B.
            for (int i = 0; i < number; ++i) {
                result[i] = _cards.Last();
                _cards.RemoveLast();
            }
            return result;
        }
    }
    
    public CardModel GetRandom() {
        int count = _cards.Count;
        if (count == 0) {
            throw new InvalidOperationException("Attempting to get card from empty deck");
        } else if (count == 1) {
            CardModel result = _cards.First();
            _cards.RemoveFirst();
            return result;
        } else {
            // With 4 cards, a target of 2 walks two links from the top and removes the third card.
            int target = _rand.Next(count);
            var node = _cards.First;
            for (int i = 0; i < target; ++i) {
                node = node.Next;
            }
            CardModel result = node.Value;
            _cards.Remove(node);
            return result;
        }
    }

    public void AddTop(CardModel c) {
        _cards.AddFirst(c);
    }

    public void AddBottom(CardModel c) {
        _cards.AddLast(c);
    }

    public void AddRandom(CardModel c) {
        int count = _cards.Count;
        // With fewer than two cards the card goes on top; otherwise it goes after a random node,
        // so with 3 cards it lands 1, 2 or 3 places below the top, never above the current top.
        if (count < 2) {
            _cards.AddFirst(c);
        } else {
            int target = _rand.Next(count);
            var node = _cards.First;
            for (int i = 0; i < target; ++i) {
                node = node.Next;
            }
            _cards.AddAfter(node, c);
        }
    }

    public void AppendDeck(CardDeck source) {
        foreach (var card in source.Cards) {
            Cards.AddLast(card);
        }
    }

    public void AddIntermediates(List<Card> intermediates) {
        // Walks backwards and pushes each model on top, so the first intermediate ends up as the
        // top card; each new model's object is deactivated.
        for (int i = intermediates.Count - 1; i >= 0; --i) {
            CardModel model = CardFactory.Instance.CreateCardInstance(intermediates[i]);
            Cards.AddFirst(model);
            model.gameObject.SetActive(false);
        }
    }

    private static int ShuffleCompare(KeyValuePair<int, CardModel> x, KeyValuePair<int, CardModel> y) {
        // Random.Next() keys are non-negative, so this difference cannot overflow; the sort puts
        // larger keys first.
        return y.Key - x.Key;
    }

    /// <summary>
    /// Tags each card with a random key, sorts and rebuilds the list: keys 7, 3, 9 become the order
    /// 9, 7, 3.
    /// </summary>
    public void Shuffle() {
        List<KeyValuePair<int, CardModel>> pairs = new List<KeyValuePair<int, CardModel>>(_cards.Count);
        foreach (var card in _cards) {
            pairs.Add(new KeyValuePair<int, CardModel>(_rand.Next(), card));
        }
        pairs.Sort(ShuffleCompare);
        _cards.Clear();
        foreach (var pair in pairs) {
            _cards.AddLast(pair.Value);
        }
    }
}
