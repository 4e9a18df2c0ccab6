/*
 * Reads key=value lines from ABLoadCfg.txt in StreamingAssets and keeps the list of hot-update
 * assembly file names. If the file is missing, it logs an error and leaves hoxfix_dllNameArr
 * unchanged, which is empty until a load succeeds.
 */
using System.IO;
using UnityEngine;

namespace CSUtils
{
    /// <summary>
    /// 资源加载配置：StreamingAssets/ABLoadCfg.txt，每行 key=value(# 开头为注释)
    /// hoxfix_dllNameArr：热更程序集的文件名，逗号分开
    /// </summary>
    public class ABLoadCfg
    {
        const string _tag = "ABLoadCfg";

        public string[] hoxfix_dllNameArr = new string[0];

        public void LoadData()
        {
            var path = Application.streamingAssetsPath + "/ABLoadCfg.txt";
            if (!File.Exists(path))
            {
                CLog.E(_tag, "配置不存在......" + path);
                return;
            }
            foreach (var line0 in File.ReadAllLines(path))
            {
                var line = line0.Trim();
                int eq = line.IndexOf('=');
                // Skips comment lines, lines with no '=', and lines where '=' comes first, since
                // none of these has a key.
                if (line.StartsWith("#") || eq <= 0)
                {
                    continue;
                }
                var key = line.Substring(0, eq).Trim();
                var value = line.Substring(eq + 1).Trim();
                if (key == "hoxfix_dllNameArr")
                {
                    // A later line with this key replaces the earlier list; "A.dll, B.dll" becomes
                    // ["A.dll", "B.dll"] after the trim below.
                    hoxfix_dllNameArr = value.Split(new[] { ',' }, System.StringSplitOptions.RemoveEmptyEntries);
                    for (int i = 0; i < hoxfix_dllNameArr.Length; i++)
                    {
                        hoxfix_dllNameArr[i] = hoxfix_dllNameArr[i].Trim();
                    }
                }
            }
        }
    }
}
