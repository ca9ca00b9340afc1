/*
 * Serializable holder for past search keywords; the constructor keeps the caller's list itself,
 * not a copy, so a change made through either reference shows in both.
 */
using System;
using System.Collections.Generic;

namespace PlayInternetAudiobook
{
    /// <summary>
    /// 搜索历史类
    /// </summary>
    [Serializable]
    public class SearchHistory
    {
        /// <summary>
        /// 搜索历史列表
        /// </summary>
        public List<string> SearchHistoryList
        {
            get
            {
                return _searchHistoryList;
            }
            set
            {
                _searchHistoryList = value;
            }
        }

        private List<string> _searchHistoryList = new List<string>();//搜索历史列表

        public SearchHistory(List<string> shl)
        {
            // A null shl leaves the property null, replacing the empty list from the field
            // initializer.
            _searchHistoryList = shl;
        }
    }
}
