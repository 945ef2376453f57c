using System;

/// <summary>
/// Inspector-bound roulette labels (names as the scene serialized them).
/// </summary>
[Serializable]
public class Labels
{
    public UILabel collect;
    public UILabel timer;
    public UILabel knife1_auantity;
    public UILabel knife2_auantity;
    public UILabel knife3_auantity;
    public UILabel winPrize;
    public UILabel reward;
    public UILabel comment;
}
