/*
 * Promotion banner response holding Result, TotalCount and a list of BannerModel entries, each
 * with a sequence number, image, type, content and sort number.
 */
using System.Collections.Generic;
public class APIMobilePromotionBannerRes : API_HEADER_RES
{
    public int Result;
    public int TotalCount;
    public List<BannerModel> Banner;

    /// <summary>
    /// The Serializable attribute lets field-based serializers fill the entries of the nested
    /// Banner list.
    /// </summary>
    [System.Serializable]
    public class BannerModel
    {
        public int BannerSeq;
        public string BannerImage;
        public string BannerType;
        public string BannerContent;
        public int SortNum;
    }
}
