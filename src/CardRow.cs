using UnityEngine;

// This enum contains all possible values for the 'id' attribute of a '/PlayerSettings/Card/*' element
public enum CardRow
{
    /// <summary>
    /// None is 0 and the default; the named rows follow as 1 to 5.
    /// </summary>
    None,
    EnemySwarms,
    EnemyDeploy,
    Barricades,
    PlayerDeploy,
    PlayerSurvivors
}
