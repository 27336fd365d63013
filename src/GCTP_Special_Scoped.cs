/*
 * While enabled, the card carries a "Scoped" string property with an empty value and the Scoped
 * icon; GCTP_Target_Scope rejects targets that have this key.
 */
using System.Collections.Generic;
using UnityEngine;

class GCTP_Special_Scoped : CardTrait
{
    public GCTP_Special_Scoped()
    {
        base.Name = "Scoped";
        base.ShowName = true;
    }

    protected override void Enable()
    {
        base.Enable();
        Model.stringProperties.Add("Scoped", new CardProperty<string>(string.Empty, CardIconHandle.Scoped));
    }

    protected override void Disable()
    {
        base.Disable();
        Model.stringProperties.Remove("Scoped");
    }
}
