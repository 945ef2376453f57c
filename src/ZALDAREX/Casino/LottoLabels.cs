namespace ZALDAREX.Casino
{
    using UnityEngine;

    /// <summary>
    /// Inspector-bound lotto labels; the two arrays hold one label per ticket product.
    /// </summary>
    [System.Serializable]
    public class LottoLabels
    {
        public UILabel timer;
        public UILabel tickectCount;
        public UILabel reward1;
        public UILabel reward2;
        public UILabel reward3;
        public UILabel[] item_prices;
        public UILabel[] item_tickectsQuantity;
    }
}
