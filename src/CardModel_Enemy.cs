/*
 * Base model for enemy-faction cards, adding a roll cost kept in the "rollCost" int property.
 * RollCost reads and writes that property's current value and BaseRollCost its base value. The
 * roll cost drives the placement text, and Reset restores the property before the base reset runs.
 */
using UnityEngine;
using System.Xml.Serialization;
using System.Text;

public class CardModel_Enemy : CardModel
{
    protected override void InitialiseFlags()
    {
        base.InitialiseFlags();

        InternalClassName = "EnemyBase";
        DrawableSuperClass = "Enemy Cards";
        Faction = global::Faction.Enemy;
    }

    #region Roll Cost
    public int RollCost
    {
        get
        {
            return intProperties["rollCost"].Value;
        }
        set
        {
            intProperties["rollCost"].Value = value;
        }
    }

    public int BaseRollCost
    {
        get
        {
            return intProperties["rollCost"].BaseValue;
        }
        private set
        {
            intProperties["rollCost"].BaseValue = value;
        }
    }
    #endregion

    #region Other Methods
    /// <summary>
    /// Returns the roll requirement text shown for placing the card, or null if no roll is needed.
    /// </summary>
    public override string GetPlacementText()
    {
        // Example: a cost of 4 gives "Roll 4+". A cost of 6 gives "Roll 6" with no plus. A cost of
        // 1 or less returns null, so no text is shown.
        int rollCost = RollCost;

        if (rollCost > 1)
        {
            var builder = new System.Text.StringBuilder("Roll ");
            builder.Append(rollCost);

            if (rollCost < 6)
                builder.Append('+');

            return builder.ToString();
        }
        else
            return null;
    }
    #endregion

    #region Data Methods
    public override void Reset()
    {
        // Restores only the roll cost property here. Every other property is left to base.Reset.
        intProperties["rollCost"].Reset() ;
        base.Reset();
    }
    #endregion
}
