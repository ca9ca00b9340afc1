// 替身：ID3 标签库 (ID3)。标签的读写交给 TagLibSharp；ID3v1 的文字像中文 Windows 一样按 GB2312 (ANSI) 存放。
using System.Text;
using TagLib;

namespace ID3
{
    public class ID3Info
    {
        private readonly File _file;

        static ID3Info()
        {
            // Replaces TagLib's Latin-1 default for every ID3v1 tag in the process, not only this
            // class.
            TagLib.Id3v1.Tag.DefaultStringHandler = new AnsiStringHandler();
        }

        private class AnsiStringHandler : TagLib.Id3v1.StringHandler
        {
            private static readonly Encoding Ansi = Encoding.GetEncoding("GB2312");

            public override string Parse(ByteVector data)
            {
                return Ansi.GetString(data.Data).TrimEnd('\0').Trim();
            }

            public override ByteVector Render(string text)
            {
                return new ByteVector(Ansi.GetBytes(text));
            }
        }

        /// <param name="load">为false时不保留文件原有的标签</param>
        public ID3Info(string path, bool load)
        {
            _file = File.Create(path);
            if (!load)
            {
                _file.RemoveTags(TagTypes.Id3v1 | TagTypes.Id3v2);
            }
            ID3v1Info = new ID3v1((TagLib.Id3v1.Tag)_file.GetTag(TagTypes.Id3v1, true));
            ID3v2Info = new ID3v2((TagLib.Id3v2.Tag)_file.GetTag(TagTypes.Id3v2, true));
        }

        public ID3v1 ID3v1Info { get; private set; }
        public ID3v2 ID3v2Info { get; private set; }

        public void Save()
        {
            _file.Save();
            _file.Dispose();
        }
    }

    public class ID3v1
    {
        private readonly TagLib.Id3v1.Tag _tag;

        public ID3v1(TagLib.Id3v1.Tag tag)
        {
            _tag = tag;
        }

        public string Title
        {
            get { return _tag.Title; }
            set { _tag.Title = value; }
        }

        public string Album
        {
            get { return _tag.Album; }
            set { _tag.Album = value; }
        }
    }

    public class ID3v2
    {
        private readonly TagLib.Id3v2.Tag _tag;

        public ID3v2(TagLib.Id3v2.Tag tag)
        {
            _tag = tag;
        }

        public void SetTextFrame(string frameId, string text)
        {
            _tag.SetTextFrame(frameId, text);
        }
    }
}
