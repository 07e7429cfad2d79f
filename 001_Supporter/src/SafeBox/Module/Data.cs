using System.Collections.Generic;

namespace SafeBox.Module
{
    /// <summary>
    /// Vault balance plus deposit/withdraw history, kept newest first.
    /// </summary>
    internal class Data
    {
        private long _SafeBoxMoney;   /// @brief 개인 금고 머니
        public long SafeBoxMoney
        {
            get { return this._SafeBoxMoney; }
            set { this._SafeBoxMoney = value; }
        }

        public List<MS_SafeBoxHistory> _HistoryList = new List<MS_SafeBoxHistory>();  /// @brief 금고 입출금 히스토리 리스트

        /// <summary>
        /// @brief 금고 히스토리 리스트 셋팅
        /// </summary>
        /// <param name="__history"></param>
        /// <returns></returns>
        public int Set_SafeBox_History(MS_SafeBoxHistory[] __history)
        {
            // Null or empty input keeps the existing list and returns 0, not the current count.
            if (__history == null || __history.Length == 0) { return 0; }

            this._HistoryList.Clear();
            this._HistoryList.AddRange(__history);
            return this._HistoryList.Count;
        }

        /// <summary>
        /// @brief 금고 히스토리 리스트 추가 (1개 추가)
        /// </summary>
        /// <param name="__data"></param>
        /// <returns></returns>
        public int Add_SafeBox_History(MS_SafeBoxHistory __data)
        {
            // Inserting at index 0 keeps the most recent entry at the front.
            this._HistoryList.Insert(0, __data);
            return this._HistoryList.Count;
        }
    }
}
