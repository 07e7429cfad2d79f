/*
 * Stores serializable per-user season rank records and decides which band a player's row in a
 * league group falls into. RankingPlayerPrefs wraps the records with a lookup by usn.
 * Process.GetConver maps grade, rank, group size and win points to an eCoverType.
 */
using UnityEngine;

namespace LeagueRanking
{
    [System.Serializable]
    public class RankingUserData
    {
        public int usn;                                         // 고유 번호
        public int nSeason;                                     // 시즌
        public int nRank;                                       // 랭킹
        public RankingUserData(int _usn, int _nSeason, int _nRank)
        {
            usn = _usn;
            nSeason = _nSeason;
            nRank = _nRank;
        }
    }

    [System.Serializable]
    public class RankingPlayerPrefs
    {
        public RankingUserData[] arrRankingData;                // 볼 수 있는 정원 유저들
        /// <summary>
        /// Scans the array in order and returns the first record whose usn matches. It returns null
        /// both when the array is null and when nothing matches.
        /// </summary>
        public RankingUserData FindData(int usn)                // usn으로 UserData값 찾기
        {
            if (arrRankingData != null)
            {
                foreach (RankingUserData data in arrRankingData)
                {
                    if (usn == data.usn)
                    {
                        return data;
                    }
                }
            }
            return null;
        }
    }

    public class Process
    {
        public static itemLeagueRankingGameUI.eCoverType GetConver( int iGrade, int iRanking, int iTotGroupUserCount, long lWinPoint )
        {
            itemLeagueRankingGameUI.eCoverType eCover = itemLeagueRankingGameUI.eCoverType.Normal;

            // The cutoffs are ranks, not counts. With 30 users, ranks 1–12 (30 × 0.4) are in the
            // promotion band, ranks 13–24 (30 × 0.8) are safe, and ranks from 25 on are relegated.
            int iPromotion = Mathf.RoundToInt( iTotGroupUserCount * 0.4f );
            int iSafety = Mathf.RoundToInt( iTotGroupUserCount * 0.8f );

            // Zero win points overrides rank, so even rank 1 is relegated here. Grade 1 never gets
            // Relegation from this method, and grade 5 never gets Promotion.
            if( lWinPoint == 0 )
            {
                if( iGrade == 1 ) { eCover = itemLeagueRankingGameUI.eCoverType.Safe; }
                else { eCover = itemLeagueRankingGameUI.eCoverType.Relegation; }
            }
            else if( iRanking <= iPromotion )
            {
                if( iGrade == 5 ) { eCover = itemLeagueRankingGameUI.eCoverType.Safe; }
                else { eCover = itemLeagueRankingGameUI.eCoverType.Promotion; }
            }
            else if( iRanking <= iSafety )
            {
                eCover = itemLeagueRankingGameUI.eCoverType.Safe;
            }
            else
            {
                if( iGrade == 1 ) { eCover = itemLeagueRankingGameUI.eCoverType.Safe; }
                else { eCover = itemLeagueRankingGameUI.eCoverType.Relegation; }
            }

            return eCover;
        }
    }
}
