/*
 * Runs one ally slot on the selection screen. Each slot puts itself in a shared five-entry array
 * at its index. A slot is unlocked when the campaign state's allies array has more entries than
 * that index. Clicking an unlocked slot moves the tick there and saves the choice. Inspecting a
 * slot shows the ally's hero and cards in the scroll view.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class AllySelector : MonoBehaviour
{
    bool valid;
    /// <summary>
    /// This value is shared by all slots and kept across scenes. A value of -1 means it has not
    /// been read yet, so Start loads it from the campaign state only the first time.
    /// </summary>
    public static int selected = -1;
    public int index;
    public CardPack pack;
    public Sprite unlocked;
    public Sprite locked;
    public Button selectButton;
    public Image selectImage;
    public Button inspectButton;
    public Text caption;
    public Image tick;
    /// <summary>
    /// Slots are stored by their index field, so every index must be from 0 to 4.
    /// </summary>
    static AllySelector[] allies = new AllySelector[5];

    void Start()
    {
        if (selected == -1)
        {
            selected = SessionManager.Instance.CampaignState.SelectedAlly;
        }
        allies[index] = this;
        // Example: with three allies in the campaign state, slots 0 to 2 are unlocked and slots 3
        // and 4 show as locked.
        if (SessionManager.Instance.CampaignState.allies != null && SessionManager.Instance.CampaignState.allies.Length > index)
        {
            valid = true;
            selectImage.sprite = unlocked;
            caption.text = pack.title;
            if (index == selected)
            {
                tick.gameObject.SetActive(true);
            }
        }
        else
        {
            valid = false;
            selectImage.sprite = locked;
            inspectButton.interactable = false;
            caption.text = "* Locked *";
        }
    }

    public void HandleClick()
    {
        if (valid)
        {
            if (selected != -1)
            {
                // Example: if slot 2 was selected and slot 0 is clicked, slot 2's tick is hidden,
                // then slot 0's tick is shown and 0 is saved.
                allies[selected].tick.gameObject.SetActive(false);
            }
            selected = index;
            allies[selected].tick.gameObject.SetActive(true);
            SessionManager.Instance.CampaignState.SelectedAlly = selected;
            SessionManager.Instance.Save();
            AudioManager.Instance.PlayEffect(AudioManager.ClipHandle.ImpactMiss);
        }
    }

    public void HandleInspect()
    {
        // The capacity is one more than the card count to make room for the hero, which goes
        // first.
        List<CardModel> models = new List<CardModel>(pack.cards.Count + 1);
        models.Add(CardFactory.Instance.CreateCardInstance(pack.hero));
        foreach (Card card in pack.cards)
        {
            models.Add(CardFactory.Instance.CreateCardInstance(card));
        }
        ScrollController.Current.Show(models.ToArray(), null, OnSelectCard);
        AudioManager.Instance.PlayEffect(AudioManager.ClipHandle.ImpactMiss);
    }

    void OnSelectCard(CardModel selection)
    {
        StartCoroutine(UnloadCards());
        AudioManager.Instance.PlayEffect(AudioManager.ClipHandle.ImpactMiss);
    }

    IEnumerator UnloadCards()
    {
        // Waits one frame so the cards are destroyed only after the selection callback has
        // returned.
        yield return null;
        CardFactory.Instance.DestroyLoadedCards();
    }
}
