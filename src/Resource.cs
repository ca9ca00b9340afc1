/*
 * Unpacks resources embedded in the program into files beside the executable. Load walks a table
 * of file names and bytes, which holds one library, and writes each entry to disk, replacing any
 * file with the same name.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using PlayInternetAudiobook.Properties;
using System.IO;

namespace PlayInternetAudiobook
{
    /// <summary>
    /// 打包资源类
    /// </summary>
    public class Resource
    {
        public static void Load()
        {
            Dictionary<string, byte[]> resourceList = new Dictionary<string, byte[]>();
            resourceList.Add("zlib1.dll", Properties.Resources.zlib1);

            foreach (KeyValuePair<string, byte[]> kv in resourceList)
            {
                // Each file has its own try, so a file that cannot be written, for example because
                // it is in use, is logged and the next entry is still written.
                try
                {
                    byte[] obj = kv.Value;
                    // FileMode.Create truncates an existing file, so every call writes the file
                    // again in full.
                    using (FileStream filestream = new FileStream(Application.StartupPath + "\\" + kv.Key, FileMode.Create))
                    {
                        BinaryWriter binaryWriter = new BinaryWriter(filestream);
                        binaryWriter.Write(obj, 0, obj.Length);

                        binaryWriter.Close();
                    }
                }
                catch (Exception ex)
                {
                    Log.ErrorLog("加载资源文件错误：" + ex.Message);
                }
            }
        }
    }
}
