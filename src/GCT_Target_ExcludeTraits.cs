/*
 * Rejects placement onto any target that already has one of a configured set of traits. Enable
 * reads the card's "Exclude" string property, splits it on '|' and parses each part as a
 * CardTraitHandle name into _excludes. Without that property, _excludes is null and every target
 * is accepted.
 */
using System;
using System.Collections.Generic;
using System.Linq;

class GCT_Target_ExcludeTraits : CardTrait
{
    private CardTraitHandle[] _excludes;
    private CardModel.TargetedTest _testCanPlaceOptOut;

    public GCT_Target_ExcludeTraits()
    {
        _testCanPlaceOptOut = new CardModel.TargetedTest(TestCanPlaceOptOut);
    }

    public bool TestCanPlaceOptOut(CardModel target)
    {
        if (_excludes != null)
        {
            // One matching trait is enough to reject the target.
            foreach (CardTraitHandle handle in _excludes)
            {
                if (target.traits.Contains(handle))
                {
                    return false;
                }
            }
        }

        return true;
    }

    protected override void Enable()
    {
        base.Enable();
        Model.TestCanPlaceOptOut += _testCanPlaceOptOut;
        if (Model.stringProperties.ContainsKey("Exclude"))
        {
            string[] names = Model.stringProperties["Exclude"].Value.Split('|');
            List<CardTraitHandle> handles = new List<CardTraitHandle>();
            foreach (string name in names)
            {
                // Enum.Parse is case-sensitive here and throws for any part that does not name a
                // CardTraitHandle member, including an empty part from a doubled or trailing '|'.
                // For example, "GCTE_Special_EmpathSubject" parses to a single handle.
                handles.Add((CardTraitHandle)Enum.Parse(typeof(CardTraitHandle), name));
            }
            _excludes = handles.ToArray();
        }
        else
        {
            _excludes = null;
        }
    }

    protected override void Disable()
    {
        base.Disable();
        Model.TestCanPlaceOptOut -= _testCanPlaceOptOut;
        _excludes = null;
    }
}
