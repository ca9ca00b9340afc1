/*
 * Holds the state kept between sessions: a play list and a download list, each mapping a file name
 * to its address, plus the index of the last played entry and how far playback had got in it. The
 * class is marked serializable so the whole object can be stored and restored as one unit.
 */
using System;
using System.Collections.Generic;

namespace PlayInternetAudiobook
{
    /// <summary>
    /// 播放下载列表类
    /// </summary>
    [Serializable]
    public class PlayDownList
    {
        /// <summary>
        /// 播放列表
        /// </summary>
        public Dictionary<string, string> PlayList
        {
            get
            {
                return _playList;
            }
            set
            {
                _playList = value;
            }
        }
        /// <summary>
        /// 下载列表
        /// </summary>
        public Dictionary<string, string> DownList
        {
            get
            {
                return _downList;
            }
            set
            {
                _downList = value;
            }
        }
        /// <summary>
        /// 最后播放地址下标
        /// </summary>
        public int LastPlayIndex
        {
            get
            {
                return _lastPlayIndex;
            }
            set
            {
                _lastPlayIndex = value;
            }
        }
        /// <summary>
        /// 最后播放进度
        /// </summary>
        public int LastPlayProcess
        {
            get
            {
                return _lastPlayProcess;
            }
            set
            {
                _lastPlayProcess = value;
            }
        }

        /// <summary>
        /// Keys are file names, so Add throws on a second entry with the same name, while the
        /// indexer replaces that entry's address.
        /// </summary>
        private Dictionary<string, string> _playList = new Dictionary<string, string>();//播放列表(文件名，文件地址)
        private Dictionary<string, string> _downList = new Dictionary<string, string>();//下载列表(文件名，文件地址)
        private int _lastPlayIndex;//最后播放地址下标
        private int _lastPlayProcess;//最后播放进度
        
        /// <summary>
        /// Keeps the empty dictionaries from the field initializers, so both lists start empty
        /// rather than null.
        /// </summary>
        public PlayDownList()
        {
        }

        public PlayDownList(Dictionary<string, string> pl, Dictionary<string, string> dl,int lpi,int lpp)
        {
            // The caller's dictionaries are stored as given and are not copied, so later changes
            // made by the caller show here; null arguments leave the lists null.
            _playList = pl;
            _downList = dl;
            _lastPlayIndex = lpi;
            _lastPlayProcess = lpp;
        }
    }
}
